/*
 * Posts time entries into payroll as one batch through a COM business layer. Each
 * SendTransactionsToPayroll overload (one for TimeEntry, one for TimeEntryV2) runs BeginBatch,
 * which on first use connects to the company data, opens and registers the payroll data files and
 * wires a data file resolver, then opens a batch under a number from GetNextBatchNumber. Each
 * entry is then validated, mapped to a payroll transaction and processed inside its own data file
 * transaction, with results gathered in the Accepted and Rejected lists, Errors and Traces.
 * EndBatch closes the batch after the loop, Dispose releases the COM objects kept in fields, and
 * the extension methods derive hours, notes and labels from a TimeEntry.
 */
using Interop.JCCOMBusinessLayer;
using Interop.PRBusinessLayer;
using Interop.tsComUtils;
using Interop.tsDataFileManager;
using Interop.tsDataFileResolver;
using Interop.tsFactoryManager;
using Interop.tsGoldSuiteManager;
using Interop.tsObjectFactory;
using Interop.TSTRANSMGRINTERFACESLib;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.AppDataServices;
using static Sage.Business.ELNETIA.FormattingService;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.CloudIntegration.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Sage.MINOVIO.CloudIntegration.EntityPosting
{
    /// <summary>
    /// Keeps COM objects across batches: the setup objects live until Dispose, while the
    /// transaction manager lives only from BeginBatch to EndBatch.
    /// </summary>
    class PayrollService : IDisposable
    {
        /// <summary>
        /// Null until the first BeginBatch; once set, BeginBatch skips the whole connection and
        /// data file setup.
        /// </summary>
        SuiteManagerClass m_suiteManager;
        IObjectFactory m_objFactory;
        /// <summary>
        /// Payroll transaction built for the most recent entry; each send replaces it, and Dispose
        /// releases whatever is left here.
        /// </summary>
        IPRTransactionData m_transData;
        /// <summary>
        /// Non-null only between BeginBatch and EndBatch; BeginBatch opens a new batch only when
        /// this is null.
        /// </summary>
        ITransactionManager m_transManager;
        IDataFileManager m_dfManager;
        IRequireDataFileResolver m_requireResolver;
        IDataFileResolver m_dfResolver;
        IDataFileManagerResources2 m_dfmResources;
        IDataFileManagerControl2 m_dfmControl;
        IDataFileResolverInitializer m_dfrInitializer;
        IDataFileManagerInitializer m_dfmInitializer;
        IObjectInitializer m_dfrObjectInitializer;
        IObjectInitializer m_dfmObjectInitializer;
        IFactoryManager m_factoryManager;
        DataFileManager m_objDataFileManager;

        /// <summary>
        /// Set by GetNextBatchNumber each time a batch is opened.
        /// </summary>
        private string m_batchNumber = string.Empty;
        private string m_dataFolderPath = string.Empty;

        #region Public members
        private string m_username = string.Empty;
        private string m_password = string.Empty;
        /// <summary>
        /// Receives batch-level failures from AddExceptionToErrorsAndTraces; per-entry failures are
        /// kept with the entry in the Rejected lists instead.
        /// </summary>
        public List<ErrorInformation> Errors { get; set; }
        /// <summary>
        /// Receives ProcessTransaction log lines and the full exception text, including stack
        /// traces.
        /// </summary>
        public List<string> Traces { get; set; }
        /// <summary>
        /// These four lists are never cleared here, so results from repeated sends on one instance
        /// accumulate; each entry passed in is added to one Accepted or Rejected list of its type.
        /// </summary>
        public List<TimeEntry> AcceptedTimeEntries = new List<TimeEntry>();
        public List<EntityErrorInformation<TimeEntry>> RejectedTimeEntries = new List<EntityErrorInformation<TimeEntry>>();
        public List<TimeEntryV2> AcceptedV2TimeEntries = new List<TimeEntryV2>();
        public List<EntityErrorInformation<TimeEntryV2>> RejectedV2TimeEntries = new List<EntityErrorInformation<TimeEntryV2>>();

        /// <summary>
        /// Only stores the arguments; no connection is made until the first send.
        /// </summary>
        public PayrollService(string username, string password, string dataFolderPath)
        {
            m_username = username;
            m_password = password;
            m_dataFolderPath = dataFolderPath;
        }

        /// <summary>
        /// Returns false only when BeginBatch threw, in which case every entry is rejected with the
        /// same fixed message; true means the batch opened, not that any entry was accepted, so the
        /// lists must be checked. EndBatch and CleanUp run in both cases, and a failure there is
        /// recorded in Errors and Traces without changing the result.
        /// </summary>
        public bool SendTransactionsToPayroll(IEnumerable<TimeEntry> timeEntries)
        {
            bool issuedBatchException = false;
            try
            {
                BeginBatch();
            }
            catch (Exception ex)
            {
                issuedBatchException = true;
                AddExceptionToErrorsAndTraces("beginning a batch", ex);
                // The entries are still enumerated once here so that each of them gets a
                // rejection.
                foreach (TimeEntry t in timeEntries)
                {
                    RejectedTimeEntries.Add(CreateEntityError(t, "Unable to configure Payroll to accept time."));
                }
            }

            if (!issuedBatchException)
            {
                foreach (var timeEntry in timeEntries)
                {
                    // Each entry has its own try, so an unexpected exception is logged and rejects
                    // only that entry while the loop goes on with the next.
                    try
                    {
                        string errorMsg;
                        // An entry reaches SendOneTransactionToPayroll only when validation
                        // passes, and the message from either step becomes the rejection text.
                        if (!ValidateTimeEntry(timeEntry, out errorMsg))
                        {
                            RejectedTimeEntries.Add(CreateEntityError(timeEntry, errorMsg));
                        }
                        else if (SendOneTransactionToPayroll(timeEntry, out errorMsg))
                        {
                            AcceptedTimeEntries.Add(timeEntry);
                        }
                        else
                        {
                            RejectedTimeEntries.Add(CreateEntityError(timeEntry, errorMsg));
                        }
                    }
                    catch (Exception e)
                    {
                        // The log entry keeps the full exception, while only its message is stored
                        // with the rejected entry.
                        LogHelper.CreateEntry(Common.StringResource.SCATimeEntry, Common.StringResource.ErrorCreatingTimeEntries, e);
                        RejectedTimeEntries.Add(CreateEntityError(timeEntry, e.Message));
                    }
                }
            }
            // Runs even after a BeginBatch failure; EndBatch does nothing when no transaction
            // manager exists.
            try
            {
                EndBatch();
                CleanUp();
            }
            catch (Exception ex)
            {
                AddExceptionToErrorsAndTraces("ending a batch", ex);
            }

            return !issuedBatchException;
        }

        /// <summary>
        /// Same flow as the TimeEntry overload, but fills the V2 lists and uses the V2 mapping,
        /// which adds the union fields.
        /// </summary>
        public bool SendTransactionsToPayroll(IEnumerable<TimeEntryV2> timeEntries)
        {
            bool issuedBatchException = false;
            try
            {
                BeginBatch();
            }
            catch (System.Exception ex)
            {
                issuedBatchException = true;
                AddExceptionToErrorsAndTraces("beginning a batch", ex);
                foreach (TimeEntryV2 t in timeEntries)
                {
                    RejectedV2TimeEntries.Add(CreateEntityError(t, "Unable to configure Payroll to accept time."));
                }
            }

            if (!issuedBatchException)
            {
                foreach (var timeEntry in timeEntries)
                {
                    try
                    {
                        string errorMsg;
                        if (!ValidateTimeEntry(timeEntry, out errorMsg))
                        {
                            RejectedV2TimeEntries.Add(CreateEntityError(timeEntry, errorMsg));
                        }
                        else if (SendOneTransactionToPayroll(timeEntry, out errorMsg))
                        {
                            AcceptedV2TimeEntries.Add(timeEntry);
                        }
                        else
                        {
                            RejectedV2TimeEntries.Add(CreateEntityError(timeEntry, errorMsg));
                        }
                    }
                    catch (Exception e)
                    {
                        LogHelper.CreateEntry(Common.StringResource.SCATimeEntry, Common.StringResource.ErrorCreatingTimeEntries, e);
                        RejectedV2TimeEntries.Add(CreateEntityError(timeEntry, e.Message));
                    }
                }
            }

            try
            {
                EndBatch();
                CleanUp();
            }
            catch (Exception ex)
            {
                AddExceptionToErrorsAndTraces("ending a batch", ex);
            }
            return !issuedBatchException;
        }

        /// <summary>
        /// Returns true with an empty message for any entry, so every TimeEntry goes on to
        /// SendOneTransactionToPayroll.
        /// </summary>
        internal bool ValidateTimeEntry(TimeEntry timeEntry, out string errorMsg)
        {
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Like the TimeEntry overload, passes every TimeEntryV2 with an empty message.
        /// </summary>
        internal bool ValidateTimeEntry(TimeEntryV2 timeEntry, out string errorMsg)
        {
            errorMsg = string.Empty;
            return true;
        }

        /// <summary>
        /// Pairs the entry with an ErrorInformation holding the message, the shape stored in
        /// RejectedTimeEntries.
        /// </summary>
        private static EntityErrorInformation<TimeEntry> CreateEntityError(TimeEntry timeEntry, string errorMsg)
        {
            return new EntityErrorInformation<TimeEntry>(new ErrorInformation(errorMsg), timeEntry);
        }

        private static EntityErrorInformation<TimeEntryV2> CreateEntityError(TimeEntryV2 timeEntry, string errorMsg)
        {
            return new EntityErrorInformation<TimeEntryV2>(new ErrorInformation(errorMsg), timeEntry);
        }

        /// <summary>
        /// Prepares the payroll layer and opens a batch; any exception propagates to
        /// SendTransactionsToPayroll, which then rejects all entries.
        /// </summary>
        private void BeginBatch()
        {
            // Setup runs only while m_suiteManager is null. EndBatch clears m_transManager but
            // leaves m_suiteManager set, so a second SendTransactionsToPayroll call on the same
            // instance skips setup and only creates a new transaction manager and opens a new batch.
            if (m_suiteManager == null)
            {
                m_suiteManager = new SuiteManagerClass();

                // The session's company data folder connection is cast to
                // ELNETIAPervasiveConnectionInfo to get the database to connect to; the cast
                // throws if the session holds a different connection type.
                AccountingConnectionInfo accountingConnectionInfo = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection;
                var dc = new Interop.tsGoldDataConnection.DataConnectionClass();
                ((Interop.tsDataConnection.IDataConnection)dc).Connect(((ELNETIAPervasiveConnectionInfo)accountingConnectionInfo).Database);
                m_suiteManager.DataConnection = (Interop.tsDataConnection.IDataConnection)dc;
                m_suiteManager.DeveloperID = "YOUR-DEVELOPER-ID";
                m_suiteManager.InitializeSecurity();

                // The suite manager itself serves as the object factory for every CreateObject
                // call in this class.
                m_objFactory = (IObjectFactory)m_suiteManager;

                m_factoryManager = (IFactoryManager)m_suiteManager.FactoryManager;

                AppInterfaceServices appIntfcServ = new AppInterfaceServices();
                IAppInterface glAppInterface = null;
                // Whether the "GL" and "JC" interfaces from "PR" are active decides below whether
                // their master files are opened.
                bool isGlInterfaceActive = appIntfcServ.GetActiveInterfaceInfo("PR", "GL", out glAppInterface);
                IAppInterface jcAppInterface = null;
                bool isJcInterfaceActive = appIntfcServ.GetActiveInterfaceInfo("PR", "JC", out jcAppInterface);

                m_dfManager = (IDataFileManager)m_objFactory.CreateObject("Solvinor.tsDataFileManager.DataFileManager");

                // Add resource file with the data file identification information.
                m_dfmResources = (IDataFileManagerResources2)m_dfManager;
                // Open Pervasive files.
                PervasiveFileOpener pfOpener = new PervasiveFileOpener(true);
                // Each payroll file is opened only when no resource for it is registered yet; a
                // failed open throws EntityPostingException with the opener's error, which stops
                // setup and makes the caller reject all entries.
                if (m_dfmResources.FindDataFileResource("PRM", 0, 620) == null)
                {
                    pfOpener.OpenDataFile("MASTER.PRM", false);

                    if (pfOpener.GetStatus != PervasiveFileOpenerStatus.pfoOpened)
                    {
                        throw new EntityPostingException(pfOpener.GetError);
                    }

                    CreateDataFileResource("PRM", 1, 620, pfOpener.GetFileNumber);
                }
                if (m_dfmResources.FindDataFileResource("PRS", 1, 610) == null)
                {
                    pfOpener.OpenDataFile("SYSTEM.PRS", false);

                    if (pfOpener.GetStatus != PervasiveFileOpenerStatus.pfoOpened)
                    {
                        throw new EntityPostingException(pfOpener.GetError);
                    }

                    CreateDataFileResource("PRS", 1, 610, pfOpener.GetFileNumber);
                }
                if (m_dfmResources.FindDataFileResource("PRT", 1, 630) == null)
                {
                    // Unlike the other files, NEW.PRT goes through OpenOrCreateDataFile, so it is
                    // created when absent instead of failing.
                    pfOpener.OpenOrCreateDataFile("NEW.PRT", false, 1);

                    if (pfOpener.GetStatus != PervasiveFileOpenerStatus.pfoOpened)
                    {
                        throw new EntityPostingException(pfOpener.GetError);
                    }

                    CreateDataFileResource("PRT", 1, 630, pfOpener.GetFileNumber);
                }
                if (m_dfmResources.FindDataFileResource("PRX", 1, 640) == null)
                {
                    pfOpener.OpenDataFile("TAX.PRX", false);

                    if (pfOpener.GetStatus != PervasiveFileOpenerStatus.pfoOpened)
                    {
                        throw new EntityPostingException(pfOpener.GetError);
                    }

                    CreateDataFileResource("PRX", 1, 640, pfOpener.GetFileNumber);
                }
                // The GL and JC master files are opened and registered only when the matching
                // interface was found active above.
                if (isGlInterfaceActive)
                {
                    if (m_dfmResources.FindDataFileResource("GLM", 1, 310) == null)
                    {
                        pfOpener.OpenDataFile("MASTER.GLM", false);

                        if (pfOpener.GetStatus != PervasiveFileOpenerStatus.pfoOpened)
                        {
                            throw new EntityPostingException(pfOpener.GetError);
                        }

                        CreateDataFileResource("GLM", 1, 310, pfOpener.GetFileNumber);
                    }
                }
                if (isJcInterfaceActive)
                {
                    if (m_dfmResources.FindDataFileResource("JCM", 1, 410) == null)
                    {
                        pfOpener.OpenDataFile("MASTER.JCM", false);

                        if (pfOpener.GetStatus != PervasiveFileOpenerStatus.pfoOpened)
                        {
                            throw new EntityPostingException(pfOpener.GetError);
                        }

                        CreateDataFileResource("JCM", 1, 410, pfOpener.GetFileNumber);
                    }
                }


                // Create and initialize the data file resolver
                m_requireResolver = (IRequireDataFileResolver)m_dfManager;
                // The resolver and both initializers come from the same factory, and each
                // initializer is pointed at its resolver or data file manager before being
                // registered.
                m_dfResolver = (IDataFileResolver)m_objFactory.CreateObject("Solvinor.tsDataFileResolver.DataFileResolver");
                m_dfrInitializer = (IDataFileResolverInitializer)m_objFactory.CreateObject("Solvinor.tsDataFileResolver.DataFileResolverInitializer");
                // Set the data file resolver in the initializer
                m_dfrInitializer.DataFileResolver = m_dfResolver;

                // Create and initialize the data file manager
                m_dfmInitializer = (IDataFileManagerInitializer)m_objFactory.CreateObject("Solvinor.tsDataFileManager.DataFileManagerInitializer");
                // Set the data file manager in the data file manager initializer.
                m_objDataFileManager = (DataFileManager)m_dfManager;
                // m_objDataFileManager is the same data file manager as m_dfManager, cast to its
                // class type for the initializer.
                m_dfmInitializer.DataFileManager = m_objDataFileManager;

                // Interface the objects
                m_dfrObjectInitializer = (IObjectInitializer)m_dfrInitializer;

                m_dfmObjectInitializer = (IObjectInitializer)m_dfmInitializer;

                // Register the initializers once per factory manager
                m_factoryManager.AddInitializer("Solvinor.tsDataFileResolver.DataFileResolverInitializer", m_dfrObjectInitializer);
                m_factoryManager.AddInitializer("Solvinor.tsDataFileManager.DataFileManagerInitializer", m_dfmObjectInitializer);

                m_requireResolver.SetDataFileResolver(m_dfResolver);

                // Open data files with no auto upgrade options
                m_dfmControl = (IDataFileManagerControl2)m_dfmResources;
                // Runs last, after every resource is registered and the resolver is set on the
                // data file manager.
                m_dfmControl.OpenDataFilesWithNoAutoUpgradeOption(3400, true);
            }

            // Runs on every call, including ones that skipped setup; a manager left from a batch
            // that was not ended is reused as is.
            if (m_transManager == null)
            {


                // A fresh transaction manager is created for each batch, and ReserveResources here
                // pairs with ReleaseResources in EndBatch.
                m_transManager = (ITransactionManager)m_objFactory.CreateObject("Solvinor.PRBusinessLayer.PRTransactionManager");
                m_transManager.ReserveResources();

                // The stored last batch id is advanced inside GetNextBatchNumber before OpenBatch
                // runs, so it stays advanced even if OpenBatch throws.
                m_batchNumber = GetNextBatchNumber();
                m_transManager.OpenBatch(StringResource.SCAApplicationAbbreviation, m_batchNumber, StringResource.SCATimeEntryTaskName);
            }
        }

        /// <summary>
        /// Creates the specified Data File Resource.
        /// </summary>
        /// <param name="strFileAbbr">File Abbreviation</param>
        /// <param name="nFileCode">File Code</param>
        /// <param name="nFileId">File Id</param>
        /// <param name="nFileNum">File Num</param>
        private void CreateDataFileResource(string strFileAbbr, short nFileCode, short nFileId, short nFileNum)
        {
            IDataFileResource pDataFileResource;

            // Create and add a resource to identify the data file.
            pDataFileResource = (IDataFileResource)m_objFactory.CreateObject("Solvinor.tsDataFileManager.DataFileResource");

            // If the factory returns null, nothing is registered and no error is raised.
            if (pDataFileResource != null)
            {
                // Initialize the resource to identify the data file.
                pDataFileResource.InitDataFileResource(strFileAbbr, nFileCode, nFileId);

                // Set the data file number
                pDataFileResource.SetFileNum(nFileNum);

                // Add the resource.
                m_dfmResources.AddResource(pDataFileResource);
                // The local wrapper is released once the resource has been handed to AddResource.
                System.Runtime.InteropServices.Marshal.ReleaseComObject(pDataFileResource);
                pDataFileResource = null;
            }
        }

        /// <summary>
        /// Closes the batch, releases the manager's resources and wrapper, and nulls it so the next
        /// BeginBatch opens a new batch; with no manager it does nothing.
        /// </summary>
        private void EndBatch()
        {
            if (m_transManager != null)
            {
                m_transManager.CloseBatch();
                m_transManager.ReleaseResources();
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_transManager);
                m_transManager = null;
            }
        }

        /// <summary>
        /// Maps one TimeEntry onto a new payroll transaction and processes it inside a data file
        /// transaction. Returns true after the commit; if processing throws, it rolls back, puts
        /// the exception message in errorMsg and returns false.
        /// </summary>
        private bool SendOneTransactionToPayroll(TimeEntry timeEntry, out string errorMsg)
        {
            errorMsg = string.Empty;

            m_transData = (IPRTransactionData)m_objFactory.CreateObject("Solvinor.PRBusinessLayer.PRTransactionData");

            var formatSvc = new FormattingService();

            // Exceptions from these mapping steps are not caught here and reach the per-entry
            // catch in SendTransactionsToPayroll.
            m_transData.Employee = timeEntry.EmployeeUniqueIdentifier;
            m_transData.PeriodEndDate = timeEntry.PeriodEndDate;

            // Every transaction is posted with check sequence 1.
            m_transData.CheckSequence = 1;
            // Job, extra and cost code pass through FormattingService.UnformatText with a field
            // name and a mask name before they are stored.
            m_transData.Job = formatSvc.UnformatText("JCM_MASTER_JOB", "JOB", timeEntry.JobUniqueIdentifier);
            m_transData.Extra = formatSvc.UnformatText("JCM_MASTER_EXTRA", "EXTRA", timeEntry.SubJobUniqueIdentifier);
            m_transData.CostCode = formatSvc.UnformatText("JCM_MASTER_COST_CODE", "PHASE", timeEntry.CostCodeUniqueIdentifier);

            m_transData.Category = timeEntry.CategoryUniqueIdentifier;
            // DateTime.MinValue marks an absent work date, in which case Date keeps whatever the
            // new transaction object holds.
            if (timeEntry.WorkDate != DateTime.MinValue)
            {
                m_transData.Date = timeEntry.WorkDate;
            }
            m_transData.PayID = timeEntry.PayTypeUniqueIdentifier;
            // GetHoursWorked takes Hours first, then the WorkStart to WorkEnd span, then Units.
            m_transData.Units = timeEntry.GetHoursWorked();

            m_transData.Certified = timeEntry.Certified;
            m_transData.CertifiedClass = timeEntry.CertificationUniqueIdentifier;

            // Rate and Amount are set only when present; otherwise the transaction keeps its own
            // value.
            if (timeEntry.UnitCost != null)
            {
                m_transData.Rate = (double)timeEntry.UnitCost;
            }
            if (timeEntry.Amount != null)
            {
                m_transData.Amount = (double)timeEntry.Amount;
            }
            m_transData.Notes = timeEntry.NotesString();

            bool completeTransaction = true;

            StringCollection tslog = new StringCollectionClass();
            try
            {
                // Start, process and commit form one unit, and the catch rolls it back if any of
                // them throws.
                m_dfmControl.StartTransaction();
                m_transManager.ProcessTransaction(m_transData, out tslog);
                m_dfmControl.CommitTransaction();

                // Log lines from ProcessTransaction go to Traces under a header naming the entry,
                // each indented two spaces; an empty log adds nothing.
                if (tslog != null && tslog.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("ProcessTransaction for TimeEntry {0}", timeEntry.ToUserFacingIdentifier()));
                    foreach (string str in tslog)
                    {
                        sb.AppendLine(string.Format("  {0}", str));
                    }
                    Traces.Add(sb.ToString());
                }
            }
            catch (Exception e)
            {
                m_dfmControl.RollbackTransaction();
                errorMsg = e.Message;
                completeTransaction = false;
            }
            return completeTransaction;
        }

        /// <summary>
        /// Same mapping as the TimeEntry overload plus three union fields. The casts read the
        /// entry's TimeEntry members, and the TimeEntry extension methods are called on it
        /// directly.
        /// </summary>
        private bool SendOneTransactionToPayroll(TimeEntryV2 timeEntry, out string errorMsg)
        {
            errorMsg = string.Empty;

            m_transData = (IPRTransactionData)m_objFactory.CreateObject("Solvinor.PRBusinessLayer.PRTransactionData");

            var formatSvc = new FormattingService();

            m_transData.Employee = ((TimeEntry)timeEntry).EmployeeUniqueIdentifier;
            m_transData.PeriodEndDate = ((TimeEntry)timeEntry).PeriodEndDate;

            m_transData.CheckSequence = 1;
            m_transData.Job = formatSvc.UnformatText("JCM_MASTER_JOB", "JOB", ((TimeEntry)timeEntry).JobUniqueIdentifier);
            m_transData.Extra = formatSvc.UnformatText("JCM_MASTER_EXTRA", "EXTRA", ((TimeEntry)timeEntry).SubJobUniqueIdentifier);
            m_transData.CostCode = formatSvc.UnformatText("JCM_MASTER_COST_CODE", "PHASE", ((TimeEntry)timeEntry).CostCodeUniqueIdentifier);

            m_transData.Category = ((TimeEntry)timeEntry).CategoryUniqueIdentifier;
            if (((TimeEntry)timeEntry).WorkDate != DateTime.MinValue)
            {
                m_transData.Date = ((TimeEntry)timeEntry).WorkDate;
            }
            m_transData.PayID = ((TimeEntry)timeEntry).PayTypeUniqueIdentifier;
            m_transData.Units = timeEntry.GetHoursWorked();

            m_transData.Certified = ((TimeEntry)timeEntry).Certified;
            m_transData.CertifiedClass = ((TimeEntry)timeEntry).CertificationUniqueIdentifier;

            // The union ID, local and class are the fields this overload adds, copied as given.
            m_transData.UnionID = timeEntry.UnionUniqueIdentifier;
            m_transData.UnionLocal = timeEntry.UnionLocalUniqueIdentifier;
            m_transData.UnionClass = timeEntry.UnionClassUniqueIdentifier;

            if (((TimeEntry)timeEntry).UnitCost != null)
            {
                m_transData.Rate = (double)((TimeEntry)timeEntry).UnitCost;
            }
            if (((TimeEntry)timeEntry).Amount != null)
            {
                m_transData.Amount = (double)((TimeEntry)timeEntry).Amount;
            }
            m_transData.Notes = timeEntry.NotesString();

            bool completeTransaction = true;

            // Uses the same start, process, commit and rollback sequence as the TimeEntry
            // overload.
            StringCollection tslog = new StringCollectionClass();
            try
            {
                m_dfmControl.StartTransaction();
                m_transManager.ProcessTransaction(m_transData, out tslog);
                m_dfmControl.CommitTransaction();

                if (tslog != null && tslog.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("ProcessTransaction for TimeEntry {0}", timeEntry.ToUserFacingIdentifier()));
                    foreach (string str in tslog)
                    {
                        sb.AppendLine(string.Format("  {0}", str));
                    }
                    Traces.Add(sb.ToString());
                }
            }
            catch (Exception e)
            {
                m_dfmControl.RollbackTransaction();
                errorMsg = e.Message;
                completeTransaction = false;
            }
            return completeTransaction;
        }

        /// <summary>
        /// Reads the last stored batch id, adds one and saves the result before returning it. For
        /// example, a stored "41" gives "42", and an empty or non-numeric value parses as 0 and
        /// gives "1".
        /// </summary>
        private string GetNextBatchNumber()
        {
            string str = "";
            DataHelpers.GetLastPRBatchId(out str);
            int lastBatchNum = 0;
            int.TryParse(str, out lastBatchNum);
            lastBatchNum += 1;
            string nextBatchNum = lastBatchNum.ToString();
            DataHelpers.SetLastPRBatchId(nextBatchNum);
            return nextBatchNum;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Errors receives the context line, the message and any inner message, while Traces gets
        /// the same text plus a blank line and the stack trace. For example, context "beginning a
        /// batch" starts the text "An exception was encountered beginning a batch:". Only the outer
        /// exception's stack trace is added, labelled "Main Exception StackTrace:" when an inner
        /// exception exists.
        /// </summary>
        private void AddExceptionToErrorsAndTraces(string context, Exception ex)
        {
            StringBuilder errorMessage = new StringBuilder();
            errorMessage.Append("An exception was encountered ");
            errorMessage.Append(context);
            errorMessage.AppendLine(":");
            errorMessage.AppendLine(ex.Message);
            if (ex.InnerException != null)
            {
                errorMessage.AppendLine();
                errorMessage.AppendLine("Inner exception:");
                errorMessage.AppendLine(ex.InnerException.Message);
            }
            Errors.Add(new ErrorInformation(errorMessage.ToString()));
            errorMessage.AppendLine();
            if (ex.InnerException != null)
            {
                errorMessage.Append("Main Exception ");
            }
            errorMessage.AppendLine("StackTrace: ");
            errorMessage.AppendLine(ex.StackTrace);
            Traces.Add(errorMessage.ToString());
        }

        #endregion Private Methods

        #region IDispose
        /// <summary>
        /// Has no body; SendTransactionsToPayroll calls it after EndBatch.
        /// </summary>
        public void CleanUp()
        {
        }

        /// <summary>
        /// Releases each wrapper kept in a field only if it is set, then nulls it, so a second call
        /// finds nothing left to release. The order ends with the object factory and then the suite
        /// manager. The forced collections before and after let finalizers of other wrappers run.
        /// </summary>
        public void Dispose()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();

            if (m_dfmObjectInitializer != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfmObjectInitializer);
                m_dfmObjectInitializer = null;
            }

            if (m_dfrObjectInitializer != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfrObjectInitializer);
                m_dfrObjectInitializer = null;
            }

            if (m_dfmInitializer != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfmInitializer);
                m_dfmInitializer = null;

                // The data file manager's class reference is released in the same step as its
                // initializer.
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_objDataFileManager);
                m_objDataFileManager = null;
            }

            if (m_dfrInitializer != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfrInitializer);
                m_dfrInitializer = null;
            }

            if (m_dfResolver != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfResolver);
                m_dfResolver = null;
            }

            if (m_requireResolver != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_requireResolver);
                m_requireResolver = null;
            }

            if (m_dfmControl != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfmControl);
                m_dfmControl = null;
            }

            if (m_dfmResources != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfmResources);
                m_dfmResources = null;
            }

            if (m_dfManager != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_dfManager);
                m_dfManager = null;
            }

            if (m_factoryManager != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_factoryManager);
                m_factoryManager = null;
            }

            if (m_transData != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_transData);
                m_transData = null;
            }

            if (m_objFactory != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_objFactory);
                m_objFactory = null;
            }

            if (m_suiteManager != null)
            {
                System.Runtime.InteropServices.Marshal.FinalReleaseComObject(m_suiteManager);
                m_suiteManager = null;
            }

            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #endregion IDispose
    }

    /// <summary>
    /// Helpers over TimeEntry used for mapping and logging; they also apply to TimeEntryV2 entries.
    /// </summary>
    public static class TimeEntryExtensionMethods
    {
        /// <summary>
        /// Builds "employee &lt;id&gt; for work date &lt;date&gt;" for trace headers, with the date
        /// in the current culture's short date format.
        /// </summary>
        public static string ToUserFacingIdentifier(this TimeEntry time)
        {
            var sb = new StringBuilder();

            sb.Append("employee ").Append(time.EmployeeUniqueIdentifier);
            sb.Append(" for work date ").Append(time.WorkDate.ToShortDateString());

            return sb.ToString();
        }

        /// <summary>
        /// Works out the number of hours worked in a time entry, preferring a Hours value to a WorkEnd - WorkStart calculation
        /// with a fallback to the Units value, using default values of 0 where applicable.
        /// </summary>
        /// <param name="timeEntry">the time entry already hydrated via DataContract deserialization.</param>
        /// <returns>the number of hours worked</returns>
        internal static double GetHoursWorked(this TimeEntry timeEntry)
        {
            // For example, with Hours null, WorkStart 08:00 and WorkEnd 16:30 the result is 8.5
            // and Units is ignored. Hours of 0 counts as missing, and when all three are missing
            // the result is 0.
            double tot = 0.0;
            if (timeEntry.Hours != null && timeEntry.Hours != 0.0m)
            {
                tot = (double)timeEntry.Hours;
            }
            if (tot == 0.0)
            {
                if (timeEntry.WorkStart != null)
                {
                    if (timeEntry.WorkEnd != null)
                    {
                        TimeSpan? span = timeEntry.WorkEnd - timeEntry.WorkStart;
                        if (span != null)
                        {
                            tot = ((TimeSpan)span).TotalHours;
                        }
                    }
                }
            }
            if (tot == 0.0)
            {
                if (timeEntry.Units != null)
                {
                    tot = (double)timeEntry.Units;
                }
            }
            return tot;
        }

        /// <summary>
        /// Creates a serialized list of reference values from the given time entry instance.
        /// </summary>
        /// <param name="timeEntry">a time entry instance that already has its reference list established (if any)</param>
        /// <returns>the serialized string of notes</returns>
        public static string NotesString(this TimeEntry timeEntry)
        {
            // Each note is copied with its NoteDate passed through ToLocalTime, which treats an
            // Unspecified-kind date as UTC and leaves a Local one unchanged, before
            // Notes.ToStringForSaving serializes the list. A null Notes collection makes the
            // foreach throw.
            var referenceNotes = new List<Note>();
            foreach (Note r in timeEntry.Notes)
            {
                var timeZoneReferenceNote = new Note(r.UniqueIdentifier, r.ReferenceUniqueIdentifier, r.User, r.Content, r.NoteDate.ToLocalTime());
                referenceNotes.Add(timeZoneReferenceNote);
            }
            return Notes.ToStringForSaving(referenceNotes);
        }
    }
}
