using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AcctgInfrastructure.Services;

namespace VelreLor.AccountingServices.Services.JC
{
	/// <summary>Makes the Job Cost posting services, which post with the user's rights.</summary>
	public class JCPostingServiceFactory : IJCPostingServiceFactory
	{
		public static readonly JCPostingServiceFactory Instance = new JCPostingServiceFactory();

		public IJCPostingService CreatePostingService(IJCTransactionService transactions)
		{
			return new JCPostingService(transactions, new TaskSecurityService());
		}
	}
}
