/*
 * Supplies bank details for a transaction in two steps: the repository bank service fills in the
 * transaction, then the COM transaction service loads and verifies the bank. Lookups by key, list
 * retrieval and GL cash account queries all throw NotSupportedException.
 */
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AccountingServices.Services.CM;
using VelreLor.CMTransactionService;
using System;
using System.Collections.Generic;

namespace VelreLor.CashManagement_API.Services
{
    internal class TSCMBankAccountService : ICMBankAccountService
    {
        private readonly TSCMTransactionService _cmTranService;
        private readonly CMBankAccountService _repositoryBankService;

        /// <summary>
        /// Constructor for TSCMBankAccountService
        /// </summary>
        public TSCMBankAccountService(TSCMTransactionService transactionService, CMBankAccountService repositoryBankService)
        {
            // The transaction service must already be initialized; a null transactionService
            // throws NullReferenceException on this call, and repositoryBankService is not
            // checked.
            if (!transactionService.IsInitialized())
            {
                throw new Exception("CMTransactionService not initialized");
            }

            _cmTranService = transactionService;
            _repositoryBankService = repositoryBankService;
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public CMMBankAccount Get(string key)
        {
            // Like GetAllList and GetGLCashAccount, this throws for every input.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <returns></returns>
        public IEnumerable<CMBankList> GetAllList()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="bankAccountKey"></param>
        /// <param name="clientApp"></param>
        /// <returns>Tuple</returns>
        public Tuple<string, bool> GetGLCashAccount(string bankAccountKey, CMAppOfOrigin clientApp)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The repository load runs first, so the COM verification sees the fields it filled in; a
        /// failed verification throws instead of returning a result.
        /// </summary>
        public void LoadBankForTransaction(CMTTransaction transaction)
        {
            if (_cmTranService == null)
            {
                throw new Exception("Could not reserve resources on the CM Tran Service object.");
            }

            // load the rest of the transaction
            _repositoryBankService.LoadBankForTransaction(transaction);

            // load the bank via the com object
            if (!_cmTranService.LoadAndVerifyBank(transaction))
            {
                // The exception has no detail from the verification; ProcessCMActivity wraps it in
                // CMTranException with the entry index.
                throw new Exception("Failed to load bank account");
            }
        }
    }

}
