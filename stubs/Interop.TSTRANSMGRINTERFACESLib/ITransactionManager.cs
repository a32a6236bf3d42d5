// Stand-in for the product's transaction manager interfaces (interop assembly Interop.TSTRANSMGRINTERFACESLib), which
// are not available here: an application's manager of transaction batches.
using Interop.tsComUtils;

namespace Interop.TSTRANSMGRINTERFACESLib
{
	public interface ITransactionManager
	{
		void ReserveResources();
		void OpenBatch(string application, string batch, string task);
		/// <summary>Checks and writes one transaction into the open batch; what it did comes back in the log.</summary>
		void ProcessTransaction(object transactionData, out StringCollection log);
		void CloseBatch();
		void ReleaseResources();
	}
}
