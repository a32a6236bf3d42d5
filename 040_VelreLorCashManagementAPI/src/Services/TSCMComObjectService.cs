using VelreLor.AccountingCore.Entities;
using VelreLor.CMTransactionService;
using System;
using System.IO;

namespace VelreLor.CashManagement_API.Services
{
    /// <summary>
    /// Container for referencing CM COM objects. All references must go through this object.
    /// </summary>
    internal class TSCMComObjectService : ITSCMComObjectService
    {
        #region Private Class Variables
        /// <summary>
        /// Reference to the TSCM Transaction Service object
        /// </summary>
        private TSCMTransactionService _cmTranService = null;

        /// <summary>
        /// State flag to denote if the COM components were initialized
        /// </summary>
        private bool _bInitialized = false;

        /// <summary>
        /// State flag to denote if the resource were reserved
        /// </summary>
        private bool _bReserveCalled = false;
        #endregion Private Class Variables

        #region Constructor
        /// <summary>
        /// Overloaded constructor for TSCMComObjectService
        /// </summary>
        public TSCMComObjectService(TSCMTransactionService cmTransactionService)
        {
            // Construction fails unless the engine is initialized, so every instance holds a live,
            // initialized service.
            InitializeTSCMComObjects(cmTransactionService);
        }

        #endregion Constructor

        #region Public Interface

        /// <summary>
        /// Initialize the TSCM transaction service
        /// </summary>
        /// <param name="cmTranService">Transaction service</param>
        /// <returns>bool</returns>
        private bool InitializeTSCMComObjects(IDisposable cmTranService)
        {
            if (cmTranService == null)
            {
                throw new ArgumentNullException(nameof(cmTranService));
            }

            try
            {
                // load or create the transaction object
                _cmTranService = cmTranService as TSCMTransactionService;

                // make sure the transaction object is available
                if (_cmTranService != null)
                {

                    // Cash Mgmt specific engine start up
                    _cmTranService.InitializeTSCM();

                    // class initialized
                    _bInitialized = true;

                }
                else
                {
                    throw new Exception("Could not load or create the CM Tran Service object.");
                }
            }
            catch (Exception e)
            {
                // The outer exception replaces the original one, so callers see its message text
                // but not its stack.
                throw new Exception("Could not load or create the CM Tran Service object.  Exception: " + e.Message, e.InnerException);
            }

            return _bInitialized;
        }

        /// <summary>
        /// Returns the reference to the transaction service
        /// </summary>
        /// <returns></returns>
        public TSCMTransactionService GetTransactionService()
        {
            return _cmTranService;
        }

        /// <summary>
        /// Free the COM references
        /// </summary>
        public void FreeTSCMComObjects()
        {
            // free the references
            if (_bInitialized && _cmTranService != null)
            {
                ((IDisposable)_cmTranService).Dispose();
            }
        }
        #endregion Public Interface

        /// <summary>
        /// Can be called repeatedly. File names are applied and resources reserved only on the
        /// first call until ReleaseResources runs, so later calls ignore any new file names.
        /// </summary>
        public bool ReserveResources(string cmtRegisterFileName, string cmtHistoryFileName)
        {
            bool bInit = false;

            // make sure we aren't already reserved
            if (_cmTranService != null)
            {
                if (!_bReserveCalled)
                {
                    // set the history and the register file information
                    _cmTranService.RegisterCMTFileName = cmtRegisterFileName;
                    _cmTranService.HistoryCMTFileName = cmtHistoryFileName;

                    _cmTranService.ReserveResources();
                    _bReserveCalled = true;
                }
                bInit = true;
            }
            else
            {
                throw new Exception("Could not reserve resources on the CM Tran Service object.");
            }

            return bInit;
        }

        /// <summary>
        /// Releases the app db resources used by the transaction service. Resources can be acquired 
        /// by calling the ReserveResources method.
        /// </summary>
        /// <returns>true if successful, false otherwise.</returns>
        public bool ReleaseResources()
        {
            bool bInit = false;

            // Verify our transaction service is created.
            if (_cmTranService != null)
            {
                // if reserve is exclusively called, then release
                if (_bReserveCalled)
                {
                    _cmTranService.ReleaseResources();
                    _bReserveCalled = false;
                    bInit = true;
                }
            }
            else
            {
                throw new Exception("Could not release resources on the CM Tran Service object.");
            }

            return bInit;
        }
        /// <summary>
        /// Load and verify the bank, passing in the transaction for the check
        /// </summary>
        /// <param name="transaction">Transaction</param>
        /// <returns>bool</returns>
        public bool LoadBank(CMTTransaction transaction)
        {
            // default return
            bool bInit = false;

            if (_cmTranService != null)
            {
                // load the bank via the com object
                if (_cmTranService.LoadAndVerifyBank(transaction))
                {
                    // set the init return
                    bInit = true;
                }
            }
            else
            {
                throw new Exception("Could not reserve resources on the CM Tran Service object.");
            }

            return bInit;
        }

        /// <summary>
        /// Must run after the bank has been loaded on this engine. Non-deposit types return true
        /// without reserving anything.
        /// </summary>
        public bool ReserveDeposit(CMTTransaction cmtTransaction)
        {
            bool bRetVal = false;

            // make sure we are initialized
            if (_cmTranService != null)
            {
                // this call is dependent on the loadBank method being called since the 
                // COM API uses the state of the bank created in the loadBank method to 
                // reserve the deposit number.
                if (cmtTransaction.Type == CMTTransaction.TransactionType.Deposit)
                {
                    _cmTranService.ReserveDepositID(cmtTransaction);
                    bRetVal = true;
                }
                else
                {
                    bRetVal = true;
                }
            }
            else
            {
                throw new Exception("Could not Reserve Deposit on the CM Tran Service object.");
            }

            return bRetVal;
        }

        public void ReleasePendingDeposit(CMTTransaction cmtTransaction)
        {
            // make sure we are initialized
            if (_cmTranService != null)
            {

                // this only releases the deposit number. This object is disposed after the transaction
                // attempts are complete.
                if (cmtTransaction.Type == CMTTransaction.TransactionType.Deposit)
                {
                    _cmTranService.ReleaseDepositID(cmtTransaction);
                }
            }
            else
            {
                throw new Exception("Could not Release Deposit on the CM Tran Service object.");
            }
        }

        public bool OpenBatch(CMTBatch cmtBatch)
        {
            bool bRetVal = false;

            // make sure we are initialized
            if (_cmTranService != null)
            {
                _cmTranService.OpenBatch(cmtBatch);
                bRetVal = true;
            }
            else
            {
                throw new Exception("Could not Open Batch on the CM Tran Service object.");
            }

            return bRetVal;
        }

        /// <summary>
        /// Start, Commit, Rollback and CloseBatch do nothing and always return true.
        /// </summary>
        public bool Start()
        {
            return true;
        }

        public bool Commit()
        {
            return true;
        }

        public bool Rollback()
        {
            return true;
        }

        public bool CreateTSCMDeposit(CMTTransaction cmtTransaction, bool bReplacement)
        {
            bool bRetVal = false;

            // make sure we are initialized
            if (_cmTranService != null)
            {
                //create the table on the app server
                _cmTranService.CreateTSCMDeposit(cmtTransaction, bReplacement);
                bRetVal = true;
            }
            else
            {
                throw new Exception("Could not Create the TSCMDeposit on the CM Tran Service object.");
            }
            return bRetVal;
        }

        public bool CreateTSCMAdjustment(CMTTransaction cmtTransaction)
        {
            bool bRetVal = false;

            // make sure we are initialized
            if (_cmTranService != null)
            {
                //create the table on the app server
                _cmTranService.CreateTSCMAdjustment(cmtTransaction);
                bRetVal = true;
            }
            else
            {
                throw new Exception("Could not Create the TSCMAdjustment on the CM Tran Service object.");
            }
            return bRetVal;
        }

        /// <summary>
        /// Attempts to create and validate the cash entries based on the accounting domain. NOTE: After this is complete, call ProcessTransaction()
        /// </summary>
        /// <param name="cmtCashDetail"></param>
        /// <returns>Tuple.  Item1 = Error Messages.  Item2 = Can proceed if true</returns>
        public Tuple<string, bool> AddAndValidateCashDetail(CMTCashDetail cmtCashDetail)
        {
            Tuple<string, bool> bRetVal = new Tuple<string, bool>("", false);

            // make sure we are initialized
            if (_cmTranService != null)
            {
                // create and validate the cash details
                bRetVal = _cmTranService.CreateTSCMCashDetail(cmtCashDetail);
            }
            else
            {
                throw new Exception("Could not Create the TSCMCashDetail on the CM Tran Service object.");
            }

            return bRetVal;
        }

        public string[] ProcessTransaction(CMTTransaction cmtTransaction)
        {
            string[] bRetVal = null;

            // make sure we are initialized
            if (_cmTranService != null)
            {
                // process the transaction
                bRetVal = _cmTranService.ProcessTransaction(cmtTransaction);
            }
            else
            {
                throw new Exception("Could not ProcessTransaction on the CM Tran Service object.");
            }

            return bRetVal;
        }

        public bool GenerateRecap(string filepath)
        {
            // This does not check whether _cmTranService is set. If no recap file exists, nothing
            // is moved and the method returns false.
            string filename = _cmTranService.GenerateRecap();
            if (filename != null && System.IO.File.Exists(filename))
            {
                // ensure the directory exists before moving the file
                string dir = Path.GetDirectoryName(filepath);
                // The destination folder is created first, because File.Move throws when it is
                // missing. File.Move also throws if filepath already exists.
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                File.Move(filename, filepath);

                return true;
            }
            return false;
        }

        public bool CloseBatch()
        {
            return true;
        }
    }

}
