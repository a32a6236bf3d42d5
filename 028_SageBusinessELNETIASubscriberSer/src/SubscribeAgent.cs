/*
 * Runs the subscribe step as an agent. When the working set holds an accounting connection, its
 * database string connects a SubscriberUtils, which saves a subscription entry from the seven
 * declared inputs unless a matching entry already exists, and then disconnects.
 */
using System;
using System.Reflection;

using Sage.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.SubscriberService
{
    [AgentInput("PublishingApplicationID,InterfaceID,ClassID,UseWith,SubscribingApplicationID,PublishingApplicationCategory,SubscribingObjectDescription", "System.String,System.String,System.String,System.String,System.String,System.String,System.String")]
    public class SubscribeAgent : Agent
    {
        public SubscribeAgent() : base()
        {

        }
		protected override void OnActivate()
		{
			// Without an accounting connection the agent does nothing and reports no error.
			if (workingSet.Contains(WorkingSetConnectionKeys.AccountingConnection))
			{
				AccountingConnectionInfo connectionInfo = (AccountingConnectionInfo)workingSet.GetValue(WorkingSetConnectionKeys.AccountingConnection);
				SubscriberUtils oSubscriberUtils = new SubscriberUtils(connectionInfo.Database);
				oSubscriberUtils.Subscribe(workingSet);
				oSubscriberUtils.Dispose();
			}
		}
    }

	/// <summary>
	/// Supplies agents using resources under the given base name, looked up in this assembly.
	/// </summary>
	public class SubscriberServiceAgentFactory : ResourceAgentFactory
    {
		public SubscriberServiceAgentFactory () : base("Sage.Business.ELNETIA.SubscriberService.SubscriberServiceAgentResources", Assembly.GetExecutingAssembly())
        {

        }
    }
}
