using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using System;

namespace VelreLor.CashManagement_API.Services
{
    /// <summary>
    /// Adapter that copies key fields from the transaction into each cash detail before passing it
    /// to the COM engine.
    /// </summary>
    internal class CMTCashDetailServiceCom: ICMTCashDetailService
    {
        private readonly ITSCMComObjectService _tscmCOMObjectService;

        /// <summary>
        /// Constructor for CMTCashDetailServiceCom
        /// </summary>
        /// <param name="tscmCOMObjectService"></param>
        public CMTCashDetailServiceCom(ITSCMComObjectService tscmCOMObjectService)
        {
            if (tscmCOMObjectService == null)
            {
                throw new ArgumentNullException(nameof(tscmCOMObjectService));
            }
            _tscmCOMObjectService = tscmCOMObjectService;
        }

        /// <summary>
        /// Creates and validates each cashdetail for the transaction
        /// </summary>
        /// <param name="cmtTran"></param>
        /// <param name="cmtCashDetail"></param>
        /// <returns>Tuple.  Item1 = Error Messages.  Item2 = Can proceed if true</returns>
        public Tuple<string, bool> AddCashDetailForTransaction(CMTTransaction cmtTran, CMTCashDetail cmtCashDetail)
        {
            // ELNETIA15-5391 - The app server does not require the associated fields of key index yet the service employs a key for retrieval and
            // validation management relative to cash detail (original or associated auto-zero entries). To that end, these three fields are
            // mirrored from the CM Tran into the CM Cash Detail (as omitting them from the cash detail would require extend the use of
            // ICMTCashDetailKey to include the sequence). If that changes later, they can be removed.
            cmtCashDetail.BankAccount = cmtTran.BankAccount;
            // BankAccount, Batch and ApplicationofOrigin are copied from the transaction so the
            // detail carries the same key fields.
            cmtCashDetail.Batch = cmtTran.Batch;
            cmtCashDetail.ApplicationofOrigin = cmtTran.ApplicationofOrigin;

            // Item2 false means the detail failed validation, and the creator then stops before
            // ProcessTransaction is called.
            return _tscmCOMObjectService.AddAndValidateCashDetail(cmtCashDetail);
        }
    }

}
