using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.JobCost;
using VelreLor.AccountingCore.Constants;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingServiceConfiguration;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AccountingServices.Services.JC;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.AcctgInfrastructure.Transactions;
using VelreLor.API_Entitlement;
using VelreLor.DatabaseConnection.Pervasive;
using Sage.MINOVIO.ApplicationAccessor;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Security;
using Sage.Data.ELNETIA.Marshal;
using Microsoft.Practices.Unity;
using Sage.Data.ELNETIA.Transactional;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;
using JCAccounting = VelreLor.Accounting;
using MINOVIOAccountingRepoProvider = Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider;
using Sage.Activation;
using Sage.Configuration;
using VelreLor.AccountingCore.Interfaces.ServiceInterfaces;
using VelreLor.AccountingCore.Enums;
#region ReadOnlyProxies
namespace VelreLor.ChgMgmtActivity_API
{
    /// <summary>
    /// Change Management API informational message entity which contains details of each informational message.
    /// </summary>
    public class InformationalMessage
    {
        /// <summary>
        /// Line numbers are 1-based activity positions. A value of 0 marks a message about the
        /// document as a whole, such as a created JCT file.
        /// </summary>
        public int LineNumber { get; set; }
        public string MessageText { get; set; }
    }
    #region ChangeManagement
    /// <summary>
    /// Change Management API entity which contains details of the Change Management document to be processed in ELNETIA300.
    /// </summary>
    public class ChangeManagement
    {
        /// <summary>
        /// Return User Friendly information message about the Change Management document processed.
        /// </summary>
        List<InformationalMessage> m_InformationalMessages;
        public List<InformationalMessage> InformationalMessages
        {
            get { return m_InformationalMessages; }
            internal set { m_InformationalMessages = value; }
        }

        /// <summary>
        /// Change Management URL of the document which is being sent to be processed in ELNETIA300.
        /// </summary>
        public string ChangeMgmtURL { get; set; }

        /// <summary>
        /// Change Management Reference 1 number of the document  which is being sent to be processed in ELNETIA300.
        /// </summary>
        public string ChangeMgmtRef1 { get; set; }

        /// <summary>
        /// Change Management Reference 2 number of the  document which is being sent to be processed in ELNETIA300.
        /// </summary>
        public string ChangeMgmtRef2 { get; set; }

        /// <summary>
        /// Change Management API entity which contains details of newly JCT file name (if file name is given).
        /// </summary>
        public string NewJCTNameIfNamed { get; set; }

        /// <summary>
        /// Change Management API entity which contains details of current JCT file name (if file name is given).
        /// </summary>
        public string CurrentJCTNameIfNamed { get; set; }
        /// <summary>
        /// When true, the current JCT is opened and posting is attempted. When false, any current
        /// JCT name sent is discarded.
        /// </summary>
        public bool PostActivity { get; set; }

        /// <summary>
        /// Change Management API entity which contains details of individual activity records from all the lines in the document.
        /// </summary>
        public IList<ChgMgmtActivity> ChgMgmtActivities { get; set; }
    }


    /// <summary>
    /// ChgMgmtActivity entity which contains details of individual activity record in the document being sent for processing.
    /// </summary>
    public class ChgMgmtActivity
    {
        public string Job { get; set; }
        public string Extra { get; set; }
        public string CostCode { get; set; }
        public string Category { get; set; }
        public ActivityTypeEnum ActivityType { get; set; }
        public DateTime? TransactionDate { get; set; }
        public string Description { get; set; }
        public string Contract { get; set; }
        public string ContractItem { get; set; }
        public ContractPriceTypeEnum ContractPriceType { get; set; }
        public double Units { get; set; }
        public double UnitCost { get; set; }
        public double Amount { get; set; }

        /// <summary>
        /// Values are cast directly to the core activity-type enum, so each number must keep
        /// matching its core counterpart.
        /// </summary>
        public enum ActivityTypeEnum
        {
            /// <summary>
            /// Estimate Change Activity (pending or approved based on activity rcd)
            /// </summary>
            PendingEstimateChange = 2,
            ApprovedEstimateChange = 3,

            /// <summary>
            /// ScheduleValue Change Activity (pending or approved based on activity rcd)
            /// </summary>
            PendingScheduleValueChange = 25,
            ApprovedScheduleValueChange = 26,
            PendingScheduleValueChange2 = 33,
            PendingScheduleValueChange3 = 34,
        }

        /// <summary>
        /// Values are cast directly to the core contract price type, so the numbers must stay
        /// aligned with it.
        /// </summary>
        public enum ContractPriceTypeEnum
        {
            /// <summary>
            /// Total
            /// </summary>
            Total = 1,
            /// <summary>
            /// SeparateLabor
            /// </summary>
            Labor = 2,
            /// <summary>
            /// SeparateMaterial
            /// </summary>
            Material = 3,
            /// <summary>
            /// SeparateSubcontract
            /// </summary>
            Subcontract = 4,
            /// <summary>
            /// SeparateEquipment
            /// </summary>
            Equipment = 5,
            /// <summary>
            /// SeparateOverhead
            /// </summary>
            Overhead = 6,
            /// <summary>
            /// SeparateOther
            /// </summary>
            Other = 7
        }
    }
    #endregion ChangeManagement
    #region ChangeManagementException
    /// <summary>
    /// Change Management API exception.
    /// </summary>
    public class ChgMgmtException : Exception
    {
        /// <summary>
        /// The position of the failing activity, taken from the job-cost transaction exception.
        /// </summary>
        public readonly int LineNumber;
        public ChgMgmtException(int lineNo, string strErrorMessage)
            : base(strErrorMessage)
        {
            LineNumber = lineNo;
        }
    }
    #endregion
}
#endregion ReadOnlyProxies

namespace VelreLor.ChgMgmtActivity_API
{
    #region ChangeManagementResponse
    /// <summary>
    /// Change Management API entity which contains details about response to the Change Management process action. 
    /// </summary>
    public class ChangeManagementResponse
    {
        /// <summary>
        /// Returns application level warning messages which are of type cannot continue.
        /// </summary>
        List<string> m_Warnings;
        public List<string> Warnings
        {
            get { return m_Warnings; }
            internal set { m_Warnings = value; }
        }

        /// <summary>
        /// Returns user friendly information message about the Change Management document processed.
        /// </summary>
        ChangeManagement m_AdjustedChgMgmtEntity;
        public ChangeManagement AdjustedChgMgmtEntity
        {
            get { return m_AdjustedChgMgmtEntity; }
            internal set { m_AdjustedChgMgmtEntity = value; }
        }

        /// <summary>
        /// Contains last batch successfully created during change management processing.
        /// </summary>
        string m_lastBatch;
        public string LastSuccessfulBatch
        {
            get { return m_lastBatch; }
            internal set { m_lastBatch = value; }
        }

        /// <summary>
        /// Contains status on whether JC Posting is attempted and successful or not.
        /// </summary>
        ChgMgmtPostStatus m_PostStatus;
        public ChgMgmtPostStatus StatusOfPosting
        {
            get { return m_PostStatus; }
            internal set { m_PostStatus = value; }
        }

        /// <summary>
        /// Contains last JobCost Post journal path in case of successful posting.
        /// </summary>
        string m_jcPostJrnlPath;
        public string LastJCPostJournalPath
        {
            get { return m_jcPostJrnlPath; }
            internal set { m_jcPostJrnlPath = value; }
        }

        /// <summary>
        /// Contains whether JC CostCode or Category was added or not in this change management processing.
        /// </summary>
        bool m_bJobCCorCatAdded;
        public bool JCCostCodeOrCategoryAdded
        {
            get { return m_bJobCCorCatAdded; }
            internal set { m_bJobCCorCatAdded = value; }
        }
    }
    #endregion ChangeManagementResponse
}

namespace VelreLor.ChgMgmtActivity_API
{
    #region ChangeManagementActivityProcessor
    /// <summary>
    /// Change Management API allows process-action of Change Management data including posting the activity to JC Transaction file.
    /// </summary>
    public sealed class ChgMgmtActivityProcessor : IDisposable
    {
        private PervasiveFileOpener m_FileOpener;
        private Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider m_DataConnection;
        private readonly string m_DataFolder;
        private readonly string m_UserName;
        private readonly SecureString m_Password;
        private IPervasiveConnect pervasiveConnect;

        private short m_newJCTFileNum = 0;
        private short m_jcmFileNum = 0;
        private const int JCTNewFileCode = 1;
        private const int JCTCurrentFileCode = 2;
        private const string JCMFileName = "master.JCM";

        /// <summary>
        /// Initialize all the required data connection and filehandles on creation of this object.
        /// Call ProcessChangeManagementActivity() to process change management transactions.
        /// Call Dispose() to free data connection and other resources when done.
        /// </summary>
        /// <param name="datafolder">
        /// Mandatory. A valid ELNETIA300 company datafolder path.
        /// </param>
        /// <param name="username">
        /// Mandatory. ELNETIA300 valid user.
        /// </param>
        /// <param name="password">
        /// Mandatory. ELNETIA300 User's password.
        /// </param>
        /// <param name="apiLicense">
        /// Mandatory. ChgMgmtActivity API LicenseString
        /// </param>
        public ChgMgmtActivityProcessor(string datafolder, string username, SecureString password, string apiLicense)
        {
            // Null checks
            if (string.IsNullOrEmpty(datafolder))
                throw new ArgumentException("datafolder can not be empty");
            // A missing user name or password is replaced with empty values rather than rejected.
            // The data connection then decides whether those credentials are accepted.
            if (username == null)
                username = "";
            if (password == null)
                password = new SecureString();

            m_DataFolder = datafolder;
            m_UserName = username;
            m_Password = password;

            try
            {
                // The licence is checked once, at construction. A processor that was created
                // successfully is not re-checked for each document.
                if (LicenseValidator.Validate("Change Management Activity", apiLicense) == false)
                {
                    throw new ArgumentException("License is not valid.");
                }
            }
            catch (Exception)
            {
                // When validation fails or throws, the in-use flag is cleared before the exception
                // is rethrown, because a failed constructor gives the caller no object to Dispose.
                LicenseValidator.ClearAPIObjectInUse();
                throw;
            }
        }

        /// <summary>
        /// Processes one change-management document. Every call opens its own connection and files
        /// and closes them in the finally block, so the processor can be called again for another
        /// document before Dispose.
        /// </summary>
        public ChangeManagementResponse ProcessChangeManagementActivity(ChangeManagement chgMgmtEntity)
        {
            // A null document is rejected before anything is opened. A null ChgMgmtActivities
            // list, ChangeMgmtRef1 or ChangeMgmtURL fails later, during conversion, and reaches
            // the caller as a ConstraintException.
            if (chgMgmtEntity == null)
                throw new ArgumentException("ChangeManagement should not be null.");

            try
            {
                // Initialize releases whatever an earlier call left open before it connects again.
                // It also throws when Job Cost is not installed, and the finally block then cleans
                // up.
                Initialize();
                List<InformationalMessage> fileCreatedInfoMessages = new List<InformationalMessage>();

                // This connection is stored in a field rather than a local because OpenJCT and the
                // Lazy in GetJCTranService both read the field. It must be set before either of
                // them runs.
                pervasiveConnect = new PervasiveConnect(m_UserName, m_Password, m_DataFolder);

                // for the datafolder based calls, can't reuse global container here;
                // but can still use containerx for Unity
                var containerx = new UnityContainer();
                // This container is built fresh for each call, so its registrations point at this
                // call's data folder, connection and file numbers.
                containerx.RegisterInstance(pervasiveConnect);
                containerx.RegisterInstance<IVirtualDataFolder>(new DataFolder(m_DataFolder, default(CursorMode), "", ""));
                containerx.RegisterInstance<ICurrentUserProvider>(new CurrentUserProvider()
                {
                    CurrentUser = this.m_UserName
                });


                ServiceConfiguration.CustomDescriptionService(containerx);
                ServiceConfiguration.ChgMgmtService(containerx);
                ServiceConfiguration.JCTransactionService(containerx);

                // Open Current JCT file, if it is named
                if (chgMgmtEntity.PostActivity)
                {
                    short currentJCT_file_num = 0;
                    // The current JCT is opened only when posting. Otherwise the name is blanked,
                    // so the core entity receives "" rather than whatever the client sent.
                    chgMgmtEntity.CurrentJCTNameIfNamed = OpenJCT((chgMgmtEntity.CurrentJCTNameIfNamed ?? "").Trim(), ref currentJCT_file_num, JCTCurrentFileCode, fileCreatedInfoMessages);
                }
                else
                    chgMgmtEntity.CurrentJCTNameIfNamed = "";


                // Open new JCT file
                chgMgmtEntity.NewJCTNameIfNamed = OpenJCT((chgMgmtEntity.NewJCTNameIfNamed ?? "").Trim(), ref m_newJCTFileNum, JCTNewFileCode, fileCreatedInfoMessages);

                JCTGeneralSettingsRepository jctgRepository =
                        new JCTGeneralSettingsRepository();
                jctgRepository.OpenSession(m_DataFolder, m_newJCTFileNum);

                JCTransactionRepository jctRepository = new JCTransactionRepository();
                jctRepository.OpenSession(m_DataFolder, m_newJCTFileNum);

                IPervasiveTransactionFactory pervasivePollingFactory = new PervasiveTransactionFactory();

                JCBatchRepository jcbRepository = new JCBatchRepository();
                jcbRepository.OpenSession(m_DataFolder, m_newJCTFileNum);

                JCAccounting.JCMasterRepository jcmRepository = new JCAccounting.JCMasterRepository();
                // The master file number is opened on first use and then cached until
                // CloseDataConnectionAndFiles resets it to 0.
                jcmRepository.OpenSession(m_DataFolder, GetJCMFileNum());

                // Register all required service for upcoming resolve.
                // Keep this code prior to any service resolve (Before serviceconfiguration/new/resolve).
                containerx.RegisterInstance<IJCTGeneralSettingsRepository>(jctgRepository);
                containerx.RegisterInstance<IJCTransactionRepository>(jctRepository);
                containerx.RegisterInstance<IPervasiveTransactionFactory>(pervasivePollingFactory);
                containerx.RegisterInstance<IJCBatchRepository>(jcbRepository);
                containerx.RegisterInstance<JCAccounting.IJCMasterRepository>(jcmRepository);

                // This registers the current-user provider a second time. With Unity, the later
                // RegisterInstance replaces the earlier registration for the same type.
                containerx.RegisterInstance<ICurrentUserProvider>(new CurrentUserProvider()
                {
                    CurrentUser = this.m_UserName
                });

                // Register Role provider service required to resolve IJCTBatchService.
                ServiceConfiguration.RolesProviderService(containerx);

                // NOte: Service created after registering instance of its dependent objects.
                var batchService = new JCTBatchService(
                    jcbRepository,
                    containerx.Resolve<IJCTransactionRepository>(),
                    jcmRepository,
                    containerx.Resolve<Lazy<IPJMProcessingControlsRepository>>(),
                    containerx.Resolve<Lazy<ICustomDescriptionService>>(),
                    containerx.Resolve<Mobile.RolesProviderService.IRolesProviderService>());

                // The batch service is registered only after it is constructed, because its own
                // dependencies had to be resolvable first.
                containerx.RegisterInstance<IJCTBatchService>(batchService);

                var jcTransactionService = GetJCTranService(jctRepository,
                                                                containerx.Resolve<JCAccounting.IJCMasterRepository>(),
                                                                containerx.Resolve<IJCJobExtraRepository>(),
                                                                containerx.Resolve<IJCJobCostCodeRepository>(),
                                                                containerx.Resolve<IJCJobCategoryRepository>(),
                                                                containerx.Resolve<IJCCostCodeService>(),
                                                                containerx.Resolve<JCAccounting.ICustomDescriptionsRepository>(),
                                                                batchService);

                // Create all the necessary services here for transaction service.
                var chgMgmtSrv = new ChgMgmtService(
                                        batchService,
                                        jcTransactionService,
                                        jctgRepository,
                                        pervasivePollingFactory
                                        );

                // Conversion happens after the JCT files are opened, so the core entity carries
                // the adjusted file names rather than the raw client input.
                AccountingCore.Models.ChangeManagement coreChgMgmtEntity = Converters.ConvertToCore_ChgMgmt(chgMgmtEntity);

                var jcPostStatus =
                    chgMgmtSrv.ProcessChangeManagement(coreChgMgmtEntity, JCPostingServiceFactory.Instance);

                // This text is built before ConvertToAPI_ChgMgmt runs, because the converter
                // appends per-line messages into this same list. The log line therefore lists only
                // the file-created messages.
                string strInformationalMessagesForAPI = "";
                foreach (InformationalMessage im in fileCreatedInfoMessages)
                    strInformationalMessagesForAPI += Environment.NewLine + "  " + im.MessageText;

                ChangeManagementResponse response =
                    Converters.ConvertToAPI_ChgMgmt(coreChgMgmtEntity, jcPostStatus, fileCreatedInfoMessages);
                // LastBatch is read after processing, so it reflects the batch the service
                // actually created in this call.
                response.LastSuccessfulBatch = batchService.LastBatch;


                string changeMgmtHistoryMsg = "Created Change Management Activity: Batch "
                                                            + response.LastSuccessfulBatch + ".";
                string changeMgmtActivityLoggerMsg = changeMgmtHistoryMsg;

                changeMgmtActivityLoggerMsg += strInformationalMessagesForAPI;
                changeMgmtActivityLoggerMsg += Environment.NewLine
                                            + response.AdjustedChgMgmtEntity.ChgMgmtActivities.Count.ToString() + " JC Transaction(s) created.";

                if (response.JCCostCodeOrCategoryAdded)
                {
                    changeMgmtActivityLoggerMsg += Environment.NewLine + "  " + "Job cost codes and/or categories have been added.";
                }

                // The switch has no default branch. Any other status value leaves "Post Status: "
                // with no text after it.
                if (response.StatusOfPosting != ChgMgmtPostStatus.NotPosting)
                {

                    string strPostMsg = Environment.NewLine + "  Post Status: ";
                    switch (response.StatusOfPosting)
                    {
                        case ChgMgmtPostStatus.NoSecurityAccessToPost:
                            strPostMsg += "JC Post access denied.";
                            break;
                        case ChgMgmtPostStatus.PostIncomplete:
                            strPostMsg += "JC Post incomplete.";
                            break;
                        case ChgMgmtPostStatus.PostSuccussful:
                            strPostMsg += "JC Post successful.";
                            break;
                    }
                    // The post status goes into both the short history message and the detailed
                    // log text. The journal path below goes only into the detailed text.
                    changeMgmtHistoryMsg += strPostMsg;
                    changeMgmtActivityLoggerMsg += strPostMsg;
                }

                if (!string.IsNullOrEmpty(response.LastJCPostJournalPath))
                    changeMgmtActivityLoggerMsg += Environment.NewLine + "  JC Post journal location: " + response.LastJCPostJournalPath + ".";

                // A single info entry is written per successful call. Failures are logged
                // separately in the general catch block.
                LogMessage(Sage.Logging.LogSeverity.info, changeMgmtHistoryMsg, changeMgmtActivityLoggerMsg);

                return response;
            }
            // Keep Jct exception first.
            catch (JCTranException jcTrEx)
            {
                // This catch must stay ahead of the general Exception catch, or that block would
                // take JCTranException and its line number would be lost. The line number lets the
                // caller point at the offending activity.
                throw new ChgMgmtException(jcTrEx.LineNumber, jcTrEx.Message);
            }
            catch (Exception ex)
            {
                string strMsg =
                    "ProcessChangeManagementActivity failed";
                LogMessage(Sage.Logging.LogSeverity.error, strMsg, strMsg + ": " + ex.Message);
                // Every other failure is logged and rethrown as a ConstraintException that carries
                // only the message. The original exception type and stack do not reach the caller.
                throw new ConstraintException(ex.Message);
            }
            finally
            {
                // This runs on success and on failure, so file handles and connections never
                // outlive a single call. The licence-in-use flag is left for Dispose.
                CloseDataConnectionAndFiles();
            }
        }

        #region Private Methods
        void Initialize()
        {
            // Releasing first means a repeated call, or one after a failure, never leaks the
            // previous handles or connection.
            CloseDataConnectionAndFiles();
            m_DataConnection = new Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider(m_UserName, m_Password, m_DataFolder); ;
            m_DataConnection.EstablishConnection();
            if (ApplicationAccessor.IsApplicationInstalled("JC"))
            {
                // Validate user has access to security files.
                m_FileOpener = new PervasiveFileOpener(true);
            }
            else
                throw new Exception("Change Management cannot be processed.  Job Cost is not installed.");
        }

        IJCTransactionService GetJCTranService(IJCTransactionRepository jcTransactionRepository, JCAccounting.IJCMasterRepository jcMasterRepository,
                                                    IJCJobExtraRepository jobExtraRepository, IJCJobCostCodeRepository jobCostCodeRepository,
                                                    IJCJobCategoryRepository jobCategoryRepository, IJCCostCodeService costCodeService,
                                                    JCAccounting.ICustomDescriptionsRepository customDescriptions, IJCTBatchService batchService)
        {
            // The Lazy captures the field, not its current value, so it sees whatever
            // pervasiveConnect holds when it is evaluated. Line 537 evaluates it immediately.
            var pervasiveConnnection = new Lazy<IPervasiveConnect>(() => pervasiveConnect);

            // if CN is installed
            short active_cnc_fileNum = 0;
            if (ApplicationAccessor.IsApplicationInstalled("CN"))
            {
                m_FileOpener.OpenDataFile("ACTIVE.CNC", true);

                // A missing ACTIVE.CNC is accepted, just like a successful open. Only other
                // failures stop processing.
                if (m_FileOpener.GetStatus != Sage.Business.ELNETIA.PervasiveFileOpenerStatus.OpenFileSuccess && m_FileOpener.GetStatus != Sage.Business.ELNETIA.PervasiveFileOpenerStatus.FileNotFound)
                {
                    throw new DataException(m_FileOpener.GetError);
                }
                else
                {
                    active_cnc_fileNum = m_FileOpener.GetFileNumber;
                }
            }
            CNContractItemRepository contractItemRepository = null;
            // A file number of 0 means Contract is not installed and no contract item repository
            // is created. The Lazy passed to JCTransactionService then yields null.
            if (active_cnc_fileNum != 0)
            {
                contractItemRepository =
                    new CNContractItemRepository();
                contractItemRepository.OpenSession(m_DataFolder, active_cnc_fileNum);
            }

            // ACTIVE.CNC is registered on the connection even when its file number is 0.
            pervasiveConnnection.Value.SetFileNum("ACTIVE.CNC",
                                                         active_cnc_fileNum,
                                                         0);

            var taskSecurityService = new TaskSecurityService();

            return new JCTransactionService(
                                        pervasiveConnnection,
                                        jcTransactionRepository,
                                        jcMasterRepository,
                                        jobExtraRepository,
                                        jobCostCodeRepository,
                                        jobCategoryRepository,
                                        new Lazy<ICNContractItemRepository>(() => contractItemRepository),
                                        costCodeService,
                                        batchService,                                        
                                        customDescriptions);
        }

        /// <summary>
        /// Opens or creates the new or current JCT and returns its name without extension.
        /// file_code decides both the default name and the file-type check.
        /// </summary>
        private string OpenJCT(string jctFileNameFromClient, ref short jct_file_num, short file_code, List<InformationalMessage> fileCreatedInfoMessages)
        {
            // The defaults "new" and "current" are used when JCT files are not named in this data
            // folder or when the client supplied no name.
            string jctFileName = file_code == JCTNewFileCode ? "new" : "current";

            if (m_FileOpener.IsNamedDataFile("JCT") && jctFileNameFromClient.Length != 0)
            {
                // Any directory or extension from the client is dropped. For example, "Batch7.txt"
                // becomes "Batch7", which is then opened as "Batch7.JCT".
                jctFileName = Path.GetFileNameWithoutExtension(jctFileNameFromClient);
                // The limit of 50 characters applies to the base name, before ".JCT" is added.
                if (jctFileName.Length > 50)
                    throw new DataException("Job Cost Transaction file name cannot be longer than 50 characters.");
            }

            jctFileName = jctFileName + ".JCT";
            // The file is created if it does not exist. GetFileCreated below reports whether that
            // happened.
            m_FileOpener.OpenOrCreateDataFile(jctFileName, false, file_code);
            if (m_FileOpener.GetStatus != Sage.Business.ELNETIA.PervasiveFileOpenerStatus.OpenFileSuccess)
            {
                throw new DataException(m_FileOpener.GetError);
            }
            else if (m_FileOpener.GetStatus == Sage.Business.ELNETIA.PervasiveFileOpenerStatus.OpenFileSuccess)
                m_FileOpener.ValidateFileType(jctFileName, file_code);

            // File-created messages use line number 0 so they are not tied to any activity line,
            // which starts at 1.
            if (m_FileOpener.GetFileCreated)
            {
                InformationalMessage im = new InformationalMessage();
                im.LineNumber = 0;
                im.MessageText = jctFileName + " was created successfully.";
                fileCreatedInfoMessages.Add(im);
            }
            jct_file_num = m_FileOpener.GetFileNumber;
            // The file name is upper-cased when registered on the connection, so lookups there are
            // by upper-case name.
            pervasiveConnect.SetFileNum(jctFileName.ToUpper(), jct_file_num, 0);

            // The name returned here overwrites the entity's JCT name, so the response and the
            // core entity see the name actually used.
            return Path.GetFileNameWithoutExtension(jctFileName);
        }

        private short GetJCMFileNum()
        {
            // A value of 0 means the file has not been opened yet in this call.
            if (m_jcmFileNum == 0)
            {
                m_FileOpener.OpenDataFile(JCMFileName, false);
                if (m_FileOpener.GetStatus != Sage.Business.ELNETIA.PervasiveFileOpenerStatus.OpenFileSuccess)
                {
                    throw new DataException(m_FileOpener.GetError);
                }
                else
                {
                    m_jcmFileNum = m_FileOpener.GetFileNumber;
                }
            }

            return m_jcmFileNum;
        }

        /// <summary>
        /// Logging failures are swallowed so that a logging problem never fails processing or hides
        /// the real exception. A null log entry simply skips logging.
        /// </summary>
        static void LogMessage(Sage.Logging.LogSeverity ls, string sMessage, string sDetails)
        {
            try
            {
                var loc = Sage.Activation.ComponentFactory.CreateComponent<Sage.Logging.ILogEntry>(new ComponentActivationInfo("JallaNor.Logging.dll", "Sage.Logging.LogEntry", PathRegistrar.ResolveUrl("tspath://shared")));
                if (loc != null)
                {
                    loc.LogType = Sage.Logging.LogType.Transaction;
                    loc.Severity = ls;
                    loc.Message = sMessage;
                    loc.Details = sDetails;
                    loc.Task = "VelreLor.ChgMgmtActivity_API" + @" : " + "Change Management Activity";
                    loc.Create();
                }
            }
            catch
            {
            }
        }
        #endregion Private Methods

        #region #Cleanup & Dispose
        /// <summary>
        /// Frees data connection, connection to Pervasive Datafolder and releases file handles.
        /// </summary>
        void CloseDataConnectionAndFiles()
        {
            // The opener is released and nulled so that a second cleanup, from Dispose after the
            // finally block, does nothing.
            if (m_FileOpener != null)
                m_FileOpener.ReleaseFiles();

            m_FileOpener = null;
            if (m_DataConnection != null)
                m_DataConnection.Dispose();

            m_DataConnection = null;
            if (pervasiveConnect != null)
            {
                ((IDisposable)pervasiveConnect).Dispose();
                pervasiveConnect = null;
            }

            // File numbers are reset so the next call does not reuse handles from a closed
            // session.
            m_newJCTFileNum = 0;
            m_jcmFileNum = 0;
        }

        /// <summary>
        /// Frees data connection, connection to Pervasive Datafolder and releases file handles.
        /// Clear Ticket used to launch the API task
        /// </summary>
        public void Dispose()
        {
            // Dispose additionally clears the licence in-use flag, which per-call cleanup leaves
            // set.
            CloseDataConnectionAndFiles();
            LicenseValidator.ClearAPIObjectInUse();
        }

        #endregion
    }
    #endregion ChangeManagementActivityProcessor
}
namespace VelreLor.ChgMgmtActivity_API
{
    #region API/Service Converters

    /// <summary>
    /// Converts ChgMgmt entities from and to API entities to Service(ELNETIA) entities.
    /// </summary>
    internal class Converters
    {
        /// <summary>
        /// Converts API ChgMgmt entity to Service(ELNETIA) ChgMgmt entity, so that it can be used to process in ELNETIA300.
        /// </summary>
        /// <param name="apiChgMgmt"> API ChgMgmt entity </param>
        /// <returns> Service(ELNETIA) ChgMgmt Entity which can be used for processing </returns>
        internal static AccountingCore.Models.ChangeManagement ConvertToCore_ChgMgmt(ChangeManagement apiChgMgmt)
        {
            var coreChgMgmtEntity = new AccountingCore.Models.ChangeManagement();
            coreChgMgmtEntity.PostActivity = apiChgMgmt.PostActivity;
            coreChgMgmtEntity.NewJCTRawName = apiChgMgmt.NewJCTNameIfNamed;
            coreChgMgmtEntity.CurrentJCTRawName = apiChgMgmt.CurrentJCTNameIfNamed;
            coreChgMgmtEntity.ChgMgmtActivities = new List<AccountingCore.Models.ChgMgmtActivity>();
            foreach (ChgMgmtActivity apiChgMgmtAct in apiChgMgmt.ChgMgmtActivities)
            {
                var coreChgMgmtAct = new AccountingCore.Models.ChgMgmtActivity();
                // The header references are copied onto every core activity. Ref1 and the URL are
                // trimmed without a null check, while Ref2 may be null.
                coreChgMgmtAct.ChangeMgmtRef1 = apiChgMgmt.ChangeMgmtRef1.Trim();
                coreChgMgmtAct.ChangeMgmtRef2 = apiChgMgmt.ChangeMgmtRef2?.Trim();
                coreChgMgmtAct.ChangeMgmtURL = apiChgMgmt.ChangeMgmtURL.Trim();
                coreChgMgmtAct.Job = apiChgMgmtAct.Job;
                coreChgMgmtAct.Extra = apiChgMgmtAct.Extra;
                coreChgMgmtAct.CostCode = apiChgMgmtAct.CostCode;
                coreChgMgmtAct.Category = apiChgMgmtAct.Category;
                coreChgMgmtAct.Description = apiChgMgmtAct.Description;
                coreChgMgmtAct.TransactionDate = apiChgMgmtAct.TransactionDate;
                coreChgMgmtAct.Units = apiChgMgmtAct.Units;
                coreChgMgmtAct.UnitCost = apiChgMgmtAct.UnitCost;
                coreChgMgmtAct.Amount = apiChgMgmtAct.Amount;
                // This is a numeric cast: a value with no matching core member passes through
                // unchanged rather than failing.
                coreChgMgmtAct.ActivityType = (AccountingCore.Enums.ChangeMgmtActType)apiChgMgmtAct.ActivityType;
                coreChgMgmtAct.Contract = apiChgMgmtAct.Contract;
                coreChgMgmtAct.ContractItem = apiChgMgmtAct.ContractItem;
                coreChgMgmtAct.ContractPriceType = (AccountingCore.Entities.ContractLine.CNPriceType)apiChgMgmtAct.ContractPriceType;

                coreChgMgmtEntity.ChgMgmtActivities.Add(coreChgMgmtAct);
            }

            return coreChgMgmtEntity;
        }

        /// <summary>
        /// Converts ELNETIA service ChgMgmt entity to API ChgMgmt entity, so that it can be returned to client application.
        /// </summary>
        /// <param name="coreChgMgmt"> Service(ELNETIA) ChgMgmt entity </param>
        /// <returns> API ChgMgmt Entity which can be returned </returns>
        internal static ChangeManagementResponse ConvertToAPI_ChgMgmt(VelreLor.AccountingCore.Models.ChangeManagement coreChgMgmt,
                                                                JCPostStatus jcPostStatus,
                                                                List<InformationalMessage> fileCreatedInfoMessages)
        {
            var chgMgmtResponse = new ChangeManagementResponse();

            chgMgmtResponse.Warnings = new List<string>();

            // Populate AdjustedEntity.
            chgMgmtResponse.AdjustedChgMgmtEntity = new ChangeManagement();
            chgMgmtResponse.AdjustedChgMgmtEntity.ChgMgmtActivities = new List<ChgMgmtActivity>();
            chgMgmtResponse.AdjustedChgMgmtEntity.InformationalMessages = fileCreatedInfoMessages;

            // This is a numeric cast, so JCPostStatus and ChgMgmtPostStatus must keep the same
            // underlying values.
            chgMgmtResponse.StatusOfPosting = (ChgMgmtPostStatus)jcPostStatus;

            // Convert and populate All informational messages and warning-rows.
            int line = 1; // first line;
            foreach (VelreLor.AccountingCore.Models.ChgMgmtActivity coreChgMgmtActivity in coreChgMgmt.ChgMgmtActivities)
            {
                // The header references are taken from the first activity only. With no activities
                // they stay null in the response.
                if (line == 1)
                {
                    chgMgmtResponse.AdjustedChgMgmtEntity.ChangeMgmtRef1 = coreChgMgmtActivity.ChangeMgmtRef1;
                    chgMgmtResponse.AdjustedChgMgmtEntity.ChangeMgmtRef2 = coreChgMgmtActivity.ChangeMgmtRef2;
                    chgMgmtResponse.AdjustedChgMgmtEntity.ChangeMgmtURL = coreChgMgmtActivity.ChangeMgmtURL;
                }
                ChgMgmtActivity apiChgMgmtActivity = new ChgMgmtActivity();

                apiChgMgmtActivity.Job = coreChgMgmtActivity.Job;
                apiChgMgmtActivity.Extra = coreChgMgmtActivity.Extra;
                apiChgMgmtActivity.CostCode = coreChgMgmtActivity.CostCode;
                apiChgMgmtActivity.Category = coreChgMgmtActivity.Category;
                apiChgMgmtActivity.Description = coreChgMgmtActivity.Description;
                apiChgMgmtActivity.TransactionDate = coreChgMgmtActivity.TransactionDate;
                apiChgMgmtActivity.Units = coreChgMgmtActivity.Units;
                apiChgMgmtActivity.UnitCost = coreChgMgmtActivity.UnitCost;
                apiChgMgmtActivity.Amount = coreChgMgmtActivity.Amount;
                apiChgMgmtActivity.ActivityType = (ChgMgmtActivity.ActivityTypeEnum)coreChgMgmtActivity.ActivityType;
                apiChgMgmtActivity.Contract = coreChgMgmtActivity.Contract;
                apiChgMgmtActivity.ContractItem = coreChgMgmtActivity.ContractItem;
                apiChgMgmtActivity.ContractPriceType = (ChgMgmtActivity.ContractPriceTypeEnum)coreChgMgmtActivity.ContractPriceType;

                // Add informational messages
                foreach (AccountingCore.Message informationalMsg in coreChgMgmtActivity.WarningsAndInformation.GetMessagesOfType(AccountingCore.Message.MessageLevelEnum.Information))
                {
                    InformationalMessage im = new InformationalMessage();
                    // The line number is the 1-based position in the core list, which matches the
                    // order of the submitted activities.
                    im.LineNumber = line;
                    im.MessageText = informationalMsg.MessageText;
                    chgMgmtResponse.AdjustedChgMgmtEntity.InformationalMessages.Add(im);
                }

                // Add to the app level warnings.
                foreach (AccountingCore.Message warningMsg in coreChgMgmtActivity.WarningsAndInformation.GetMessagesOfType(AccountingCore.Message.MessageLevelEnum.Warning))
                {
                    // Warnings are de-duplicated by text, so a warning raised on many lines
                    // appears once.
                    if (!chgMgmtResponse.Warnings.Contains(warningMsg.MessageText))
                        chgMgmtResponse.Warnings.Add(warningMsg.MessageText);
                }

                chgMgmtResponse.AdjustedChgMgmtEntity.ChgMgmtActivities.Add(apiChgMgmtActivity);
                line++;
            }

            chgMgmtResponse.JCCostCodeOrCategoryAdded = coreChgMgmt.JCCostCodeCategoryAdded;

            // Add ErrorMsg.
            if (!string.IsNullOrEmpty(coreChgMgmt.JCPostError))
                chgMgmtResponse.Warnings.Add("\nThere was a problem posting the activity: " + coreChgMgmt.JCPostError);

            // Add Post Journal only if there was successful posting.
            if (!string.IsNullOrEmpty(coreChgMgmt.JCPostJournalPath))
                chgMgmtResponse.LastJCPostJournalPath = coreChgMgmt.JCPostJournalPath;

            return chgMgmtResponse;
        }
    }
    #endregion API/Service Converters
}
#region ReadOnlyEnums
namespace VelreLor.ChgMgmtActivity_API
{
    /// <summary>
    /// Change Management API response object enums.
    /// </summary>
    public enum ChgMgmtPostStatus
    {
        /// <summary>
        /// Numbering starts at 1 to match the values cast from JCPostStatus.
        /// </summary>
        NotPosting = 1,
        NoSecurityAccessToPost,
        PostIncomplete,
        PostSuccussful
    }
}
#endregion ReadOnlyEnums
