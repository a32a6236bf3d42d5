using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Xml;
using Interop.tsAuthInterfaces;
using Interop.tsDataConnection;
using Interop.tsGoldDataConnection;
using Interop.tsGoldSuiteManager;
using Interop.tsObjectFactory;

using Sage.AOF;
using Sage.Business.AOF;
using Sage.Business.ELNETIA;
using Sage.Configuration;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Diagnostics;
using Sage.Security;
using Sage.MINOVIO.TransactionService.Batch;
using Sage.MINOVIO.TransactionService.Internal;

namespace Sage.MINOVIO.TransactionService
{
    /// <summary>
    /// This is the main class that defines the transaction service.  It coordinates all the major operations
    /// that are part of a complete transaction service lifecycle.  All public methods call internal equivalents
    /// of the methods (if any) and are responsible to validating paramaters (validation is not done and here).
    /// A session state is also passed in that allows callers of the public methods to pass in information 
    /// required by the underlying persistence system.  This working set of information is used to establish
    /// a transaction context for transaction service operation.
    /// </summary>
    public sealed class TransactionService
    {
        #region Private constants

        /// <summary>
        /// Constant strings representing column names in the transaction service metadata table.
        /// </summary>
        const string TRANSACTION_SERVICE_ID                     = "TransactionServiceID";
        const string TRANSACTION_SERVICE_TRANSACTIONTYPE        = "TransactionType";
        const string TRANSACTION_SERVICE_PARENTAPPLICATION      = "ParentApplication";
        const string TRANSACTION_SERVICE_COMPONENTID            = "ComponentId";
        const string TRANSACTION_SERVICE_ENTITYNAME             = "EntityName";
        const string TRANSACTION_SERVICE_OPERATIONSET           = "OperationSetName";
        const string TRANSACTION_SERVICE_GLOBALBATCH            = "GlobalBatch";
        const string TRANSACTION_SERVICE_TYPEDENTITYCOMPONENTID = "TypedEntityComponentId";

        #endregion

        #region Empty designation

        /// <summary>
        /// Metadata table loaded by LoadMetadata and shared by every instance because it is static.
        /// Each Initialize call replaces it, so all services see the most recently loaded copy.
        /// GetTransactionTypeId and GetTransactionRow read it, which means Initialize must have run
        /// at least once before either is called.
        /// </summary>
        internal static DataTable _transactionServiceTable;

        #endregion

        #region Public constants
        /// <summary>
        /// Transaction Service specific item for Y2KConversionSetup
        /// </summary>
        public static string FileNameHashTableKey
        {
            get { return _fileNameHashTableKey; }
        }
        /// <summary>
        /// External key for access to the validation message board during a transaction service call.  This is
        /// used to get and post messages to the message board during transaction service methods.
        /// </summary>
        public static string ValidationMessageBoardKey
        {
            get { return _validationMessageBoardMessageTypeDescriptor; }
        }
        /// <summary>
        /// External key for access to the transaction service object during a transaction service call.  This is
        /// used to allow addins access to methods in the transaction service instance.
        /// </summary>
        public static string TransactionServiceObjectKey
        {
            get { return _transactionServiceObjectKey; }
        }
        /// <summary>
        /// External key for access to the security manager object during a transaction service call.
        /// </summary>
        public static string SecurityManagerObjectKey
        {
            get { return _securityManagerKey; }
        }
        /// <summary>
        /// External key to set entity parameters for source entities queried to build schemas in getschema calls.
        /// </summary>
        public static string EntityParametersKey
        {
            get { return _entityParametersKey; }
        }
        /// <summary>
        /// External key for access to the entity service object during a transaction service call.
        /// </summary>
        public static string OldEntityObjectKey
        {
            get { return _oldEntityObjectKey; }
        }
        /// <summary>
        /// External key for access to the entity service object during a transaction service call.  This is an
        /// edition agnostic entity service instance that allows addins to respond to edition specific incompatibilities.
        /// </summary>
        public static string EntityObjectKey
        {
            get { return _entityObjectKey; }
        }
        /// <summary>
        /// External key for access to the factory manager object during a transaction service call.
        /// </summary>
        public static string FactoryManagerKey
        {
            get { return _factoryManagerKey; }
        }
        #endregion

        private const string _entityParametersKey				= "EntityParameters";
        private const string _oldEntityObjectKey				= "OldEntityObjectKey";
        private const string _entityObjectKey                   = "EntityObjectKey";
        private const string _factoryManagerKey					= "FactoryManagerKey";
        private const string _transactionServiceObjectKey		= "TransactionServiceObjectKey";
        private const string _securityManagerKey				= "SecurityManagerObjectKey";
        private const string _fileNameHashTableKey              = "TransactionServiceFiles";
        private const string _validationMessageBoardMessageTypeDescriptor = "Validator";
        private readonly string _devId;
        private Sage.Business.AOF.EntityService                _oldEntityService;
        private SageEntityService                              _entityService;
        private IObjectFactory                                 _objectFactory;
        private ISecurity                                      _securityObj;
        private ELNETIASession                                     _session;
        private CommonBatchManager                             _batchManager;

        /// <summary>
        /// A collection of all the transaction service addins.  This is a cache of all addins that are
        /// called during the lifetime of the transaction service.  This allows the transaction service to 
        /// be able to quickly determine which addin belongs to which transaction type without getting a 
        /// new instance of an addin everytime it is needed.
        /// </summary>
        private Dictionary<string, ITransactionServiceAddin>    _transactionServiceAddins = new Dictionary<string, ITransactionServiceAddin>();
        /// <summary>
        /// Caches information about all the active transaction types.
        /// </summary>
        private TransactionInfoSetStorage infoCache = new TransactionInfoSetStorage();
        /// <summary>
        /// Keep a working set that contains any information added to the client working set so we don't
        /// have access to the client working set. 
        /// </summary>
        private WorkingSet _internalWorkingSet = new WorkingSet();
        /// <summary>
        /// Keep track of any keys we add into the session state so we can clean only
        /// the items we add to the clientWorkingSet without touching what the client
        /// had in there to begin with.
        /// </summary>
        private StringCollection _workingSetKeys = new StringCollection();

        internal TransactionService(ISession session, string devId)
        {
            // The cast yields null when the session is not a ELNETIASession. Initialize then fails
            // with a NullReferenceException as soon as it reads CompanyDataFolderConnection, and
            // the constructor does not check for this.
            _session = session as ELNETIASession;
            _devId = devId;
        }

        internal void Initialize()
        {
            //
            // Initialized the ELNETIA platform for possible consumption.  This is in case an addin needs to 
            // work with ELNETIA stuff later.
            //
            if (CurrentConnectionInfo.GetAccountingInfo() != _session.CompanyDataFolderConnection)
            {
                CurrentConnectionInfo.SetAccountingInfo(_session.CompanyDataFolderConnection);
            }

            _oldEntityService = new Sage.Business.AOF.EntityService(_session.CompanyDataFolderConnection);

            // The metadata has to be loaded before anything below it, because any later lookup by
            // transaction type reads _transactionServiceTable. A missing .dta or .sch file makes
            // Initialize throw MetadataException here, before any connection is opened.
            LoadMetadata();

            //Reestablish connection at transaction service level since the client previously in session.
            SuiteManager manager = new SuiteManager();
            AccountingConnectionInfo acctInfo = _session.CompanyDataFolderConnection;
            DataConnection dataConnection = new DataConnection();
            dataConnection.Connect(acctInfo.Database);
            manager.DataConnection = dataConnection;
            manager.DeveloperID = TransactionServiceFactory.SuiteManagerDeveloperId;
            // Both the object factory and the security manager come from this suite manager. The
            // manager's DataConnection and DeveloperID must be set before FactoryManager is read,
            // which is why those assignments come first.
            _objectFactory = (IObjectFactory)manager.FactoryManager;
            _securityObj   = (ISecurity)_objectFactory.CreateObject("tsGoldSecurityManager.SecurityManager");
 
            CompanyInfoServices companyInfo = new CompanyInfoServices();

            companyInfo.GetCompanyInfo();

            _entityService = (SageEntityService)EntityServiceFactory.Create(_session);

            // This working set is thrown away once Initialize returns. It exists only so that
            // _AddObjectToWorkingSet records these keys and values in _workingSetKeys and
            // _internalWorkingSet, and later calls copy them from there into each client working
            // set.
            WorkingSet ws = new WorkingSet();
            _AddObjectToWorkingSet(OldEntityObjectKey, _oldEntityService, ws);
            _AddObjectToWorkingSet(FactoryManagerKey, _objectFactory, ws);
            _AddObjectToWorkingSet(SecurityManagerObjectKey, _securityObj, ws);
            // Used by StatusSetEntityWrapper to know transaction service called it. 
            _AddObjectToWorkingSet("CalledByTransactionService", true, ws);
        }

        /// <summary>
        /// A pass through call to the appropriate addin for setting schema files on an addin constrained
        /// WorkingSet.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that indentifies what addin to forward the call.
        /// </param>
        /// <param name="sessionState">
        /// The client WorkingSet that caller desires to have the schema file information on.
        /// </param>
        public void RequestSchemaFiles(String transactionAbbr, WorkingSet sessionState)
        {
            // GetAddin throws MetadataException when the abbreviation has no metadata row, and
            // KeyNotFoundException when the component cannot be created as an addin. The null
            // branch below is therefore a fallback that those paths normally never reach.
            ITransactionServiceAddin addIn = GetAddin(transactionAbbr);

            if (addIn != null)
            {
                ILegacyFileManagement convSetup = addIn as ILegacyFileManagement;
                // Addins that do not implement ILegacyFileManagement are skipped without error, so
                // the caller's working set is left unchanged.
                if (convSetup != null) convSetup.SetFiles(transactionAbbr, sessionState);
            }
            else
            {
                throw new ArgumentException(String.Format(stringTable.ADDIN_NOT_FOUND, transactionAbbr));
            }
        }

        /// <summary>
        /// Create a new transaction batch.  A transaction batch must be passed to a <see cref="TransactionBatch.ProcessTransaction"/>
        /// method call to successfully process a batch of transactions in the transaction service.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState)
        {
            // The batch date defaults to today's local date with no time part. The later overloads
            // that take no date do the same.
            return CreateTransactionBatch(transactionAbbr, taskSecurityId, sessionState, DateTime.Today);
        }
        /// <summary>
        /// Create a new transaction batch.  A transaction batch must be passed to a <see cref="TransactionBatch.ProcessTransaction"/>
        /// method call to successfully process a batch of transactions in the transaction service.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <param name="batchDate">An effective date for the transaction batch.  This determines the period that an
        /// inventory information adjustment should be posted to.  The currency exchange rate to be used in a vendor invoice
        /// AP void.  The tax rate to use in a sales receipt return.</param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState, DateTime batchDate)
        {
            ArgumentValidator.ValidateNonEmptyString(transactionAbbr, Constants.TransactionAbbrParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonNullReference(sessionState, Constants.SessionStateParameter, Constants.TransactionService_CreateTransactionBatch);
            TransactionBatch manager = null;

            // This overload supplies no batch source. Global-batch types need an origin and source
            // description, so they are refused here, and only legacy-batch types get the default
            // partner origin and description.
            if (TransactionUsesGlobalBatch(transactionAbbr))
            {
                throw new InvalidOperationException(string.Format(stringTable.ValidBatchSourceRequired_FORMAT, transactionAbbr));
            }
            else
            {
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState,
                    CreateLegacyBatch(sessionState, transactionAbbr, stringTable.DevelopmentPartnerOriginAbbreviation, 
                                        stringTable.TransactionServiceSourceDescription, batchDate));
            }
            return manager;
        }
        /// <summary>
        /// Create a new transaction batch with specified origin and source description information.  The origin and sourcedescription
        /// identifies what the originating source of the transactions are.  For instance FixedAssets may be the origin
        /// and "Fixed Assets" may be the source description.  A transaction batch must be passed to a <see cref="TransactionBatch.ProcessTransaction"/>
        /// method method call to successfully process a batch of transactions in the transaction service.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <param name="applicationOfOrigin">
        /// A string that identifies the originating application
        /// associated with the batch being created.
        /// </param>
        /// <param name="sourceDescription">
        /// A string for the source description that is a descriptive name of the origin of the transactions
        /// of the batch.
        /// </param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState, string applicationOfOrigin, string sourceDescription)
        {
            return CreateTransactionBatch(transactionAbbr, taskSecurityId,sessionState, applicationOfOrigin, sourceDescription, DateTime.Today);
        }
        /// <summary>
        /// Create a new transaction batch with specified origin and source description information.  The origin and sourcedescription
        /// identifies what the originating source of the transactions are.  For instance FixedAssets may be the origin
        /// and "Fixed Assets" may be the source description.  A transaction batch must be passed to a <see cref="TransactionBatch.ProcessTransaction"/>
        /// method method call to successfully process a batch of transactions in the transaction service.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <param name="applicationOfOrigin">
        /// A string that identifies the originating application
        /// associated with the batch being created.
        /// </param>
        /// <param name="sourceDescription">
        /// A string for the source description that is a descriptive name of the origin of the transactions
        /// of the batch.
        /// </param>
        /// <param name="batchDate">An effective date for the transaction batch.  This determines the period that an
        /// inventory information adjustment should be posted to.  The currency exchange rate to be used in a vendor invoice
        /// AP void.  The tax rate to use in a sales receipt return.</param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState, string applicationOfOrigin, string sourceDescription, DateTime batchDate)
        {
            ArgumentValidator.ValidateNonEmptyString(transactionAbbr, Constants.TransactionAbbrParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonEmptyString(applicationOfOrigin, Constants.ApplicationOfOriginParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonEmptyString(sourceDescription, Constants.SourceDescriptionParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonNullReference(sessionState, Constants.SessionStateParameter, Constants.TransactionService_CreateTransactionBatch);
            TransactionBatch manager = null;

            if (TransactionUsesGlobalBatch(transactionAbbr))
            {
                // Global-batch types get their batch from the common batch manager. Legacy types,
                // in the else branch, ask their addin to create the batch instead.
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState, 
                    BatchManager.CreateNewBatch(applicationOfOrigin, sourceDescription, batchDate));
            }
            else
            {
                // For legacy we need to parse the origin and transfer it to the new way dictated by the API (TransactionBatch.
                // previously we would take the origin and put it in entity.batchapp, and the sourcedescription would go to
                // entity.batchdesc.  Well now the API just manage the origin and batchdate so we grab the datetime from
                // tbatch.
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState,
                    CreateLegacyBatch(sessionState, transactionAbbr, applicationOfOrigin, sourceDescription, batchDate));
            }
            return manager;
        }

        /// <summary>
        /// Create a new transaction batch with specified origin and source description information.  The origin and sourcedescription
        /// identifies what the originating source of the transactions are.  For instance FixedAssets may be the origin
        /// and "Fixed Assets" may be the source description.  A transaction batch must be passed to a <see cref="TransactionBatch.ProcessTransaction"/>
        /// method method call to successfully process a batch of transactions in the transaction service.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <param name="batchSource">
        /// An enumerated value representing the source of the created transactions.
        /// </param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState, BatchSource batchSource)
        {
            return CreateTransactionBatch(transactionAbbr, taskSecurityId, sessionState, batchSource, DateTime.Today);
        }
        /// <summary>
        /// Create a new transaction batch with specified origin and source description information.  The origin and sourcedescription
        /// identifies what the originating source of the transactions are.  For instance FixedAssets may be the origin
        /// and "Fixed Assets" may be the source description.  A transaction batch must be passed to a <see cref="TransactionBatch.ProcessTransaction"/>
        /// method method call to successfully process a batch of transactions in the transaction service.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <param name="batchSource">
        /// An enumerated value representing the source of the created transactions.
        /// </param>
        /// <param name="batchDate">An effective date for the transaction batch.  This determines the period that an
        /// inventory information adjustment should be posted to.  The currency exchange rate to be used in a vendor invoice
        /// AP void.  The tax rate to use in a sales receipt return.</param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState, BatchSource batchSource, DateTime batchDate)
        {
            ArgumentValidator.ValidateNonEmptyString(transactionAbbr, Constants.TransactionAbbrParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonNullReference(sessionState, Constants.SessionStateParameter, Constants.TransactionService_CreateTransactionBatch);
            TransactionBatch manager = null;

            if (TransactionUsesGlobalBatch(transactionAbbr))
            {
                // The common batch manager resolves the origin and description from the enum. The
                // legacy branch below converts the enum into the same two strings for the addin.
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState, 
                    BatchManager.CreateNewBatch(batchSource, batchDate));
            }
            else
            {                
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState,
                    CreateLegacyBatch(sessionState, transactionAbbr, BatchManager.GetOrigin(batchSource), 
                                        BatchManager.GetSourceDescription(batchSource), batchDate));
            }
            return manager;
        }

        /// <summary>
        /// Create a new transaction batch with specified origin and source description information.  The origin and sourcedescription
        /// identifies what the originating source of the transactions are.  A transaction batch must be passed to a <see cref="TransactionBatch.ProcessTransaction"/>
        /// method method call to successfully process a batch of transactions in the transaction service.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <param name="strBatchSource">
        /// A string value which will be parsed to find the batch source at tbatch.  The string value has the form
        /// whichis the batch source at entity.batchapp concatenated with a ':' and the source description at entity.batchdesc.  
        /// Example: 'FixedAssets:Fixed Assets'.
        /// </param>
        /// <param name="batchDate">An effective date for the transaction batch.  This determines the period that an
        /// inventory information adjustment should be posted to.  The currency exchange rate to be used in a vendor invoice
        /// AP void.  The tax rate to use in a sales receipt return.</param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState, string strBatchSource, DateTime batchDate)
        {
            ArgumentValidator.ValidateNonEmptyString(transactionAbbr, Constants.TransactionAbbrParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonNullReference(sessionState, Constants.SessionStateParameter, Constants.TransactionService_CreateTransactionBatch);
            TransactionBatch manager = null;

            if (TransactionUsesGlobalBatch(transactionAbbr))
            {
                // strBatchSource is not validated here, so an empty or null value goes straight to
                // the batch manager. Its expected form is origin:description, for example
                // "FixedAssets:Fixed Assets".
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState, BatchManager.CreateNewBatch(strBatchSource, batchDate));
            }
            else
            {
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState,
                    CreateLegacyBatch(sessionState, transactionAbbr, BatchManager.GetOrigin(strBatchSource),
                                        BatchManager.GetSourceDescription(strBatchSource), batchDate));           
            }
            return manager;
        }

        /// <summary>
        /// Create a new transaction batch with a specific parent batch.  This is useful when making child transactions (like a progress billing
        /// child document) where the transaction is a child of another document with a unique tranbatch record in the database.  We need the
        /// parent batch to remain the same and just make a new transaction that is a part of it (so tbatch only have one record of the parent batch
        /// but all the child transactions of that batch can refer to the same batch id.
        /// </summary>
        /// <param name="transactionAbbr">
        /// A transaction type abbreviation that identifies the transaction type of the upcoming transactions
        /// in the transaction batch to be processed.
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is a <see cref="WorkingSet"/> that internally will have information based
        /// on the persistence layer used (context dependent) so the unmanaged persistence code can 
        /// retrieve desired context for activating the persistence mechanisms and allow them to operate
        /// in a separate context from the caller.
        /// </param>
        /// <param name="parentBatch">
        /// An object that conforms to the <see cref="IBatchInformation"/> interface that identifies the parent batch information
        /// for which the created transaction batch's child transactions belong to.
        /// </param>
        /// <returns>A transaction batch object that is ready to process transactions of the type identified 
        /// by the transaction type abbreviation.
        /// </returns>
        public TransactionBatch CreateTransactionBatch(string transactionAbbr, long taskSecurityId, WorkingSet sessionState, IBatchInformation parentBatch)
        {
            ArgumentValidator.ValidateNonEmptyString(transactionAbbr, Constants.TransactionAbbrParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonNullReference(sessionState, Constants.SessionStateParameter, Constants.TransactionService_CreateTransactionBatch);
            ArgumentValidator.ValidateNonNullReference(parentBatch, Constants.ParentBatchParameter, Constants.TransactionService_CreateTransactionBatch);
            TransactionBatch manager = null;

            if (TransactionUsesGlobalBatch(transactionAbbr))
            {
                // A CommonBatchInformation is used as given. Any other IBatchInformation is
                // re-created or loaded by batch id, so the child transactions share one batch
                // record.
                if (parentBatch is CommonBatchInformation)
                {
                    // managed/common batch information retrieved by the common batch manager, we can just pass this right in.
                    manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState, parentBatch);
                }
                else
                {
                    // This is not managed/common batch information, maybe we had a header on a legacy batch?  
                    // convert to a common batch information by fetching it from the database.
                    manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState, 
                        BatchManager.CreateOrLoadBatch(parentBatch.Origin, parentBatch.SourceDescription, parentBatch.BatchId, parentBatch.BatchDate));
                }
            }
            else
            {
                // Legacy child batches are handed to the addin together with the parent batch, so
                // the addin decides how the child links back to it.
                manager = new TransactionBatch(_session, this, transactionAbbr, taskSecurityId, sessionState,
                    CreateLegacyChildBatch(sessionState, transactionAbbr, parentBatch));   
            }
            return manager;
        }

        /// <summary>
        /// Get the DataSet representation of a transaction type in Sage ERP 2011.
        /// </summary>
        /// <param name="transactionAbbr">
        /// Transaction abbreviation name (example:  AR Invoice).
        /// </param>
        /// <param name="taskSecurityId">
        /// A security Id of an existing transaction so the development partner
        /// can validate for security.  The only transactions supported will be
        /// maintain transactions.
        /// </param>
        /// <param name="sessionState">
        /// The session state is an abstraction of a state with some type of contextual information.
        /// This can be used by some persistence layers/services to retrieve additional information
        /// that is needed by the server call to provide the required information for the persistence
        /// technique used.
        /// </param>
        /// <returns>DataSet representing the transaction type's complete schema.
        /// </returns>
        internal DataSet GetSchema(String transactionAbbr, long taskSecurityId, WorkingSet sessionState)
        {
            // The info set is cached for this abbreviation only once the schema has been built
            // successfully. If any check below throws, the cache is left untouched.
            TransactionInfoSet infoSet = new TransactionInfoSet();

            // A null session state is replaced with a private working set, so the prefill and
            // cleanup steps always have something to work on.
            if (sessionState == null)
            {
                sessionState = new WorkingSet();
            }

            try
            {
                // This copies the service's shared objects into the caller's set for the duration
                // of the call. The finally block removes only those keys, which leaves the
                // caller's own entries as they were.
                _PrefillClientWorkingSetFromInternalWorkingSet(sessionState);

                infoSet.Addin = GetAddin(transactionAbbr);

                if (infoSet.Addin != null)
                {
                    string id = GetTransactionTypeId(transactionAbbr);
                    DataRow dr = GetTransactionRow(id);

                    // Setup runs before the installation and security checks. Whatever Setup does
                    // therefore happens even when one of those checks then throws.
                    infoSet.Addin.Setup(transactionAbbr, _entityService, sessionState);

                    string parentAppl = GetInformationFromRow(dr, TRANSACTION_SERVICE_PARENTAPPLICATION, true);

                    _VerifyApplicationInstalled(parentAppl);

                    // Only the development-partner id reserves use of the parent application. The
                    // other accepted id skips this step.
                    if (_devId == TransactionServiceFactory.TransactionServiceDpId)
                    {
                        infoSet.ReserveUse(parentAppl);
                    }

                    _VerifySecurity(infoSet.Addin, taskSecurityId);

                    string entityName = GetInformationFromRow(dr, TRANSACTION_SERVICE_ENTITYNAME, true);
                    string opSetName = GetInformationFromRow(dr, TRANSACTION_SERVICE_OPERATIONSET, true);

                    Hashtable entityParameters = null;

                    if (sessionState != null && sessionState.Contains(EntityParametersKey))
                    {
                        entityParameters = (Hashtable)sessionState.GetValue(EntityParametersKey);
                    }

                    // The Guid test also covers DBNull. A row with no typed entity component falls
                    // through to the untyped entity named by EntityName and OperationSetName, and
                    // those two columns are required even when the typed path is taken.
                    if (dr[TRANSACTION_SERVICE_TYPEDENTITYCOMPONENTID] is Guid)
                    {
                        // Typed entities can be overridden on a instance level for each addin
                        DataSet typedEntity = ComponentFactory.CreateComponent((Guid)dr[TRANSACTION_SERVICE_TYPEDENTITYCOMPONENTID],
                            Sage.Business.AOF.Constants.ComponentCategories.TypedEntities) as DataSet;
                        if (typedEntity != null)
                        {
                            // The typed dataset is filled in place with no operation details.
                            // Entity parameters come from the session state, and are null when it
                            // holds none.
                            _entityService.FillTypedEntitySet(typedEntity, (Dictionary<string, string>)null/*Operation3Details*/, entityParameters, sessionState);
                            infoSet.entity = typedEntity;
                        }
                        else
                        {
                            throw new InvalidOperationException(String.Format(stringTable.UnableToCreateTypedEntity_FORMAT, transactionAbbr));
                        }
                    }
                    else
                    {
                        infoSet.entity = _entityService.GetEntity(entityName, opSetName, entityParameters, sessionState);
                    }
                    infoCache.AddInfo(transactionAbbr, infoSet);
                }
                else
                {
                    throw new ArgumentException(String.Format(stringTable.ADDIN_NOT_FOUND, transactionAbbr));
                } 
            }
            finally
            {
                _RemoveTransactionServiceInfoFromWorkingSet(sessionState);
            }
            
            return infoSet.entity;
        }
        internal DataSet ProcessTransactions(DataSet operationSet, WorkingSet sessionState, IBatchInformation batch)
        {
            if (operationSet == null)
            {
                throw new ArgumentNullException(string.Format(stringTable.EMPTY_PARAMETER_FORMAT, "operationSet", "ProcessTransactions"));
            }

            // The addin is looked up by the dataset name in the schema cache. ProcessTransactions
            // therefore works only on a dataset returned by an earlier GetSchema that has not yet
            // been released.
            ITransactionServiceAddin addin = infoCache.GetAddinForEntity(operationSet.DataSetName);
            if (addin != null)
            {
                WorkingSet ws = sessionState;

                if (ws == null)
                {
                    ws = new WorkingSet();
                }

                _PrefillClientWorkingSetFromInternalWorkingSet(ws);

                // An update is used rather than an add because the caller's set may already hold a
                // service object. _AddObjectToWorkingSet never overwrites an existing key.
                _UpdateObjectToWorkingSet(TransactionServiceObjectKey, this, ws);

                Hashtable entityParameters = null;

                // The parameters are read from the caller's original session state. When that was
                // null they stay null, even though ws is a new set.
                if (sessionState != null && sessionState.Contains(EntityParametersKey))
                {
                    entityParameters = (Hashtable)sessionState.GetValue(EntityParametersKey);
                }

                if (_devId == TransactionServiceFactory.TransactionServiceDpId)
                {
                    _AddObjectToWorkingSet("UsedByDevelopmentPartner", true, ws);
                }

                try
                {
                    // The addin's work and the entity update share one database transaction.
                    // Either both are committed or the whole batch is rolled back.
                    _entityService.BeginTransaction();

                    addin.ProcessTransactions(operationSet, ws, batch);

                    // The partner flag is removed before UpdateEntity runs, so it is visible only
                    // to the addin's own processing.
                    if (ws.Contains("UsedByDevelopmentPartner")) ws.RemoveValue("UsedByDevelopmentPartner");
                    
                    // An addin may strip every table from the dataset. In that case only the
                    // commit runs, and no entity update takes place.
                    if (operationSet.Tables.Count != 0)
                    {
                        _entityService.UpdateEntity(operationSet, entityParameters, ws);
                    }

                    _entityService.CommitTransaction();
                }
                catch (Exception e)
                {
                    if (_entityService.IsInTransaction)
                    {
                        // Any failure during rollback is swallowed, so the exception that callers
                        // see is always the original one.
                        try
                        {
                            _entityService.RollbackTransaction();
                        }
                        catch
                        {
                        }
                    }

                    // Rethrowing with "throw e" resets the exception's stack trace to this line.
                    throw e;
                }
                finally
                {
                    _RemoveTransactionServiceInfoFromWorkingSet(ws);
                }
            }
            else
            {
                throw new InvalidOperationException(stringTable.UNSUPPORTED_ENTITY);
            }

            return operationSet;
        }

        internal void ReleaseSchema(string transactionAbbr, WorkingSet sessionState)
        {
            ITransactionServiceAddin addin = infoCache.GetAddinForTranAbbr(transactionAbbr);
            if (addin != null)
            {
                addin.ReleaseSchema(transactionAbbr, sessionState);
            }
            // The cache entry is released even when no addin is found for the abbreviation.
            infoCache.ReleaseInfo(transactionAbbr);
        }

        /// <summary>
        /// Invoke the Post method on the appropriate addin;  this is for addins that have a post step to the transaction
        /// life cycle (usually an addin that handles inventory transactions).
        /// Can be invoked by appropriate ITransactionServiceAddin implementations directly using TransactionServiceFactory.
        /// </summary>
        /// <param name="transactionAbbr">The transaction type abbreviation.</param>
        /// <param name="workingSet">The working state for this transaction.</param>
        /// <param name="batch">The batch the transactions being processed belongs to.</param>
        internal void Post(String transactionAbbr, WorkingSet workingSet, IBatchInformation batch)
        {
            // There is no null check. An abbreviation with no cached schema makes the call to
            // PostTransactions throw a NullReferenceException.
            ITransactionServiceAddin addin = infoCache.GetAddinForTranAbbr(transactionAbbr);
            try
            {
                _PrefillClientWorkingSetFromInternalWorkingSet(workingSet);

                addin.PostTransactions(workingSet, batch);
            }
            finally
            {
                _RemoveTransactionServiceInfoFromWorkingSet(workingSet);
            }
        }

        #region Private helper methods

        /// <summary>
        /// Keys that the client set already holds are left alone and are not tracked. They
        /// therefore survive cleanup and are never overwritten. A key is added to _workingSetKeys
        /// only once, and then only when the client lacks it.
        /// </summary>
        private void _AddObjectToWorkingSet(string key, Object obj, WorkingSet clientWorkingSet)
        {
            ArgumentValidator.ValidateNonEmptyString(key, "key", "_AddObjectToWorkingSet");
            ArgumentValidator.ValidateNonNullReference(obj, "obj", "_AddObjectToWorkingSet");
            ArgumentValidator.ValidateNonNullReference(clientWorkingSet, "clientWorkingSet", "_AddObjectToWorkingSet");

            if (!clientWorkingSet.Contains(key))
            {
                _workingSetKeys.Add(key);
                _internalWorkingSet.AddValue(key, obj);
                clientWorkingSet.AddValue(key, obj);
            }
        }

        private void _UpdateObjectToWorkingSet(string key, Object obj, WorkingSet clientWorkingSet)
        {
            if (clientWorkingSet.Contains(key))
            {
                clientWorkingSet.UpdateValue(key, obj);
            }
            else
            {
                _AddObjectToWorkingSet(key, obj, clientWorkingSet);
            }
        }

        /// <summary>
        /// Only keys this service has added are removed, and each removal is guarded by Contains. A
        /// key that the caller had already deleted is skipped without error.
        /// </summary>
        private void _RemoveTransactionServiceInfoFromWorkingSet(WorkingSet clientWorkingSet)
        {
            foreach (string workingSetKey in _workingSetKeys)
            {
                if (clientWorkingSet.Contains(workingSetKey))
                {
                    clientWorkingSet.RemoveValue(workingSetKey);
                }
            }
        }

        /// <summary>
        /// Every tracked key is exported from the internal set and imported into the client set, so
        /// the client sees the same objects in each call.
        /// </summary>
        private void _PrefillClientWorkingSetFromInternalWorkingSet(WorkingSet clientWorkingSet)
        {
            string[] keys = new string[_workingSetKeys.Count];
            _workingSetKeys.CopyTo(keys, 0);

            Hashtable ht = _internalWorkingSet.ExportValues(keys);
            clientWorkingSet.ImportValues(ht);
        }

        private void _VerifyApplicationInstalled(string applAbbr)
        {
            ArgumentValidator.ValidateNonEmptyString(applAbbr, "applAbbr", "_VerifyApplicaitonInstalled");
            // See if the parent application is installed before giving it out.
            //
            Hashtable results;
            string[] fields = { "InterfaceActive" };
            Hashtable parms = new Hashtable();
            parms.Add("@abbr", applAbbr);

            results = _oldEntityService.ExecuteAndReturn("DataFolderConfigurationService:ApplicationInstalled", parms, new string[] { "ApplicationInstalled" });
            // The result is cast with (int), so a missing or non-int value throws. Any status
            // other than 1 counts as not installed.
            int status =  (int)results["ApplicationInstalled"];

            if (status != 1)
            {
                string msg = string.Format(stringTable.APPLICATION_NOT_INSTALLED_FORMAT, applAbbr);

                throw new ApplicationUseException(msg);
            }

        }

        private void _VerifySecurity(ITransactionServiceAddin addin, long taskSecurityId)
        {
            bool authComplete = false;

            // When security is turned off, every task is allowed and the addin is never asked.
            if (_securityObj.IsSecurityEnabled())
            {
                AccountingConnectionInfo acctInfo = _session.CompanyDataFolderConnection;
                IClientID clientId = _securityObj as IClientID;
                // The client id must be set on the security manager before the addin checks the
                // task id against it.
                clientId.ClientID = StringEncoder.EncodeKey(TransactionServiceFactory.SuiteManagerDeveloperId);

                authComplete = addin.ValidateSecurity(_securityObj, taskSecurityId);
            }
            else
            {
                authComplete = true;
            }

            if (!authComplete)
            {
                throw new UnauthorizedAccessException(stringTable.SECURITY_ERROR);
            }
        }

        private ITransactionServiceAddin GetAddin(string transactionAbbr)
        {
            // Addins are created once for each abbreviation and cached for the service's lifetime.
            // If the component is not an ITransactionServiceAddin, nothing is cached and the
            // indexer below throws KeyNotFoundException.
            if (!_transactionServiceAddins.ContainsKey(transactionAbbr))
            {
                string id = GetTransactionTypeId(transactionAbbr);
                DataRow dr = GetTransactionRow(id);
                if (dr != null)
                {
                    ITransactionServiceAddin addin = ComponentFactory.CreateComponent((Guid)dr[TRANSACTION_SERVICE_COMPONENTID],
                        Sage.Business.AOF.Constants.ComponentCategories.TransactionServiceAddIns) as ITransactionServiceAddin;
                    if (addin != null)
                    {
                        _transactionServiceAddins.Add(transactionAbbr, addin);
                    }
                }
            }

            return _transactionServiceAddins[transactionAbbr];
        }

        internal bool TransactionUsesGlobalBatch(string transactionAbbr)
        {
            bool globalBatch = false;
            string id = GetTransactionTypeId(transactionAbbr);
            DataRow dr = GetTransactionRow(id);
            if (dr != null)
            {
                // Convert.ToBoolean throws on DBNull, so every metadata row needs a GlobalBatch
                // value.
                globalBatch = Convert.ToBoolean(dr[TRANSACTION_SERVICE_GLOBALBATCH]);
            }

            return globalBatch;
        }

        private CommonBatchManager BatchManager
        {
            get
            {
                if (_batchManager == null)
                {
                    // The common batch manager is created on first use, so callers that only work
                    // with legacy batches never build one.
                    _batchManager = new CommonBatchManager(_session);
                }
                return _batchManager;
            }
        }

        private IBatchInformation CreateLegacyBatch(WorkingSet sessionState, string transactionAbbr, string origin, string sourceDescription, DateTime batchDate)
        {
            try
            {
                _PrefillClientWorkingSetFromInternalWorkingSet(sessionState);

                ITransactionServiceAddin addin = GetAddin(transactionAbbr);

                // The addin has to implement ILegacyBatchManagement to create batches for
                // non-global transaction types. Any other addin is refused.
                if (addin != null && addin is ILegacyBatchManagement)
                {
                    return (addin as ILegacyBatchManagement).CreateNewBatch(sessionState, origin, sourceDescription, batchDate);
                }
                else
                {
                    throw new InvalidOperationException(string.Format(stringTable.AddinDoesnTSupportLegacyBatches_FORMAT, transactionAbbr));
                }
            }
            finally
            {
                _RemoveTransactionServiceInfoFromWorkingSet(sessionState);
            }
        }
        private IBatchInformation CreateLegacyChildBatch(WorkingSet sessionState, string transactionAbbr, IBatchInformation parentBatch)
        {
            try
            {
                _PrefillClientWorkingSetFromInternalWorkingSet(sessionState);

                ITransactionServiceAddin addin = GetAddin(transactionAbbr);

                if (addin != null && addin is ILegacyBatchManagement)
                {
                    return (addin as ILegacyBatchManagement).CreateNewBatch(sessionState, parentBatch);
                }
                else
                {
                    throw new InvalidOperationException(string.Format(stringTable.AddinDoesnTSupportLegacyBatches_FORMAT, transactionAbbr));
                }
            }
            finally
            {
                _RemoveTransactionServiceInfoFromWorkingSet(sessionState);
            }

        }

        private void LoadMetadata()
        {
            string dataFile = Path.Combine(SerializedTablePath, "TransactionService.dta");
            string schemaFile = Path.Combine(SerializedTablePath, "TransactionService.sch");

            ValidateMetadataFile(dataFile);
            ValidateMetadataFile(schemaFile);

            DataSet transactionServiceData = new DataSet();
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTD processing is prohibited and no resolver is set, so the metadata files cannot
            // pull in external entities or DTDs.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using (XmlReader schemaReader = XmlReader.Create(schemaFile, readerSettings))
            {
                transactionServiceData.ReadXmlSchema(schemaReader);
            }
            using (XmlReader dataReader = XmlReader.Create(dataFile, readerSettings))
            {
                transactionServiceData.ReadXml(dataReader, XmlReadMode.Auto);
            }
            // Only the first table of the dataset is used as the metadata table.
            _transactionServiceTable = transactionServiceData.Tables[0];
        }

        private static void ValidateMetadataFile(string fileName)
        {
            if (!File.Exists(fileName))
            {
                String errorMessage = String.Format(stringTable.MISSING_METADATA_ERROR_FORMAT, fileName);
                throw new MetadataException(errorMessage);
            }
        }

        private static string SerializedTablePath
        {
            get
            {
                return Path.Combine(PathRegistrar.ResolveUrl("tspath://accounting.applicationdata"), "MetaData");
            }
        }

        private static string GetTransactionTypeId(string transactionType)
        {
            // Single quotes are doubled so the abbreviation can sit inside the quoted filter
            // expression. A null abbreviation is searched for as an empty string.
            string escapedTransactionType = (transactionType ?? string.Empty).Replace("'", "''");
            DataRow[] drs = _transactionServiceTable.Select(String.Format("TransactionType = '{0}'", escapedTransactionType));
            // The match must be unique. Both a missing row and a duplicate row throw
            // MetadataException.
            if (drs.Length != 1)
            {
                String errorMessage = String.Format(stringTable.NO_METADATA_FOR_TRANSACTION_TYPE, transactionType, "GetTransactionId");
                throw new MetadataException(errorMessage);
            }
            return drs[0][TRANSACTION_SERVICE_ID].ToString();
        }

        private static DataRow GetTransactionRow(string id)
        {
            // The id is not escaped here. It comes from the metadata table itself through
            // GetTransactionTypeId, and a unique row is required again.
            DataRow[] drs = _transactionServiceTable.Select(String.Format("{0} = '{1}'", TRANSACTION_SERVICE_ID, id));
            if (drs.Length != 1)
            {
                String errorMessage = String.Format(stringTable.NO_METADATA_FOR_ID_FORMAT, id, "GetTransactionRow");
                throw new MetadataException(errorMessage);
            }
            return drs[0];
        }

        /// <summary>
        /// Gets a piece of information from a transaction service metadata row as a string.
        /// </summary>
        /// <param name="row">The metadata row.</param>
        /// <param name="infoType">The column name of the information.</param>
        /// <param name="infoRequired">True when a missing or empty value is an error.</param>
        /// <returns>The information as a string.</returns>
        private static string GetInformationFromRow(DataRow row, string infoType, bool infoRequired)
        {
            string info = null;
            // A DataRow cell is never null, because an empty cell holds DBNull, and
            // Convert.ToString turns that into an empty string. The required check therefore
            // catches it through Length == 0.
            if (row[infoType] != null)
            {
                info = Convert.ToString(row[infoType]);
            }

            if (infoRequired)
            {
                if (info == null || info.Length == 0)
                {
                    string transactionType = Convert.ToString(row[TRANSACTION_SERVICE_TRANSACTIONTYPE]);
                    String errorMessage = String.Format(stringTable.EMPTY_INFORMATION_FOR_TRANSACTION_FORMAT, infoType, transactionType, "GetInformatonFromRow");
                    throw new MetadataException(errorMessage);
                }
            }

            return info;
        }

        #endregion
    }
}
