using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using System;

namespace VelreLor.CashManagement_API.Services
{
    /// <summary>
    /// Adapter that sends pending-deposit reservation and release straight to the shared COM object
    /// service, which holds all of the engine state.
    /// </summary>
    class CMMPendingDepositServiceCom: ICMMPendingDepositService
    {
        private readonly ITSCMComObjectService _tscmCOMObjectService;

        /// <summary>
        /// Constructor for CMMPendingDepositServiceCom
        /// </summary>
        /// <param name="tscmCOMObjectService"></param>
        public CMMPendingDepositServiceCom(ITSCMComObjectService tscmCOMObjectService)
        {
            if (tscmCOMObjectService == null)
            {
                throw new ArgumentNullException(nameof(tscmCOMObjectService));
            }
            _tscmCOMObjectService = tscmCOMObjectService;
        }

        /// <summary>
        /// Reserve the deposit number in the history file
        /// </summary>
        /// <param name="cmtTransaction"></param>
        /// <returns></returns>
        public bool ReserveDeposit(CMTTransaction cmtTransaction)
        {
            // For a non-deposit transaction this returns true without reserving a deposit number.
            return _tscmCOMObjectService.ReserveDeposit(cmtTransaction);
        }

        /// <summary>
        /// Release the deposit number from the history file
        /// </summary>
        /// <param name="cmtTransaction"></param>
        public void ReleaseDeposit(CMTTransaction cmtTransaction)
        {
            // This only frees the deposit number. The COM object is disposed elsewhere once every
            // attempt has finished.
            _tscmCOMObjectService.ReleasePendingDeposit(cmtTransaction);
        }

    }

}
