/*
 * Turns a cash activity model into one cash management batch. It checks the entry list and batch
 * name and rejects a batch the batch service already returns. It then numbers, validates and
 * completes each entry in order. When process is true, it reserves the entry's deposit, opens the
 * batch on the first successful reservation, and writes and processes the transaction. Services
 * and settings are resolved from a Unity container in the constructor, and any failure is rethrown
 * as CMTranException with the 1-based position of the entry being handled.
 */
using Microsoft.Practices.Unity;
using VelreLor.AccountingCore;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AccountingServices.Services.CM;
using VelreLor.CashManagement_API.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelreLor.CashManagement_API.Services
{
    internal class CMCashActivityCreatorService: ICMCashActivityCreatorService
    {
        /// <summary>
        /// Set to the batch name after each entry whose processing step did not throw, including
        /// entries whose reservation or batch creation returned false; it stays unchanged when
        /// process is false.
        /// </summary>
        public string LastSuccessfulBatch { get; internal set; } = "";

        const string BatchDescription = "RM Cash Receipts";

        private readonly ICMBankAccountService _bankAccountService;
        /// <summary>
        /// Read once in the constructor; every transaction takes its Journal from
        /// Journal__Deposits, so all transactions in a call share the deposit journal.
        /// </summary>
        private readonly CMMSettings _cmmSettings;
        private readonly ICMTBatchService _cmtBatchService;
        private readonly ICMTTransactionService _cmtTransactionService;
        private readonly ICMTCashDetailService _cmtCashDetailService;
        private readonly ICMMPendingDepositService _pendingDepositService;
        private readonly ICMTLastRunService _lastRunService;

        /// <summary>
        /// Constructor for CMCashActivityCreatorService
        /// </summary>
        /// <param name="container">Unity Container</param>
        public CMCashActivityCreatorService(UnityContainer container)
        {

            if (container == null)
            {
                throw new ArgumentNullException(nameof(container));
            }

            _cmtBatchService = UnityHelper.TryResolve<ICMTBatchService, CMTBatchService>(container);
            _cmtTransactionService = UnityHelper.TryResolve<ICMTTransactionService, CMTTransactionService>(container);
            _cmtCashDetailService = UnityHelper.TryResolve<ICMTCashDetailService, CMTCashDetailService>(container);
            _pendingDepositService = UnityHelper.TryResolve<ICMMPendingDepositService, CMMPendingDepositService>(container);
            _lastRunService = UnityHelper.TryResolve<ICMTLastRunService, CMTLastRunService>(container);
            _bankAccountService = UnityHelper.TryResolve<ICMBankAccountService, CMBankAccountService>(container);

            //load the settings
            ICMMSettingsService settingsSrv = UnityHelper.TryResolve<ICMMSettingsService, CMMSettingsService>(container);
            _cmmSettings = settingsSrv.GetSettings();
        }

        /// <summary>
        /// Process Cash Management activity
        /// </summary>
        /// <param name="activityModel">Collection of CMTTransactionModel Entries for the new Batch</param>
        /// <param name="process">Process this activity</param>
        /// <returns></returns>
        public CMTransactionProcessStatus ProcessCMActivity(CMCashActivityModel activityModel, bool process = true)
        {
            // Starts as Successful and can only change to Failed, so one failed entry marks the
            // whole call Failed while later entries are still processed.
            CMTransactionProcessStatus retVal = CMTransactionProcessStatus.Successful;
            bool isBatchCreated = false;
            ushort tranEntryIndex = 0;

            try
            {
                if (activityModel.CMTranEntries == null || activityModel.CMTranEntries.Count == 0)
                    throw new System.Exception("Cash Management activity was not entered");

                if (string.IsNullOrEmpty(activityModel.Batch))
                    throw new System.Exception("You must enter a batch");

                // make sure this user doesn't already have a batch open
                CMTBatch existingBatch = _cmtBatchService.Get(new CMTBatchKey()
                {
                    ApplicationofOrigin = activityModel.AppOfOrigin.ToString(),
                    Batch = activityModel.Batch,
                    BatchSource = CMTBatch.Source.CashManagement
                });
                // With the COM batch service in this document, Get always returns null, so this
                // duplicate check never throws there.
                if (existingBatch != null)
                {
                    throw new System.Exception($"Batch '{activityModel.Batch}' already exists");
                }

                // get the last run numbers
                uint lastTransactionRun = _lastRunService.GetAndIncrementLastRun();
                // Both run numbers are fetched once per call, so every transaction in the batch
                // gets the same Run; the COM last-run service returns 0 for both.
                uint lastCashDetailsRun = _lastRunService.GetAndIncrementLastCashDetailRun();

                // process the entries
                foreach (CMTransactionModel tranEntry in activityModel.CMTranEntries)
                {
                    // set generics
                    tranEntryIndex++;
                    // Sequence and Batch are set before validation, so the model is validated with
                    // them; the third entry gets Sequence 3.
                    tranEntry.CMTran.Sequence = tranEntryIndex;
                    tranEntry.CMTran.Batch = activityModel.Batch;

                    // validate all entries
                    string valResult = ValidateTransaction(tranEntry);
                    // An invalid entry aborts the whole call, but when process is true the earlier
                    // entries have already been sent to the engine and are not undone here.
                    if (valResult != null)
                    {
                        throw new System.Exception(valResult);
                    }

                    // set generics
                    CMTTransaction tran = tranEntry.CMTran;
                    tran.Run = lastTransactionRun;

                    // set some defaults
                    tran.Journal = _cmmSettings.Journal__Deposits;

                    // set Deposit stuff
                    tran.DepositID = tran.Batch;

                    // load the bank account.  
                    _bankAccountService.LoadBankForTransaction(tran);

                    // send the transactions over
                    if (process)
                    {
                        // An exception while reserving, opening the batch or writing the
                        // transaction releases this entry's deposit before the outer catch wraps
                        // it.
                        try
                        {
                            // A false reservation marks the call Failed and skips this entry
                            // without throwing; the loop continues with the next entry.
                            if (_pendingDepositService.ReserveDeposit(tran))
                            {
                                // Only the first reserved entry opens the batch; if opening
                                // returns false the flag stays false, so the next reserved entry
                                // tries again.
                                if (!isBatchCreated)
                                {
                                    // create the batch and then add the transaction to the batch - only once
                                    isBatchCreated = _cmtBatchService.CreateBatchForTransaction(tran, BatchDescription);
                                }

                                // add the transaction to the batch
                                if (isBatchCreated)
                                {
                                    CreateTransaction(tranEntry);
                                }
                                else
                                {
                                    retVal = CMTransactionProcessStatus.Failed;
                                    _pendingDepositService.ReleaseDeposit(tran);
                                }

                            }
                            else
                            {
                                retVal = CMTransactionProcessStatus.Failed;
                            }
                        }
                        catch (Exception e)
                        {
                            // release the deposit
                            _pendingDepositService.ReleaseDeposit(tran);
                            throw e;
                        }

                        // Mark the batch as succesful
                        LastSuccessfulBatch = activityModel.Batch;
                    }
                }
            }
            catch (Exception e)
            {
                // An exception that is already a CMTranException keeps its own line number; any
                // other, including validation and duplicate-batch messages, is wrapped with the
                // current tranEntryIndex.
                CMTranException ctx = e as CMTranException;
                if (ctx == null)
                {
                    ctx = new CMTranException(tranEntryIndex, e.Message, e);
                }
                throw ctx;
            }
            return retVal;
        }

        /// <summary>
        /// Writes the header with the entry's task source and adds each non-null cash detail. Only
        /// if every detail was accepted does it process the transaction and store the returned
        /// messages as informational entries; otherwise it throws the collected detail errors with
        /// the header already written.
        /// </summary>
        private void CreateTransaction(CMTransactionModel tranEntry)
        {
            // the core transaction header
            CMTTransaction tran = tranEntry.CMTran;

            // the cash details for this transaction
            IList<CMTCashDetail> transactionCashDetails = tranEntry.CMCashDetailEntries;

            // set up the header file
            _cmtTransactionService.CreateTransaction(tran, tranEntry.taskSourceType);

            // set up the cash details
            string cashDetailErrorMsg = "";
            bool cashDetailsCreated = true;
            // Null slots are counted too, so sequences follow list position: details [a, null, b]
            // get 1 and 3.
            ushort cashDetailIndex = 0;
            for (int i = 0; i < transactionCashDetails.Count; i++)
            {
                cashDetailIndex++;

                // validate and add each cashDetail entry to the app server
                if (transactionCashDetails[i] != null)
                {
                    CMTCashDetail detail = transactionCashDetails[i];
                    detail.CashDetailSequence = cashDetailIndex;
                    Tuple<string, bool> detailResults = _cmtCashDetailService.AddCashDetailForTransaction(tran, detail);
                    // A rejected detail does not stop the loop; error texts are joined with no
                    // separator, so "X" and "Y" become "XY".
                    if (!detailResults.Item2)
                    {
                        cashDetailsCreated = false;
                        cashDetailErrorMsg += detailResults.Item1;
                    }
                }
            }

            // Now that all the cash detail records are created we can process
            if (cashDetailsCreated)
            {
                // process the transaction
                string[] results = _cmtTransactionService.ProcessTransaction(tran);

                // add the informational messages
                if (results != null)
                {
                    foreach (string result in results)
                    {
                        if (tranEntry.WarningsAndInformation == null)
                        {
                            tranEntry.WarningsAndInformation = new MessageContainer();
                        }

                        tranEntry.WarningsAndInformation.Add(result, "", VelreLor.AccountingCore.Message.MessageLevelEnum.Informational);
                    }
                }
            }
            else
            {
                // Caught by ProcessCMActivity's inner catch, which releases the deposit before the
                // error is wrapped with the entry index.
                throw new Exception(cashDetailErrorMsg);
            }
        }

        /// <summary>
        /// Returns the first validation message, or null when there is none.
        /// ValidationResult.Success is null, so an empty result list gives FirstOrDefault null,
        /// which equals Success and passes.
        /// </summary>
        private string ValidateTransaction(CMTransactionModel transaction)
        {
            var validationResults = transaction.Validate();

            var firstError = validationResults.FirstOrDefault();
            if (firstError != System.ComponentModel.DataAnnotations.ValidationResult.Success)
            {
                return firstError.ErrorMessage;
            }

            return null;

        }
    }

}
