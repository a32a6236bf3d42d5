/*
 * Answers the Security.IsEnabled message with true or false as the ReturnValue, taking the answer
 * from the shared SecurityProxy manager.
 */
using Sage.Messaging;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Summary description for SecurityTarget.
	/// </summary>
	internal class SecurityTarget : IMessageTargetDispatcherInitializer
	{
		private static readonly string TargetID = ("SecurityTarget");

		public SecurityTarget()
		{
		}

		/// <summary>
		/// There is no try/catch here, so a failure creating or querying the security manager
		/// propagates to the dispatcher instead of becoming an ErrorResponse.
		/// </summary>
		public string IsEnabled(string xmlTypeDescriptor, object argument)
		{
			string check = "false";
			if (SecurityProxy.IsSecurityEnabled())
			{
				check = "true";
			}

			return EnterpriseMessageResponse.MakeSuccessReturnValue(TargetID, check);
		}

		public void Initialize(IMessageTargetDispatcher dispatcher)
		{
			dispatcher.RegisterMessageTargetWithReturnDelegate(EnterpriseMessageIds.SECURITY_ISENABLED, this, "IsEnabled");
		}	
	}
}
