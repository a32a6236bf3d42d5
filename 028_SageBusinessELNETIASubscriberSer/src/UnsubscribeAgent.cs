/*
 * Runs the unsubscribe step as an agent. With an accounting connection in the working set, it
 * connects a SubscriberUtils to that database, deletes the matching subscription if one is found,
 * and then disconnects.
 */
using System;

using Sage.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.SubscriberService
{
    [AgentInput("PublishingApplicationID,InterfaceID,ClassID,UseWith,SubscribingApplicationID,PublishingApplicationCategory,SubscribingObjectDescription", "System.String,System.String,System.String,System.String,System.String,System.String,System.String")]
    public class UnsubscribeAgent : Agent
    {
        public UnsubscribeAgent() : base()
        {

        }
		protected override void OnActivate()
		{
			if (workingSet.Contains(WorkingSetConnectionKeys.AccountingConnection))
			{
				AccountingConnectionInfo connectionInfo = (AccountingConnectionInfo)workingSet.GetValue(WorkingSetConnectionKeys.AccountingConnection);
				SubscriberUtils oSubscriberUtils = new SubscriberUtils(connectionInfo.Database);
				// If no entry matches, nothing is deleted.
				oSubscriberUtils.Unsubscribe(workingSet);
				oSubscriberUtils.Dispose();
			}
		}
    }
}
