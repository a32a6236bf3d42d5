/*
 * Creates job-cost commitments and commitment change orders from caller-supplied info objects, and
 * checks user rights and data before anything is saved. The constructor validates the data folder,
 * application and license, then opens a connection once to check that the user holds at least one
 * of three task rights. Each public add method opens its own connection with the stored
 * credentials and checks its own rights. It then obtains the shared static commitment manager
 * through GetCommitmentManager, converts the input into COM objects, adds them to the manager,
 * saves, and releases every COM object it created. Dispose releases the shared commitment manager,
 * and the static Exit also tears down the cached suite and its data connection.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security;
using VelreLor.API_Entitlement;
using VelreLor.Accounting;
using Sage.Logging;
using Sage.MINOVIO.ApplicationAccessor;
using Sage.MINOVIO.DataConnectionProvider;
using Sage.Data.ELNETIA;
using Sage.Business.ELNETIA;
//GS
using MLB = Interop.tsMiddleLayerBusiness;
using COM = Interop.tsComUtils;
using JOBCOMBL = Interop.JCCOMBusinessLayer;
using DC = Sage.Data.ELNETIA;
using GSM = Interop.tsGoldSuiteManager;
using TDC = Interop.tsDataConnection;
using OF = Interop.tsObjectFactory;
using SAC = VelreLor.AcctgInfrastructure.Services;
using AE = VelreLor.API_Entitlement;
using ACC = VelreLor.Accounting;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.AccountingCore.Entities;
using COMM = Interop.Sage.ELNETIA.CommitmentManager;

namespace VelreLor.CommittedCost_API
{
    /// <summary>
    /// Holds one user's credentials for repeated add calls; the suite manager and commitment
    /// manager are static, so every instance in the process shares them.
    /// </summary>
    public sealed class JCCommittedCostCreator: IDisposable
    {
        #region Consts
        /// <summary>
        /// Developer ID assigned to the suite's object factory before the suite's data connection
        /// is created.
        /// </summary>
        private const string SOLVINOR_DEV_ID = "807568A0-5E88-4bfe-B856-C0240513767A";
        /// <summary>
        /// Library key registered for "JCCOMBusinessLayer" on the factory just before the
        /// commitment manager object is created.
        /// </summary>
        private const string JCCOM_BUS_LAYER_LIB_KEY = "9DB2865B-B312-447d-BF39-497EB3389EDA";
        //security strings
        private const string SECURITY_ACCESS_IMPORT = "JC > Import > Commitments";
        private const string SECURITY_ACCESS_COMMITMENTS = "JC > Allow Committing of Commitments";
        private const string SECURITY_ACCESS_COMMITMENTCOS = "JC > Allow Approval of Commitments Change Orders";
        #endregion

        #region Output parameter, Public Variables
        /// <summary>
        /// Cleared at the start of each add call and then filled with info strings from the
        /// commitment manager and with ignored-field notes for change orders, so it holds only the
        /// last call's messages.
        /// </summary>
        public List<string> InformationalMessages = new List<string>();
        #endregion

        #region Private, Static and Protected Variables
        /// <summary>
        /// Credentials are kept so that each add call can open a fresh data connection instead of
        /// holding one open between calls.
        /// </summary>
        private readonly string m_datafolder;
        private readonly string m_username;
        private readonly SecureString m_password;
        /// <summary>
        /// Created on first use by GetCommitmentManager and kept for the life of the process until
        /// Exit calls ReleaseGoldSuite.
        /// </summary>
        private static GSM.IGoldSuiteManager m_goldSuite = null;
        /// <summary>
        /// Created once from the suite's factory and reused by later calls; Dispose on any instance
        /// releases it, and the next add call on any instance builds a new one.
        /// </summary>
        private static COMM.ICommitmentManager m_commitmentManager = null;
        #endregion

        #region Destructor, Constructor, IDisposable Members

        /// <summary>
        /// Checks run from cheapest to costliest: an empty folder, a missing JC install or a
        /// rejected license each throw ArgumentException before any connection is opened.
        /// </summary>
        public JCCommittedCostCreator(string datafolder, string username, SecureString password, string apiLicense)
        {
            if(string.IsNullOrEmpty(datafolder))
                throw new ArgumentException("Datafolder can not be empty.");
            if(!ApplicationAccessor.IsApplicationInstalled("JC"))
                throw new ArgumentException("JC is not installed.");
            if(!LicenseValidator.Validate("JC Create Committed Cost", apiLicense))
                throw new ArgumentException("License is not valid.");

            // Any failure from here on, including the rights check, calls ClearAPIObjectInUse (the
            // same call Dispose makes) and then rethrows the original exception unchanged.
            try
            {
                m_datafolder = datafolder;
                m_username = username;
                m_password = password;

                // The connection lives only for the rights check; it is disposed when the using
                // block ends, and no manager objects are created here.
                using(Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider dataConn = new Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider(username, password, datafolder))
                {
                    dataConn.EstablishConnection();

                    //security check
                    DC.ELNETIASession session = DC.ELNETIASessionFactory.GetELNETIASession();
                    SAC.TaskSecurityService tssrv = new SAC.TaskSecurityService();
                    bool bImport = tssrv.AccessAllowed(SECURITY_ACCESS_IMPORT);
                    bool bCommitments = tssrv.AccessAllowed(SECURITY_ACCESS_COMMITMENTS);
                    bool bChangeOrders = tssrv.AccessAllowed(SECURITY_ACCESS_COMMITMENTCOS);
                    // Construction fails only when the user lacks all three rights; for example, a
                    // user with just the change order approval right passes here but is later
                    // refused by AddCommittedCost.
                    if(!bImport && !bCommitments && !bChangeOrders)
                        throw new UnauthorizedAccessException("The specified user does not have access to use the JCCommittedCost API.");
                }
            }
            catch
            {
                LicenseValidator.ClearAPIObjectInUse();
                throw;
            }
        }

        /// <summary>
        /// Releases the commitment manager before the suite that created it, and both releases
        /// force a garbage collection.
        /// </summary>
        public static void Exit()
        {
            ReleaseCommitmentManager();
            ReleaseGoldSuite();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.Collect();
            GC.Collect();
        }

        private bool _disposed = false;
        /// <summary>
        /// The _disposed flag makes repeated Dispose calls release the manager and clear the API
        /// marker only once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if(!_disposed)
            {
                ReleaseCommitmentManager();
                LicenseValidator.ClearAPIObjectInUse();
            }
            _disposed = true;
        }

        #endregion

        #region Public Methods

        #region Add Commitment
        /// <summary>
        /// Returns warnings in the response; info strings go to InformationalMessages instead.
        /// Argument, access and data failures are thrown as exceptions, not reported in the
        /// response.
        /// </summary>
        public ResponseMessages AddCommittedCost(JCCommittedCostInfo comCostToAdd)
        {
            JOBCOMBL.IJCCommitment commitment = null;
            List<JOBCOMBL.IJCCommitmentItem> lItems = null;

            ResponseMessages rm = new ResponseMessages();
            this.InformationalMessages.Clear();
            if(comCostToAdd == null)
                throw new ArgumentException("comCostToAdd should not be null");
            if(string.IsNullOrWhiteSpace(comCostToAdd.CommitmentID))
                throw new ArgumentException("comCostToAdd.CommitmentID should contain a value");

            // A new connection is opened per call with the stored credentials, so the session
            // obtained below belongs to this call.
            using(Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider dataConn = new Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider(this.m_username, this.m_password, this.m_datafolder))
            {
                dataConn.EstablishConnection();

                //security check
                DC.ELNETIASession session = DC.ELNETIASessionFactory.GetELNETIASession();
                SAC.TaskSecurityService tssrv = new SAC.TaskSecurityService();
                bool bImport = tssrv.AccessAllowed(SECURITY_ACCESS_IMPORT);
                bool bCommitments = tssrv.AccessAllowed(SECURITY_ACCESS_COMMITMENTS);
                // Adding needs the import right or the commit right; the change order right alone
                // is not enough.
                if(!bImport && !bCommitments)
                    throw new UnauthorizedAccessException("The specified user does not have access to AddCommittedCost.");

                try
                {
                    // Runs inside the try so that anything converted before a later failure is
                    // still released in the finally block.
                    GetCommitmentManager(session);

                    lItems = new List<JOBCOMBL.IJCCommitmentItem>();
                    ACC.CustomDescriptionsRepository cds = new ACC.CustomDescriptionsRepository();
                    if(cds == null)
                        throw new Exception("problem reading custom descriptions");

                    // Size checks run before any COM object is built, so an oversize field throws
                    // without anything to release.
                    comCostToAdd.CheckSizeLimits(cds);

                    //CommitmentManager
                    commitment = comCostToAdd.ConvertToIJCCommitment(m_goldSuite);
                    // The commitment is marked committed only when the input left it uncommitted,
                    // the user holds the commit right and the job cost controls have auto-commit
                    // on. A user with just the import right keeps the value that came from the
                    // input.
                    if(!commitment.CommittedToJC && bCommitments && GetJCAutoCommit(session))
                        commitment.CommittedToJC = true;

                    if(comCostToAdd.Items != null)
                    {
                        // Items are numbered in list order starting at 1, so a three-item list
                        // gets item numbers 1, 2 and 3.
                        short comItemNum = 1;
                        foreach(JCCommittedCostItemInfo cci in comCostToAdd.Items)
                        {
                            var ci = cci.ConvertToIJCCommitmentItem(m_goldSuite, comCostToAdd.CommitmentID, comItemNum++);
                            //save it for later so that IJCCommitmentItem is available in Accounting Interface
                            lItems.Add(ci);
                            // Bought-out checks only add warnings; they never stop the commitment
                            // from being saved.
                            CheckCommitmentItemForWarnings(session, ci, rm, cds);
                        }
                    }

                    // Each Add and Save call overwrites these out values, so only the collections
                    // returned by Save reach the response.
                    COM.StringCollection infos = null, warnings = null;

                    //call the AddCommitment method.

                    m_commitmentManager.Reset();

                    m_commitmentManager.Add(commitment, out warnings, out infos);
                    // Only items whose CommitmentID matches the commitment header are added; every
                    // converted item is still released in the finally block.
                    foreach(var ci in lItems)
                    {
                        if (ci.CommitmentID == commitment.CommitmentID)
                        {
                            m_commitmentManager.Add(ci, out warnings, out infos);
                        }
                    }
                    m_commitmentManager.Save(out warnings, out infos);

                    SaveWarningAndInfoStrings(rm, warnings, infos);

                    LogMessage(LogSeverity.Information, "Created Commited Cost: " + commitment.CommitmentID);
                }
                finally
                {
                    // Releases run whether or not Save succeeded, so COM references are not kept
                    // after a failed add.
                    if(commitment != null)
                        Marshal.ReleaseComObject(commitment);

                    if(lItems != null)
                        foreach(var bci in lItems)
                            Marshal.ReleaseComObject(bci);
                }
            }

            return rm;
        }
        #endregion

        #region Add Commitment Change order

        /// <summary>
        /// Same flow as AddCommittedCost, but each input item may also create a new commitment
        /// item, and every input item becomes a change order item.
        /// </summary>
        public ResponseMessages AddCommittedCostChangeOrder(JCCommittedCostChangeOrderInfo changeOrderToAdd)
        {
            COMM.ICommitmentChangeOrder changeOrder = null;
            List<JOBCOMBL.IJCCommitmentItem> lCommItems = null;
            List<COMM.ICommitmentChangeOrderItem> lCommChngOrdItems = null;

            ResponseMessages rm = new ResponseMessages();
            this.InformationalMessages.Clear();
            if(changeOrderToAdd == null)
                throw new ArgumentException("changeOrderToAdd should not be null");
            if(string.IsNullOrWhiteSpace(changeOrderToAdd.CommitmentID))
                throw new ArgumentException("changeOrderToAdd.CommitmentID should have a value");
            if(string.IsNullOrWhiteSpace(changeOrderToAdd.CommitmentChangeOrderID))
                throw new ArgumentException("changeOrderToAdd.CommitmentChangeOrderID should have a value");

            using(Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider dataConn = new Sage.MINOVIO.DataConnectionProvider.DataConnectionProvider(this.m_username, this.m_password, this.m_datafolder))
            {
                dataConn.EstablishConnection();

                //security check
                DC.ELNETIASession session = DC.ELNETIASessionFactory.GetELNETIASession();
                SAC.TaskSecurityService tssrv = new SAC.TaskSecurityService();
                bool bImport = tssrv.AccessAllowed(SECURITY_ACCESS_IMPORT);
                bool bChngOrd = tssrv.AccessAllowed(SECURITY_ACCESS_COMMITMENTCOS);
                // Change orders need the import right or the change order approval right; the
                // commit right alone is refused.
                if(!bImport && !bChngOrd)
                    throw new UnauthorizedAccessException("The specified user does not have access to AddCommittedCostChangeOrder.");

                // Called outside the try, so a failure to obtain the manager throws before any
                // list is created and leaves nothing to release.
                GetCommitmentManager(session);

                try
                {
                    lCommItems = new List<JOBCOMBL.IJCCommitmentItem>();
                    lCommChngOrdItems = new List<COMM.ICommitmentChangeOrderItem>();
                    ACC.CustomDescriptionsRepository cds = new ACC.CustomDescriptionsRepository();
                    if(cds == null)
                        throw new Exception("problem reading custom descriptions");

                    changeOrderToAdd.CheckSizeLimits(cds);

                    //CommitmentManager
                    changeOrder = changeOrderToAdd.ConvertToICommitmentChangeOrder(m_goldSuite);

                    if(changeOrderToAdd.Items != null)
                    {
                        // The item numbers already stored on the commitment decide, per input
                        // item, whether it changes an existing line or adds a new one.
                        List<short> commItemNumbers = GetListOfCommitmentItems(changeOrderToAdd.CommitmentID);
                        foreach(JCCommittedCostChangeOrderItemInfo altci in changeOrderToAdd.Items)
                        {
                            // An input item whose number already exists only gets its ignored
                            // fields noted in InformationalMessages; a number not yet on the
                            // commitment is converted into a new commitment item and checked for
                            // bought-out codes.
                            if(commItemNumbers.Contains(altci.ItemNumber))
                                altci.CheckForIgnoredFields(cds, changeOrderToAdd.CommitmentChangeOrderID, this.InformationalMessages);
                            else
                            {
                                var ci = altci.ConvertToIJCCommitmentItem(m_goldSuite, changeOrderToAdd.CommitmentID);
                                //save it for later so that IJCCommitmentItem is available in Accounting Interface
                                lCommItems.Add(ci);
                                CheckCommitmentItemForWarnings(session, ci, rm, cds);
                            }

                            // Every input item, existing or new, also yields a change order item.
                            var cco = altci.ConvertToICommitmentChangeOrderItem(m_goldSuite, changeOrderToAdd.CommitmentID, changeOrderToAdd.CommitmentChangeOrderID);
                            lCommChngOrdItems.Add(cco);
                        }
                    }

                    COM.StringCollection infos = null, warnings = null;

                    //call the AddChangeOrder method.

                    m_commitmentManager.Reset();

                    // The change order header is added first, then the new commitment items, then
                    // the change order items, and only then does Save run.
                    m_commitmentManager.Add(changeOrder, out warnings, out infos);
                    foreach(var ci in lCommItems)
                        m_commitmentManager.Add(ci, out warnings, out infos);
                    foreach(var cco in lCommChngOrdItems)
                        m_commitmentManager.Add(cco, out warnings, out infos);
                    
                    m_commitmentManager.Save(out warnings, out infos);

                    SaveWarningAndInfoStrings(rm, warnings, infos);

                    LogMessage(LogSeverity.Information, "Created Commited Cost Change Order " + changeOrder.CommitmentChangeOrderID + " for Committed Cost " + changeOrder.CommitmentID);
                }
                finally
                {              
                    // Each of the three kinds of COM object is released separately, even when
                    // conversion stopped partway through the list.
                    if(changeOrder != null)
                        Marshal.ReleaseComObject(changeOrder);

                    if(lCommItems != null)
                        foreach(var ci in lCommItems)
                            Marshal.ReleaseComObject(ci);

                    if(lCommChngOrdItems != null)
                        foreach(var cco in lCommChngOrdItems)
                            Marshal.ReleaseComObject(cco);
                }
            }

            return rm;
        }
        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Opens the master files, reserves the next transaction batch, and builds the suite and
        /// commitment manager only if they are not cached yet. Any failure clears the manager field
        /// and is rethrown as ArgumentException carrying the original message.
        /// </summary>
        private void GetCommitmentManager(DC.ELNETIASession session)
        {

            string transactionBatch = string.Empty;
            PervasiveFileOpener openJCM = null;

            try
            {
                openJCM = new PervasiveFileOpener(true);

                // When AP is installed, its master file must open too; otherwise the call fails
                // with a message asking for AP to be initialized.
                if(ApplicationAccessor.IsApplicationInstalled("AP"))
                {
                    openJCM.OpenDataFile("master.APM", false);
                    if(openJCM.GetStatus != PervasiveFileOpenerStatus.PervasiveFileOpenerOK)
                        throw new System.Data.DataException("Vendor not valid, please initialize AP before calling this API.");
                }

                openJCM.OpenDataFile("master.JCM", false);
                if(openJCM.GetStatus != PervasiveFileOpenerStatus.PervasiveFileOpenerOK)
                    throw new System.Data.DataException(openJCM.GetError);

                // The file number of the opened JC master file is what the repository session
                // below is opened on.
                short fileNum = openJCM.GetFileNumber;

                using(JCMasterRepository masterRepo = new JCMasterRepository())
                {
                    masterRepo.OpenSession(session.CompanyDataFolder, fileNum);
                    // The last batch number is incremented on every call, but the new value is
                    // used only when the commitment manager is created below; later calls advance
                    // the counter without passing it on.
                    transactionBatch = masterRepo.IncrementAndReturnLastBatch();
                }

                // The suite is built once: developer ID set, accounting connection info published,
                // a data connection created through the suite's factory and connected to the
                // accounting database, then assigned, security initialized and the connection
                // activated.
                if(m_goldSuite == null)
                {
                    GSM.IGoldSuiteManager goldSuite = new GSM.SuiteManager();
                    ((OF.IObjectFactory)goldSuite).DeveloperID = SOLVINOR_DEV_ID;

                    DC.CurrentConnectionInfo.SetAccountingInfo(new DC.AccountingConnectionInfo(session.CompanyDataFolder, session.UserName, session.Password));
                    TDC.IDataConnection mgd = (TDC.IDataConnection)((OF.IObjectFactory)goldSuite.FactoryManager).CreateObjectEx(typeof(Interop.tsGoldDataConnection.DataConnectionClass).GUID, typeof(TDC.IDataConnection).GUID);
                    AccountingConnectionInfo accountingConnInfo = (AccountingConnectionInfo)CurrentConnectionInfo.GetAccountingInfo();
                    mgd.Connect(accountingConnInfo.Database);
                    goldSuite.DataConnection = mgd;
                    goldSuite.InitializeSecurity();
                    ((TDC.IConnectionActivate)mgd).Activate();
                    m_goldSuite = goldSuite;

                    Marshal.ReleaseComObject(mgd);
                }
                // The manager is initialized with the batch reserved above and logged in as the
                // session user, so this first caller's batch stays with it until the manager is
                // released.
                if(m_commitmentManager == null)
                {
                    ((OF.IObjectFactory)m_goldSuite.FactoryManager).SetLibraryKey("JCCOMBusinessLayer", JCCOM_BUS_LAYER_LIB_KEY);
                    m_commitmentManager = (COMM.ICommitmentManager)((OF.IObjectFactory)m_goldSuite.FactoryManager).CreateObjectEx(typeof(COMM.CommitmentManagerClass).GUID, typeof(COMM.ICommitmentManager).GUID);
                    m_commitmentManager.Initialize("JC", transactionBatch, "JCCommittedCost API", "new.JCT");
                    m_commitmentManager.Login(session.UserName);
                }
            }
            catch(Exception ex)
            {
                // Only the manager field is reset here; a suite built before the failure stays
                // cached for the next call.
                m_commitmentManager = null;
                throw new ArgumentException("CommitmentManager not correctly initialized. " + ex.Message);
            }
            finally
            {
                // The files are released on success and failure alike, so each call reopens them.
                if(openJCM != null)
                    openJCM.ReleaseFiles();
            }
        }

        /// <summary>
        /// Safe to call when nothing was created; the field is nulled so that GetCommitmentManager
        /// builds a new manager next time.
        /// </summary>
        private static void ReleaseCommitmentManager()
        {
            if(m_commitmentManager != null)
            {
                Marshal.ReleaseComObject(m_commitmentManager);
                m_commitmentManager = null;
            }
            GC.Collect();
        }

        /// <summary>
        /// The data connection is deactivated and disconnected before its COM reference is
        /// released, the reverse of the setup order in GetCommitmentManager.
        /// </summary>
        private static void ReleaseGoldSuite()
        {
            if(m_goldSuite != null)
            {
                if(m_goldSuite.DataConnection != null)
                {
                    ((TDC.IConnectionActivate)m_goldSuite.DataConnection).Deactivate();
                    m_goldSuite.DataConnection.Disconnect();
                    Marshal.ReleaseComObject(m_goldSuite.DataConnection);
                }
                m_goldSuite = null;
            }
            GC.Collect();
        }

        /// <summary>
        /// Adds up to two warnings per item, one for a bought-out cost code and one for a
        /// bought-out category. Items missing a job, cost code or category are not checked at all.
        /// </summary>
        private void CheckCommitmentItemForWarnings(DC.ELNETIASession session, JOBCOMBL.IJCCommitmentItem ci, ResponseMessages respMsgs, ACC.CustomDescriptionsRepository custDescRep)
        {
            // For example, with no custom description set and item 2 of commitment C100, the
            // prefix is "Commitment C100 Item 2", and a warning reads "Commitment C100 Item 2:
            // CostCode 01-100 has been bought out.".
            string preText = custDescRep.ReplaceCustomDescriptions("Commitment") + " " + ci.CommitmentID + " Item " + ci.ItemNumber.ToString();

            if(!String.IsNullOrEmpty(ci.Job) && !String.IsNullOrEmpty(ci.CostCode) && !String.IsNullOrEmpty(ci.Category))
            {
                JCJobCostCode jobCC = GetJCJobCostCodeEntity(session, ci.Job, ci.Extra, ci.CostCode);
                // A cost code that is not found returns null and gives no warning.
                if(jobCC != null)
                {
                    if(jobCC.BoughtOut)
                        respMsgs.Warnings.Add(preText + ": CostCode " + ci.CostCode + " has been bought out.");
                }

                if(!String.IsNullOrEmpty(ci.Category))
                {
                    JCJobCategory jobCat = GetJCJobCostCodeCategoryEntity(session, ci.Job, ci.Extra, ci.CostCode, ci.Category);
                    if(jobCat != null)
                    {
                        if(jobCat.BoughtOut)
                            respMsgs.Warnings.Add(preText + ": CostCode " + ci.CostCode + " Category " + ci.Category + " has been bought out.");
                    }
                }
            }
        }

        /// <summary>
        /// Any failure while loading or walking the items is swallowed, and the numbers collected
        /// so far are returned; a commitment that cannot be loaded gives an empty list, so every
        /// change order item is then treated as new.
        /// </summary>
        private List<short> GetListOfCommitmentItems(string commitmentId)
        {
            List<short> commItemNumbers = new List<short>();
            JOBCOMBL.IJCCommitment jccom = null;
            JOBCOMBL.IJCCommitmentItemMemoryContainer itemFlatMemCollection = null;
            try
            {
                Guid newCommitmentClassId = typeof(JOBCOMBL.JCCommitmentClass).GUID;
                Guid newCommitmentGuiId = typeof(JOBCOMBL.IJCCommitment).GUID;
                COM.IPairCollection pairCollectionForCommitmentLoad = new COM.PairCollection();
                // The commitment is loaded by a single name/value pair keyed on CommitmentID.
                pairCollectionForCommitmentLoad.Add(new COM.Pair() { Name = "CommitmentID", Value = commitmentId });
                jccom = (JOBCOMBL.IJCCommitment)((OF.IObjectFactory)m_goldSuite.FactoryManager).CreateObjectEx(newCommitmentClassId, newCommitmentGuiId);
                if(jccom != null)
                {
                    jccom.Load(pairCollectionForCommitmentLoad);
                    itemFlatMemCollection = (JOBCOMBL.IJCCommitmentItemMemoryContainer)jccom.GetItemContainerInMemory();
                    if(itemFlatMemCollection != null)
                    {
                        MLB.IPersistentObjectSet ipos = itemFlatMemCollection as MLB.IPersistentObjectSet;
                        if(ipos != null)
                        {
                            MLB.BeginEndResult bResult;
                            MLB.IPersistentObjectIterator ipoi = ipos.Begin(out bResult);
                            // The loop runs only when Begin reports a non-empty set, and stops
                            // when Next returns false.
                            bool bMore = (bResult == MLB.BeginEndResult.BEGIN_NOT_EMPTY);
                            for(; ipoi != null && bMore; bMore = ipoi.Next())
                            {
                                JOBCOMBL.IJCCommitmentItem ciDup = (JOBCOMBL.IJCCommitmentItem)ipoi.Object;
                                if(ciDup != null)
                                {
                                    commItemNumbers.Add(ciDup.ItemNumber);
                                    // Each item wrapper is released as soon as its number has been
                                    // copied out.
                                    Marshal.ReleaseComObject(ciDup);
                                }
                            }
                            if(ipoi != null)
                                Marshal.ReleaseComObject(ipoi);
                        }
                    }
                }
            }
            catch
            {  //ignore
            }
            finally
            {
                // The container and the commitment are released even when the walk threw partway
                // through.
                if(itemFlatMemCollection != null)
                    Marshal.ReleaseComObject(itemFlatMemCollection);
                if(jccom != null)
                    Marshal.ReleaseComObject(jccom);
            }
            return commItemNumbers;
        }

        /// <summary>
        /// Reads the auto-commit flag from the job cost controls in the JC master file; file or
        /// repository failures are rethrown as ArgumentException.
        /// </summary>
        private bool GetJCAutoCommit(DC.ELNETIASession session)
        {
            bool bJCAutoCommit = false;
            PervasiveFileOpener openJCM = null;
            try
            {
                openJCM = new PervasiveFileOpener(true);
                openJCM.OpenDataFile("master.JCM", false);
                if(openJCM.GetStatus != PervasiveFileOpenerStatus.PervasiveFileOpenerOK)
                    throw new System.Data.DataException(openJCM.GetError);

                short fileNum = openJCM.GetFileNumber;

                using(JCMasterRepository masterRepo = new JCMasterRepository())
                {
                    masterRepo.OpenSession(session.CompanyDataFolder, fileNum);
                    bJCAutoCommit = masterRepo.GetJobCostControls().AutoCommit;
                }

                return bJCAutoCommit;
            }
            catch(Exception ex)
            {
                throw new ArgumentException("Problem accessing data. " + ex.Message);
            }
            finally
            {
                if(openJCM != null)
                    openJCM.ReleaseFiles();
            }
        }

        /// <summary>
        /// Looks up a cost code by job, extra and cost code; a missing record is returned as null
        /// and the caller then skips the warning.
        /// </summary>
        private JCJobCostCode GetJCJobCostCodeEntity(DC.ELNETIASession session, string job, string extra, string costCode)
        {
            PervasiveFileOpener openJCM = null;
            try
            {
                openJCM = new PervasiveFileOpener(true);
                openJCM.OpenDataFile("master.JCM", false);
                if(openJCM.GetStatus != PervasiveFileOpenerStatus.PervasiveFileOpenerOK)
                    throw new System.Data.DataException(openJCM.GetError);

                short fileNum = openJCM.GetFileNumber;

                JCJobCostCodeRepository jccRepo = new JCJobCostCodeRepository();
                jccRepo.OpenSession(session.CompanyDataFolder, fileNum);
                var jccKey = new JCJobCostCodeKey();
                jccKey.Job = job;
                jccKey.Extra = extra;
                jccKey.CostCode = costCode;
                return jccRepo.Get(jccKey);
            }
            catch(Exception ex)
            {
                throw new ArgumentException("Problem accessing data. " + ex.Message);
            }
            finally
            {
                if(openJCM != null)
                    openJCM.ReleaseFiles();
            }
        }

        /// <summary>
        /// Same pattern as the cost code lookup with the category added to the key, but it opens
        /// the master file with true as the second argument where the other lookups pass false.
        /// </summary>
        private JCJobCategory GetJCJobCostCodeCategoryEntity(DC.ELNETIASession session, string job, string extra, string costcode, string category)
        {
            PervasiveFileOpener openJCM = null;
            try
            {
                openJCM = new PervasiveFileOpener(true);
                openJCM.OpenDataFile("master.JCM", true);
                if(openJCM.GetStatus != PervasiveFileOpenerStatus.PervasiveFileOpenerOK)
                    throw new System.Data.DataException(openJCM.GetError);

                short fileNum = openJCM.GetFileNumber;

                JCJobCategoryRepository jcRepo = new JCJobCategoryRepository();
                jcRepo.OpenSession(session.CompanyDataFolder, fileNum);
                var jcKey = new JCJobCategoryKey();
                jcKey.Job = job;
                jcKey.Extra = extra;
                jcKey.CostCode = costcode;
                jcKey.Category = category;
                return jcRepo.Get(jcKey);
            }
            catch(Exception ex)
            {
                throw new ArgumentException("Problem accessing data. " + ex.Message);
            }
            finally
            {
                if(openJCM != null)
                    openJCM.ReleaseFiles();
            }
        }

        /// <summary>
        /// Warnings go to the response, while info strings go to the instance's
        /// InformationalMessages list, which the caller reads separately.
        /// </summary>
        private void SaveWarningAndInfoStrings(ResponseMessages rc, COM.StringCollection warnings, COM.StringCollection infos)
        {
            if(rc != null && warnings != null)
            {
                var wEnum = warnings.GetEnumerator();
                while(wEnum.MoveNext())
                    rc.Warnings.Add((string)wEnum.Current);
            }
            if(this.InformationalMessages != null && infos != null)
            {
                var infoEnum = infos.GetEnumerator();
                while(infoEnum.MoveNext())
                    this.InformationalMessages.Add((string)infoEnum.Current);
            }

        }

        #region Logging

        /// <summary>
        /// Every logging failure, including failure to create the log component, is swallowed so
        /// that a successful save is never reported as an error.
        /// </summary>
        private static void LogMessage(LogSeverity ls, string sMessage)
        {
            try
            {
                //Write a message into the application log
                Sage.Logging.ILogEntry logEntry = Sage.Activation.ComponentFactory.CreateComponent<Sage.Logging.ILogEntry>(new Sage.Activation.ComponentActivationInfo("JallaNor.Logging.dll", "Sage.Logging.LogEntry", Sage.Configuration.PathRegistrar.ResolveUrl("tspath://shared")));
                if(logEntry != null)
                {
                    logEntry.LogType = LogType.SolvinorApplicationLog;
                    logEntry.Severity = ls;
                    logEntry.Message = sMessage;
                    logEntry.Task = "VelreLor.CommittedCost_API";
                    logEntry.Create();
                }
            }
            catch { }
        }

        #endregion
        #endregion

        #region Public Static Methods
        /// <summary>
        /// Null or empty values always pass; for a limit of 10, an 11-character value throws and a
        /// 10-character one passes.
        /// </summary>
        public static void ValidateStringField(string cDesc, string name, string value, int limit)
        {
            if((!string.IsNullOrEmpty(value)) && value.Length > limit)
            {
                throw new ArgumentException(cDesc + ": " + name + " cannot exceed " + limit + " characters.");
            }
        }

        /// <summary>
        /// Both bounds are inclusive, and a negative precisionLimit skips the digit check.
        /// </summary>
        public static void ValidateDoubleField(string cDesc, string name, double value, double upperLimit, double lowerLimit, short precisionLimit)
        {
            if(value > upperLimit)
            {
                throw new ArgumentException(cDesc + ": " + name + " cannot exceed " + upperLimit + ".");
            }
            if(value < lowerLimit)
            {
                throw new ArgumentException(cDesc + ": " + name + " cannot be less than " + lowerLimit + ".");
            }
            if(precisionLimit >= 0)
            {
                // Decimal places are counted from the text form; for example, 12.345 gives
                // "12.345", the last "." is at index 2, so 6 - 2 - 1 = 3, which fails a limit of
                // 2.
                string val = Convert.ToString(value);
                int pl = 0;
                if(val.Contains("."))
                    pl = (val.Length - val.LastIndexOf(".") - 1);
                if(pl > precisionLimit)
                    throw new ArgumentException(cDesc + ": " + name + (precisionLimit == 0 ? " must be an integer value." : " cannot have more than " + precisionLimit + " digits after the decimal point."));
            }
        }
        #endregion

        #region Response Messages

        /// <summary>
        /// Warnings collects bought-out notices and the manager's save warnings for one add call.
        /// </summary>
        public class ResponseMessages
        {
            public List<String> Warnings = new List<string>();
            public List<String> Errors = new List<string>();
        }
        #endregion
    }
}
