/*
 * Records CM batches in the batch repository and reads them back by key.
 */
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AcctgInfrastructure.Repositories;

namespace VelreLor.AccountingServices.Services.CM
{
	public class CMTBatchService : ICMTBatchService
	{
		private readonly CMTBatchRepository _batches;

		public CMTBatchService(CMTBatchRepository batches)
		{
			_batches = batches;
		}

		public bool CreateBatchForTransaction(CMTTransaction transaction, string sourceDescription)
		{
			// The source description also serves as the batch description. The result is always
			// true, so a failing Add shows only as an exception.
			_batches.Add(new CMTBatch { Batch = transaction.Batch, ApplicationofOrigin = transaction.ApplicationofOrigin, SourceDescription = sourceDescription, BatchDescription = sourceDescription });
			return true;
		}

		public CMTBatch Get(CMTBatchKey key)
		{
			return _batches.Get(key);
		}
	}
}
