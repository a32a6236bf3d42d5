/*
 * Adapts batch operations to the COM object service. Opening a batch builds a CMTBatch from the
 * transaction's batch name and application of origin and passes it to OpenBatch, while lookups by
 * key always return null.
 */
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using System;

namespace VelreLor.CashManagement_API.Services
{
    internal class CMTBatchServiceCom: ICMTBatchService
    {
        private readonly ITSCMComObjectService _tscmCOMObjectService;

        /// <summary>
        /// Constructor for CMTBatchServiceCom
        /// </summary>
        /// <param name="tscmCOMObjectService"></param>
        public CMTBatchServiceCom(ITSCMComObjectService tscmCOMObjectService)
        {
            // Rejecting null here lets CreateBatchForTransaction use the field without a check.
            if (tscmCOMObjectService == null)
            {
                throw new ArgumentNullException(nameof(tscmCOMObjectService));
            }
            _tscmCOMObjectService = tscmCOMObjectService;
        }

        /// <summary>
        /// Create the batch
        /// </summary>
        /// <param name="transaction">CMT tran</param>
        /// <param name="sourceDescription"></param>
        /// <returns></returns>
        public bool CreateBatchForTransaction(CMTTransaction transaction, string sourceDescription)
        {
            CMTBatch cmtBatch = new CMTBatch();
            cmtBatch.Batch = transaction.Batch;
            cmtBatch.ApplicationofOrigin = transaction.ApplicationofOrigin;
            cmtBatch.SourceDescription = sourceDescription;
            // The one description argument fills both the source and the batch description.
            cmtBatch.BatchDescription = sourceDescription;
            return _tscmCOMObjectService.OpenBatch(cmtBatch);
        }

        /// <summary>
        /// Not valid for CM COM
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public CMTBatch Get(CMTBatchKey key)
        {
            // Always null, so a caller checking for an existing batch never finds one.
            return null;
        }
    }

}
