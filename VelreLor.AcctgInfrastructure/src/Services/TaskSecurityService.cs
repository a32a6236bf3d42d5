using Sage.Business.Security;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;

namespace VelreLor.AcctgInfrastructure.Services
{
	/// <summary>The user's task rights, from the company's security data: all tasks while security isn't enforced.</summary>
	public class TaskSecurityService : ITaskSecurityService
	{
		public bool AccessAllowed(string task)
		{
			return SecurityServices.AccessAllowed(task);
		}
	}
}
