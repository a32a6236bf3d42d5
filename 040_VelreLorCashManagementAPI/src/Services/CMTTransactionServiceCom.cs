using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using System;

namespace VelreLor.CashManagement_API.Services
{
    /// <summary>
    /// Adapter that routes transaction creation to the COM engine as either a deposit or an
    /// adjustment.
    /// </summary>
    internal class CMTTransactionServiceCom : ICMTTransactionService
    {
        private readonly ITSCMComObjectService _tscmCOMObjectService;

        /// <summary>
        /// Constructor for CMTTransactionServiceCom
        /// </summary>
        /// <param name="tscmCOMObjectService"></param>
        public CMTTransactionServiceCom(ITSCMComObjectService tscmCOMObjectService)
        {
            if (tscmCOMObjectService == null)
            {
                throw new ArgumentNullException(nameof(tscmCOMObjectService));
            }

            _tscmCOMObjectService = tscmCOMObjectService;
        }

        /// <summary>
        /// Create a transaction entry
        /// </summary>
        /// <param name="cmtTransaction">CMTTransaction Object</param>
        /// <param name="taskSource">Type of task</param>
        public void CreateTransaction(CMTTransaction cmtTransaction, CMTCashDetail.TaskType taskSource)
        {
            // in multiple transaction apps, the created transaction may be a replacement for an existing record.
            bool bIsReplacement = (taskSource == CMTCashDetail.TaskType.Adjustment);

            // if a payment or deposit, create a deposit entry for the transaction.
            if ((taskSource == CMTCashDetail.TaskType.CashReceipts) || (taskSource == CMTCashDetail.TaskType.Adjustment))
            {
                _tscmCOMObjectService.CreateTSCMDeposit(cmtTransaction, bIsReplacement);
            }
            else
            {
                _tscmCOMObjectService.CreateTSCMAdjustment(cmtTransaction);
            }
        }

        /// <summary>
        /// Send the CMTTransaction to the com object
        /// </summary>
        /// <param name="cmtTransaction"></param>
        /// <returns>informatinoal messages</returns>
        public string[] ProcessTransaction(CMTTransaction cmtTransaction)
        {
            // The returned strings are informational messages and may be null.
            return _tscmCOMObjectService.ProcessTransaction(cmtTransaction);
        }

    }

}
