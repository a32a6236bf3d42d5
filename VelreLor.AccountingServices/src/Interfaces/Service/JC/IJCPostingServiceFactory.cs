/*
 * Builds the posting service that change management posts through, around the caller's transaction
 * service.
 */
namespace VelreLor.AccountingServices.Interfaces.Service.JC
{
	public interface IJCPostingServiceFactory
	{
		IJCPostingService CreatePostingService(IJCTransactionService transactions);
	}
}
