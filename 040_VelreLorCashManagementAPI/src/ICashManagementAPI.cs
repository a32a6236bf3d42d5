using VelreLor.AccountingCore.Entities;
using VelreLor.CashManagement_API.Entities;
using System.Collections.Generic;

namespace VelreLor.CashManagement_API
{
    /// <summary>
    /// Interface for the CM API crate
    /// </summary>
    public interface ICashManagementAPI
    {
        /// <summary>
        /// Creates the necessary transactions to put on the engine and than provide an informational message on whats going on within the engine.
        /// </summary>
        /// <param name="cmEntries">collecion of entries to process</param>
        /// <param name="batch">Name of the CM Batch</param>
        /// <param name="cmtRegisterFileName">NOT USED</param>
        /// <param name="cmtHistoryFileName">NOT USED</param>
        /// <returns>results as CMResponse</returns>
        CMResponse Process(IList<CMEntry> cmEntries, string batch, string cmtRegisterFileName = "", string cmtHistoryFileName = "");

        /// <summary>
        /// Get the Bank Configurations from the system. Leverages CMBank.
        /// </summary>
        /// <returns></returns>
        IList<CMBank> GetBankAccountList();

        /// <summary>
        /// Gets the GL cash account based upon the bank account settings. Derived from Bank Account property: "Use GL Account Settings Only"
        /// </summary>
        /// <param name="bankAccount"></param>
        /// <returns></returns>
        GLCashAccount GetGLCashAccount(string bankAccount);

    }
}
