/*
 * Exposes a licensed Cash Management API that posts one cash transaction entry per call and reads
 * bank-account and GL cash-account data from a company's data folder. The constructor only checks
 * the license and that CM is installed. Each public method runs Initialize to open a fresh
 * connection and master.CMM, builds a Unity container of repositories and services bound to the
 * open file numbers, does its work, and closes files, connection and COM objects in its finally
 * block. Process also opens or creates CMT files, swaps in COM-backed services and converts
 * results back to API entities. Failures are logged to the Windows event log and rethrown as
 * ConstraintException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using System.IO;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;

// Extra Information
using Sage.Configuration;
using Sage.Business.ELNETIA;
using Sage.Activation;
using Sage.Logging;

// Connection to Pervasive
using Sage.MINOVIO.ApplicationAccessor;
using Sage.MINOVIO.DataConnectionProvider;
using MINOVIO = Sage.MINOVIO;
using VelreLor.DatabaseConnection.Pervasive;

// Unity dependency injection
using Microsoft.Practices.Unity;
using VelreLor.AccountingServices;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AccountingServices.Services.CM;
using VelreLor.AccountingServices.Services.Common;
using VelreLor.AccountingCore;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM;

//License Checking
using VelreLor.API_Entitlement;

// Temporary: Pervasive repository implementations
using VelreLor.CashManagement_API.Services;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.CMTransactionService;

// COM objects and DLLs

namespace VelreLor.CashManagement_API
{
    public sealed class CashManagementAPI : ICashManagementAPI, IDisposable
    {
        /// <summary>
        /// Created by Initialize and released and nulled by CloseDataConnectionAndFiles, so it can
        /// only be used between those two calls within one public method.
        /// </summary>
        private PervasiveFileOpener m_FileOpener = null;
        /// <summary>
        /// Opened in Initialize with the stored credentials and data folder; disposed and nulled on
        /// every close.
        /// </summary>
        private MINOVIO.DataConnectionProvider.DataConnectionProvider m_DataConnection = null;
        private readonly string m_DataFolder;
        
        /// <summary>
        /// Holds an empty string when the caller passed null, because the constructor substitutes
        /// it before storing.
        /// </summary>
        private readonly string m_UserName;
        /// <summary>
        /// Never null after construction: a null password is replaced by an empty SecureString.
        /// </summary>
        private readonly System.Security.SecureString m_Password;
        /// <summary>
        /// Client application set on the activity model in Process and passed to the GL cash
        /// account lookup; it defaults to RM.
        /// </summary>
        private readonly CMAppOfOrigin m_appOfOrigin;

        // COM tax service object
        private TSCMComObjectService m_tscmCOMObjectService = null;
        
        /// <summary>
        /// File numbers handed out by the opener while the files are open; all three are reset to 0
        /// on close.
        /// </summary>
        private short m_registerCMTFileNum;
        private short m_historyCMTFileNum;
        private short m_cmmFileNum;
       
        // File codes for the File & version validator
        private const int CMTRegisterFileCode = 1;
        /// <summary>
        /// Passed to the opener to create and type-check a CMT file; OpenCMT also uses them to
        /// choose a default short name, where 1 gives register and any other code gives history.
        /// </summary>
        private const int CMTHistoryFileCode = 2;

        // File names
        private const string CMMFileName = "master.CMM";
        /// <summary>
        /// Default CMT short names, used when the company does not use named CMT files or the
        /// client supplied no name.
        /// </summary>
        private const string CMTRegisterConstant = "register";
        private const string CMTHistoryConstant = "history";

        //License APP name
        private const string APIAppName = "CM Create Entries";

        //FilePaths
        private string _registerCMTNameIfNamed;
        /// <summary>
        /// Set from the Process arguments, then replaced by the short name actually opened (without
        /// extension), or cleared for history when no duplicate check is configured; both are then
        /// passed to ReserveResources.
        /// </summary>
        private string _historyCMTNameIfNamed;

        /// <summary>
        /// Checks inputs and entitlement but opens no data; files are opened per call by the public
        /// methods. Throws ArgumentException for an empty data folder, an invalid license or a
        /// missing CM install.
        /// </summary>
        public CashManagementAPI(string datafolder, string username, SecureString password,
            string apiLicense, Entities.CMClientApplication clientApp = Entities.CMClientApplication.RM)
        {
            //Validate data folder
            if (string.IsNullOrEmpty(datafolder))
            {
                throw new ArgumentException("The data folder cannot be empty");
            }

            if (username == null)
                username = "";      // Username parameter for the APP standard API interface does not apply to direct access products like Cash Management

            // Like the username, a null password is normalized so the connection created in
            // Initialize never receives null.
            if (password == null)
                password = new SecureString();

            m_DataFolder = datafolder;
            m_UserName = username;
            m_Password = password;
            m_appOfOrigin = clientApp;
                     
            string licenseMsg = "The license is not valid";
            
            // Any failure inside this block, including the install check, clears the license
            // in-use mark and is rethrown with the same license message, so the message alone does
            // not say which check failed.
            try
            {
                //Validate the license 
                if (!LicenseValidator.Validate(APIAppName, apiLicense))
                {
                    throw new ArgumentException(licenseMsg);
                }

                // Verify that CM app is installed
                if (!MINOVIO.ApplicationAccessor.ApplicationAccessor.IsApplicationInstalled("CM"))
                {
                    throw new Exception("Cash Management is not installed.");
                }

            }
            catch (System.Exception)
            {
                //Cleanup license clean up so that the license pool doesn't hold the API
                LicenseValidator.ClearAPIObjectInUse();
                throw new ArgumentException(licenseMsg);
            }
        }

        /// <summary>
        /// Posts at most one CM entry. It opens the files, reads settings, runs the creator service
        /// first with its flag false, then registers COM-backed services and runs a second pass,
        /// builds the response, generates a journal recap and logs a summary. Any exception is
        /// logged and rethrown as ConstraintException carrying the original message, and files and
        /// COM objects are released in finally either way.
        /// </summary>
        public Entities.CMResponse Process (IList<Entities.CMEntry> cmEntries,
            string batch, string cmtRegisterFileName = "", string cmtHistoryFileName = "")
        {
            // Wrap all exceptions in a constraint exception.
            if (cmEntries == null)
                throw new ArgumentNullException ("cmEntries should not be null.");

            // An empty list passes this check and reaches the converter as a model with no
            // transactions.
            if (cmEntries.Count > 1)     // allow only one entry per API call...
                throw new Exception ("Only one Cash Management transaction entry is allowed");

            // Stored in fields so OpenCMT can replace them with the names actually opened; both
            // are trimmed below, so callers pass non-null names.
            _registerCMTNameIfNamed = cmtRegisterFileName;
            _historyCMTNameIfNamed = cmtHistoryFileName;

            bool doTheActualProcessing = true;       // << debugging, was for allowing processing of report-only version
            TSCMComObjectService tscmService = null;
            Entities.CMResponse response;

            try
            {
                //Initialize connection.  Opens company's CM files (CMT and CMM) and the global tb_setting file
                Initialize();
                // Collects one message for each CMT file the opener had to create. It is shared by
                // both OpenCMT calls, then logged and returned in the response.
                List<Entities.InformationalMessage> fileCreatedInfoMessages = new List<Entities.InformationalMessage>();
             
                // The register file is always opened, and must be opened before the file-number
                // mapping below is built.
                _registerCMTNameIfNamed = OpenCMT(_registerCMTNameIfNamed.Trim(), ref m_registerCMTFileNum,
                    CMTRegisterFileCode, fileCreatedInfoMessages);

                // Maps logical file names to the numbers opened above, so every repository in the
                // container reads the same open files.
                PervasiveConnect pc = new PervasiveConnect
                {
                    dataFolder = m_DataFolder
                };
                pc.SetFileNum("MASTER.CMM", m_cmmFileNum);
                pc.SetFileNum("REGISTER.CMT", (int)m_registerCMTFileNum);

                // Set up dependency injection
                UnityContainer container = GetServiceInjectionContainer(pc);
                // Resolved by concrete class rather than interface, so Unity builds a new instance
                // from the container's registrations.
                CMMSettingsService cmSettingsService = container.Resolve<CMMSettingsService>();
                CMMSettings cmSettings = cmSettingsService.GetSettings();

                // Batch and origin are not carried by the entry entities, so they are set on the
                // model after conversion.
                AccountingCore.Models.CMCashActivityModel coreCashActivityModel = Converters.ConvertToCore_CashMgmt (cmEntries);
                coreCashActivityModel.Batch = batch;
                coreCashActivityModel.AppOfOrigin = m_appOfOrigin;

                // Prepare for processing - make entities needed by the com objects, etc.  Do date out-of-balance checking..
                if (doTheActualProcessing)
                {
                    CMCashActivityCreatorService CMCashActivityCreatorSvc = new CMCashActivityCreatorService (container);
                    // First pass runs against the data-file services only, with the second
                    // argument false; the history file is opened only after it.
                    CMCashActivityCreatorSvc.ProcessCMActivity (coreCashActivityModel, false);
                }

                // The history CMT is opened only when duplicate deposits or checks are verified
                // against history; otherwise its name is blanked before it reaches
                // ReserveResources.
                if (cmSettings.Verify_Dup_Deposit_Hist || cmSettings.Verify_Dup_Checks_Hist)
                {
                    _historyCMTNameIfNamed = OpenCMT(_historyCMTNameIfNamed.Trim(), ref m_historyCMTFileNum,
                        CMTHistoryFileCode, fileCreatedInfoMessages);
                }
                else
                {
                    _historyCMTNameIfNamed = "";
                }

                // At this point, enough stuff should be defined that the process loop works 
                CMTransactionProcessStatus processingResult;
                if (doTheActualProcessing)
                {
                    // According to Sage Team, the entity object needs to be added to the injection container here (not in the same place as the repositories...
                    // Reserve and initialize the resources
                    tscmService = GetTSCMComObjectService ();

                    // Reserving the cash management transaction file prevents other newly added methods like TS/PR from attempting to update at same time.
                    tscmService.ReserveResources (_registerCMTNameIfNamed, _historyCMTNameIfNamed);
                    
                    // Configure and register COM objects
                    container.RegisterType<ICMMPendingDepositService, CMMPendingDepositServiceCom>();
                    // These registrations replace the data-file service instances added by
                    // GetServiceInjectionContainer, so the second creator pass resolves COM-backed
                    // implementations.
                    container.RegisterType<ICMTCashDetailService, CMTCashDetailServiceCom>();
                    container.RegisterType<ICMTLastRunService, CMTLastRunServiceCom>();
                    // Registered as an instance so each COM-backed service resolved afterward
                    // shares the one object whose resources were reserved.
                    container.RegisterInstance<ITSCMComObjectService> (tscmService);
                    container.RegisterType<ICMTTransactionService, CMTTransactionServiceCom>();
                    container.RegisterType<ICMTBatchService, CMTBatchServiceCom>();

                    // Bank account info. A little differnt.. uses com MS repositories.
                    CMBankAccountService cmBankAccountService = new CMBankAccountService (
                        container.Resolve<ICMMBankAccountRepository>(),
                        container.Resolve<ICMMSettingsRepository>() );
                    // Wraps the data-file bank account service with the COM transaction service
                    // and replaces the earlier ICMBankAccountService registration.
                    TSCMBankAccountService tsCmBankAccountService = new TSCMBankAccountService(tscmService.GetTransactionService(), cmBankAccountService);
                    container.RegisterInstance<ICMBankAccountService> (tsCmBankAccountService);
                }

                // A new creator is built from the updated container so it picks up the COM-backed
                // registrations; this pass runs with doTheActualProcessing.
                CMCashActivityCreatorService CMCashActivityCreatorSvc2 = new CMCashActivityCreatorService (container);
                processingResult = CMCashActivityCreatorSvc2.ProcessCMActivity (coreCashActivityModel, doTheActualProcessing);
               
                // Prepare an informational string for logging to Windows event viewer
                string logInformationalString = "";
                // Each file-created message becomes its own indented line in the event log detail.
                foreach (Entities.InformationalMessage msg in fileCreatedInfoMessages)
                    logInformationalString = logInformationalString + "\r  " + msg.MessageText;

                // Build the response
                response = Converters.ConvertToAPI_CashMgmt (coreCashActivityModel, fileCreatedInfoMessages);
                // Any status other than ProcessedSuccessfully is reported as incomplete in the
                // response rather than thrown.
                if (processingResult == CMTransactionProcessStatus.ProcessedSuccessfully)
                    response.StatusOfProcessing = Entities.CMProcessStatus.ProcessingSuccussful;
                else
                    response.StatusOfProcessing = Entities.CMProcessStatus.ProcessingIncomplete;

                // A recap is attempted only when the COM service was created; LastCMJournalPath
                // stays unset if GenerateRecap returns false.
                if (tscmService != null)
                {
                    // Product recap
                    IAutoJournalService autoJournalSvc = new AutoJournalService (container);
                    // The path is built from the CM application code, APIAppName and a txt
                    // extension.
                    string lastJournalPath = autoJournalSvc.GetFilePathName ("CM", APIAppName, "txt");
                    if (tscmService.GenerateRecap (lastJournalPath))
                        response.LastCMJournalPath = lastJournalPath;
                }

                // Log the processing messages to the Windows event viewer
                string logMessage = "Created Cash Management Entries: Batch " + batch + ".";
                string logDetail = logMessage;

                logDetail += logInformationalString;

                // Counts entries in the response, so one posted entry adds the line "1 CM
                // Transaction(s) created."
                logDetail = logDetail + "\r\n" + response.AdjustedCashMgmtEntries.Count.ToString() + " CM Transaction(s) created.";

                // Append 'completed normally' or 'did not complete normally'...
                string appended = "\r\nProcess Status: ";
                // Only the two statuses set above can occur here, so appended always gains a
                // status phrase.
                switch (response.StatusOfProcessing)
                {
                    case Entities.CMProcessStatus.ProcessingIncomplete:
                        appended += "CM Processing incomplete.";
                        break;

                    case Entities.CMProcessStatus.ProcessingSuccussful:
                        appended += "CM Processing successful.";
                        break;
                }

                // Both the short message and the detail carry the status; for batch B1 the message
                // becomes "Created Cash Management Entries: Batch B1." followed by a new line and
                // "Process Status: CM Processing successful."
                logMessage = logMessage + appended;
                logDetail = logDetail + appended;

                // jounal recap
                if (!string.IsNullOrEmpty(response.LastCMJournalPath))
                {
                    logDetail = logDetail + "\r\nCM journal location: " + response.LastCMJournalPath + ".";
                }

                LogMessage (LogSeverity.Information, logMessage, logDetail);
            }
            catch (Exception ex)
            {
                // Ensure any exception throw has a good root calling function...
                string errMessage = "Process Cash Management activity failed";
                LogMessage (LogSeverity.Error, errMessage, errMessage + ": " + ex.Message);
                // Only the message text is kept; the original exception type and stack are not
                // attached to the new exception.
                throw new ConstraintException (ex.Message);              
            }
            finally
            {
                // Runs on success and failure alike, releasing the opener, connection, reservation
                // and COM objects.
                CloseDataConnectionAndFiles();
            }

            return response;
        }

        /// <summary>
        /// Returns the bank accounts flagged ValidRMBankAccount as BankId and Description pairs,
        /// using only data-file services and no COM objects.
        /// </summary>
        public IList<Entities.CMBank> GetBankAccountList ()
        {
            var returnList = new List<Entities.CMBank>();

            // Progress counter shown in the error: 1 means Initialize failed, 2 service setup, 3
            // GetAllList and 4 moving to the first bank; inside the loop body for the nth bank it
            // is 4 + n, so a failure while handling the second bank reports Error code 6.
            int errLoc = 1;

            try
            {
                Initialize ();
                errLoc++;

                ICMBankAccountService bankAccountService = GetBankAccountService ();
                errLoc++;

                IEnumerable<CMBankList> bankAccounts = bankAccountService.GetAllList ();
                errLoc++;

                foreach (var bank in bankAccounts)
                {
                    errLoc++;
                    // Accounts not valid for RM are skipped whatever m_appOfOrigin holds.
                    if (!bank.ValidRMBankAccount)
                        continue;

                    returnList.Add (new Entities.CMBank { BankId = bank.BankAccount, Description = bank.Description });
                }
            }
            catch (Exception ex)
            {
                // Ensure any exception throw has a good root calling function...
                string errMessage = "Get Cash Management Bank Account list failed";
                LogMessage (LogSeverity.Error, errMessage, errMessage + ": " + ex.Message);
                throw new ConstraintException (ex.Message + " [Error code " + errLoc + "]");
            }
            finally
            {
                CloseDataConnectionAndFiles();
            }

            return returnList;
        }

        /// <summary>
        /// Looks up the GL cash account for a bank account through the data-file bank account
        /// service, passing the client application; Item1 becomes the account ID and Item2 the
        /// base-account flag.
        /// </summary>
        public Entities.GLCashAccount GetGLCashAccount (string bankAccount)
        {
            Entities.GLCashAccount responseAcct = new Entities.GLCashAccount ();

            try
            {
                this.Initialize ();

                ICMBankAccountService cmBankAccountService = this.GetBankAccountService();
                Tuple<string, bool> accountData = cmBankAccountService.GetGLCashAccount (bankAccount, m_appOfOrigin);
                responseAcct.AccountId = accountData.Item1;
                responseAcct.IsBaseAccount = accountData.Item2;
            }
            catch (Exception ex)
            {
                // Ensure any exception throw has a good root calling function...
                string errMessage = "Get General Ledger Cash Account failed";
                LogMessage (LogSeverity.Error, errMessage, errMessage + ": " + ex.Message);
                throw new ConstraintException (ex.Message);
            }
            finally
            {
                CloseDataConnectionAndFiles();
            }

            return responseAcct;
        }

       //Helper functions
       private Int16 GetFileNum(string fileName)
        {
            // Opens an existing file without creating it; any status other than Success becomes a
            // DataException with the opener's error text, otherwise the opener's file number is
            // returned.
            m_FileOpener.OpenDataFile(fileName, false);  // no create, no version check because MINOVIO says this is OK

            if (m_FileOpener.GetStatus != PervasiveFileOpenerStatus.Success)
                throw new DataException(m_FileOpener.GetError);

            return m_FileOpener.GetFileNumber;
        }

        /// <summary>
        /// Only MASTER.CMM is mapped, so this needs Initialize to have run first so that
        /// m_cmmFileNum holds an open file number.
        /// </summary>
        private ICMBankAccountService GetBankAccountService()
        {
            PervasiveConnect pc = new PervasiveConnect
            {
                dataFolder = m_DataFolder
            };
            pc.SetFileNum("MASTER.CMM", m_cmmFileNum);
            UnityContainer container = GetServiceInjectionContainer(pc);

            return container.Resolve<ICMBankAccountService>();
        }

        /// <summary>
        /// Closes any earlier state first, so each public call starts from a fresh connection and
        /// file set. It then establishes the connection, creates the opener and opens master.CMM,
        /// setting m_cmmFileNum.
        /// </summary>
        private void Initialize()
        {
            //Just in case
            CloseDataConnectionAndFiles();

            //Connect to the data
            m_DataConnection = new MINOVIO.DataConnectionProvider.DataConnectionProvider(m_UserName, m_Password, this.m_DataFolder);
            m_DataConnection.EstablishConnection();
            m_FileOpener = new PervasiveFileOpener(true);

            //Open the interested file
            m_cmmFileNum = GetFileNum(CMMFileName);
        }

        /// <summary>
        /// Opens or creates a register or history CMT file and returns its short name without
        /// extension. The client name is used only when the company uses named CMT files and a name
        /// was given; for example "data\\Bank1.cmt" opens "Bank1.CMT" and returns "Bank1", while an
        /// empty history name opens "history.CMT".
        /// </summary>
        private string OpenCMT (string cmtFileNameFromClient, ref Int16 cmt_file_num, Int16 file_code, 
            List<Entities.InformationalMessage> fileCreatedInfoMessages)
        {
            string cmtFileShortName = file_code == CMTRegisterFileCode ? CMTRegisterConstant : CMTHistoryConstant;
          
            // If allowing legacy companies, with no CM names, to be compatible, do some checks...
            if (m_FileOpener.IsNamedDataFile ("CMT")
                 &&  cmtFileNameFromClient.Length > 0)
            {
                // Only the base name is kept, so any directory or extension from the client is
                // dropped, and the 50-character limit applies to that base name.
                cmtFileShortName = Path.GetFileNameWithoutExtension (cmtFileNameFromClient);
                if (cmtFileShortName.Length > 50)
                    throw new DataException ("The Cash Management transaction file name cannot exceed 50 characters");
            }

            cmtFileShortName = cmtFileShortName + ".CMT";
            // The file code passed here is also used in the type validation that follows.
            m_FileOpener.OpenOrCreateDataFile (cmtFileShortName, false, file_code);
            if (m_FileOpener.GetStatus != PervasiveFileOpenerStatus.Success)
                throw new DataException(m_FileOpener.GetError);

            if (m_FileOpener.GetStatus == PervasiveFileOpenerStatus.Success)
            {
                m_FileOpener.ValidateFileType (cmtFileShortName, file_code);
            }

            if (m_FileOpener.GetStatus != PervasiveFileOpenerStatus.Success)
                throw new DataException(m_FileOpener.GetError);

            // Look for information messages from the file opener
            if (m_FileOpener.GetFileCreated)
            {
                Entities.InformationalMessage infoMsg = new Entities.InformationalMessage();
                infoMsg.LineNumber = 0;     // Does not imply first transaction...
                infoMsg.MessageText = cmtFileShortName + " was created successfully.";
                fileCreatedInfoMessages.Add (infoMsg);
            }
            
            // Written back through ref so the caller's register or history field holds the open
            // file number.
            cmt_file_num = m_FileOpener.GetFileNumber;
            return Path.GetFileNameWithoutExtension (cmtFileShortName);
       }

        /// <summary>
        /// Creates the COM service lazily and reuses it until CloseDataConnectionAndFiles releases
        /// and nulls it, after which the next call builds a new one.
        /// </summary>
        private TSCMComObjectService GetTSCMComObjectService ()
        {
            if (m_tscmCOMObjectService == null)
            {
                // Create and save a COM service object
                TSCMTransactionService tscmTransService = new TSCMTransactionService();
                m_tscmCOMObjectService = new TSCMComObjectService (tscmTransService);
            }

            return m_tscmCOMObjectService;
        }

        /// <summary>
        /// Writes to the Windows event log through a component loaded at run time. Any failure is
        /// swallowed and a null component is skipped, so logging cannot replace the exception being
        /// reported.
        /// </summary>
        private static void LogMessage (LogSeverity ls, string sMessage, string sDetails)
        {
            // Just ignore any errors here...
            try
            {
                ILogEntry le = Sage.Activation.ComponentFactory.CreateComponent<ILogEntry>
                    (new ComponentActivationInfo ("JallaNor.Logging.dll", "Sage.Logging.LogEntry", PathRegistrar.ResolveUrl ("tspath://shared")));

                if (le != null)
                {
                    le.LogType = LogType.Windows;
                    le.Severity = ls;
                    le.Message = sMessage;
                    le.Details = sDetails;
                    le.Task = "VelreLor.CM_API : Cash Management Activity";

                    le.Create ();
                    le = null;
                }
            }
            catch
            {
            }
        }

        // Called by Dispose and the cleanup exception handling
        private void CloseDataConnectionAndFiles()
        {
            //Close the PervasiveFileOpener
            if (m_FileOpener != null)
                m_FileOpener.ReleaseFiles();
            // Nulled on every call, so the method can run repeatedly, as Initialize, the finally
            // blocks and Dispose all do.
            m_FileOpener = null;

            // Close data connections.. chain, via the StartupDataConnectionProvider
            if (m_DataConnection != null)
                m_DataConnection.Dispose();

            m_DataConnection = null;

            //Just cleanup the file numbers, too
            m_registerCMTFileNum = 0;
            m_historyCMTFileNum = 0;
            m_cmmFileNum = 0;

            // The reservation is released before the COM objects are freed, and the field is
            // nulled so GetTSCMComObjectService creates a new object next time.
            if (m_tscmCOMObjectService != null)
            {
                m_tscmCOMObjectService.ReleaseResources();
                m_tscmCOMObjectService.FreeTSCMComObjects();
            }
            m_tscmCOMObjectService = null;
        }

        /// <summary>
        /// Closes any open files and COM objects, then clears the license in-use mark, as the
        /// constructor does on failure.
        /// </summary>
        public void Dispose()
        {
            CloseDataConnectionAndFiles();

            //Cleanup the license so that the license pool doesn't hold the API
            LicenseValidator.ClearAPIObjectInUse();
        }

        ////Lets use a dependency injection for the files
        private UnityContainer GetServiceInjectionContainer(PervasiveConnect pc)
        {
            // Builds a fresh container on each call. Each repository opens its own session on the
            // file number looked up in pc, so pc must already map MASTER.CMM, and REGISTER.CMT for
            // the CMT repositories.
            var returnValue = new UnityContainer();

            //Register instances for dependency injection
            returnValue.RegisterInstance<IPervasiveConnect> (pc);

            // Register repository instances
            CMMBankAccountRepository cmmBankAcctRepository = new CMMBankAccountRepository();
            cmmBankAcctRepository.OpenSession (pc.dataFolder, pc.GetFileNum("MASTER.CMM"));

            CMMSettingsRepository cmmSettingsRepository = new CMMSettingsRepository();
            cmmSettingsRepository.OpenSession (pc.dataFolder, pc.GetFileNum ("MASTER.CMM"));

            CMPendingDepositRepository cmPendingDepositRepository = new CMPendingDepositRepository();
            cmPendingDepositRepository.OpenSession (pc.dataFolder, pc.GetFileNum ("MASTER.CMM"));

            CMTCashDetailRepository cmTCashDetailRepository = new CMTCashDetailRepository();
            cmTCashDetailRepository.OpenSession (pc.dataFolder, pc.GetFileNum ("REGISTER.CMT"));

            CMTBatchRepository cmBatchRepository = new CMTBatchRepository();
            cmBatchRepository.OpenSession (pc.dataFolder, pc.GetFileNum ("REGISTER.CMT"));

            CMTGeneralRepository cmTGeneralRepos = new CMTGeneralRepository();
            cmTGeneralRepos.OpenSession (pc.dataFolder, pc.GetFileNum ("REGISTER.CMT"));

            //Pervasive repository implementations.  Could be registered on an as-needed basis (runtime) instead.. follow MINOVIO's example
            returnValue.RegisterInstance<ICMMBankAccountRepository> (cmmBankAcctRepository);
            returnValue.RegisterInstance<ICMMSettingsRepository> (cmmSettingsRepository);
            returnValue.RegisterInstance<ICMMPendingDepositService> (new CMMPendingDepositService (cmPendingDepositRepository));

            returnValue.RegisterInstance<ICMTCashDetailService> (new CMTCashDetailService (cmTCashDetailRepository));
            returnValue.RegisterInstance<ICMTTransactionService> (new CMTTransactionService (new CMTTransactionRepository()));
            returnValue.RegisterInstance<ICMTBatchService> (new CMTBatchService (cmBatchRepository));
            returnValue.RegisterInstance<ICMTLastRunService> (new CMTLastRunService(cmTGeneralRepos));
            returnValue.RegisterInstance<ICMMSettingsService> (new CMMSettingsService (cmmSettingsRepository));
            returnValue.RegisterInstance<ICMBankAccountService> (new CMBankAccountService (cmmBankAcctRepository, cmmSettingsRepository));

            // Registered as a type rather than an instance, so Unity constructs it when it is
            // resolved.
            returnValue.RegisterType<IGlobalSettingsRepository, GlobalSettingsRepository>();

            return returnValue;
        }

    }

    /// <summary>
    /// Carries the line number of the failing entry alongside the error text.
    /// </summary>
    public class CMActivityException : Exception
    {
        public readonly int LineNumber;

        public CMActivityException (int lineNo, string strErrorMessage) : base (strErrorMessage)
        {
            LineNumber = lineNo;
        }
    }
}
