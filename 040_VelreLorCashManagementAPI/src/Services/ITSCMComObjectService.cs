/*
 * Lists the operations on the COM-backed transaction service that the COM adapter services call.
 * In TSCMComObjectService, Start, Commit, Rollback and CloseBatch only return true.
 */
using VelreLor.AccountingCore.Entities;
using System;

namespace VelreLor.CashManagement_API.Services
{
    internal interface ITSCMComObjectService
    {
        void FreeTSCMComObjects();
        bool ReserveResources(string cmtRegisterFileName, string cmtHistoryFileName);
        bool ReleaseResources();
        bool LoadBank(CMTTransaction transaction);
        /// <summary>
        /// In TSCMComObjectService, reserving a deposit relies on the bank state set up by
        /// LoadBank, so LoadBank must be called first.
        /// </summary>
        bool ReserveDeposit(CMTTransaction cmtTransaction);
        void ReleasePendingDeposit(CMTTransaction cmtTransaction);
        bool OpenBatch(CMTBatch cmtBatch);
        bool Start();
        bool Commit();
        bool Rollback();
        bool CreateTSCMDeposit(CMTTransaction cmtTransaction, bool bReplacement);
        bool CreateTSCMAdjustment(CMTTransaction cmtTransaction);
        Tuple<string, bool> AddAndValidateCashDetail(CMTCashDetail cmtCashDetail);
        string[] ProcessTransaction(CMTTransaction cmtTransaction);
        bool CloseBatch();
        bool GenerateRecap(string filepath);
    }

}
