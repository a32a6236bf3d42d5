using VelreLor.AccountingCore.Entities;

namespace VelreLor.AccountingServices.Interfaces.Service.CM
{
	/// <summary>The batches of a CM transaction file.</summary>
	public interface ICMTBatchService
	{
		bool CreateBatchForTransaction(CMTTransaction transaction, string sourceDescription);

		/// <summary>The batch; null when there is none.</summary>
		CMTBatch Get(CMTBatchKey key);
	}
}
