using System;
using System.Collections.Generic;
using System.Data;
using System.Security;
using Sage.Data.ELNETIA;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.Accounting;
using VelreLor.AccountingCore;
using VelreLor.API_Entitlement;
using Sage.Business.ELNETIA;
using Sage.MINOVIO.ApplicationAccessor;
using Sage.MINOVIO.DataConnectionProvider;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces;
using Sage.Data.ELNETIA.Connect;
using Sage.Configuration;
using Sage.Activation;
using Sage.Logging;

namespace VelreLor.CN_API
{
    /// <summary>
    /// Messages returned by an Add Contract Item request.
    /// </summary>
    /// 
    public class ResponseMessages
    {
        /// <summary>
        /// warnings returned from the AddContractItem call
        /// </summary>
        public List<string> Warnings = new List<string>();

        /// <summary>
        /// returned by AddContractItem call. non-blank means that no item was created.
        /// </summary>
        public List<string> Errors = new List<string>();
    }

    /// <summary>
    /// Each instance of this class returns the Contract, ContractItem, and Description for a request
    /// </summary>
    public class ResponseContractItem
    {
        /// <summary>
        /// used to specify Contract 
        /// </summary>
        public string Contract;
        /// <summary>
        /// used to specify ContractItem
        /// </summary>
        public string ContractItem;
        /// <summary>
        /// Used for contract description
        /// </summary>
        public string Description;
    }
    /// <summary>
    ///Class for adding a contract item to the Contract Request module (CN) via the API .
    ///This class provides methods for adding a contract item and then getting the contract item
    ///that was just added.
    /// </summary>
    /// 
    public sealed class CNContractItemCreator : IDisposable
    {
        /// <summary>
        /// Constant representing the "PJ > Allow Change Request Contract Item Quick Add" security access item
        /// </summary>
        private const string SECURITY_ACCESS_QUICK_ADD = "PJ > Allow Change Request Contract Item Quick Add";

        #region Contract Status Constants

        /// <summary>
        /// Status values map to the custom descriptions 560 to 564 in GetStatusName, in this order.
        /// </summary>
        public const short CN_STATUS_PROPOSED = 1;
        public const short CN_STATUS_RELEASED = 2;
        public const short CN_STATUS_APPROVED = 3;
        public const short CN_STATUS_CLOSED = 4;
        public const short CN_STATUS_PAID_IN_FULL = 5;

        #endregion

        #region Contract Billing Type Constants

        /// <summary>
        /// BillingType validation treats CN_BILLING_TYPE_TO_MAX (5) as the highest valid value, so
        /// a new type added after it also needs that bound changed.
        /// </summary>
        public const short CN_BILLING_TYPE_PROGRESS_BILLING = 1;
        public const short CN_BILLING_TYPE_LUMP_SUM = 2;
        public const short CN_BILLING_TYPE_PRICE = 3;
        public const short CN_BILLING_TYPE_MATERIALS = 4;
        public const short CN_BILLING_TYPE_TO_MAX = 5;

        #endregion

        #region Origin Constants

        public const short CN_ORIGIN_ADD_CONTRACT_ITEM = 1;
        public const short CN_ORIGIN_CONVERT_JOB = 2;
        public const short CN_ORIGIN_CHANGE_MGMT_ACTIVITY = 3;
        #endregion

        /// <summary>
        /// This list is cleared at the start of every public call, so it holds messages only from
        /// the most recent call on this instance.
        /// </summary>
        public List<string> InformationalMessages = new List<string>();

        private readonly string m_datafolder;
        private readonly string m_username;
        private readonly SecureString m_password;
        /// <summary>
        /// These fields are shared by every call on the instance and reset by
        /// DisposeContractItemService, so one instance must not run calls at the same time.
        /// </summary>
        private PervasiveFileOpener m_fileOpener;
        private ARMasterRepository m_armRepository;
        private JCMasterRepository m_jcmRepository;





        /// <summary>
        /// initializes a new instance of the <see cref="CNContractItemCreator">CNContractItemCreator</see> class.
        /// </summary>
        /// <param name="datafolder">the company data folder path as supplied in the windows configuration utility for this client workstation</param>
        /// <param name="username">the operator username</param>
        /// <param name="password">the operator password</param>
        /// <param name="apiLicense">an activated license serial number in the format XXXXX-999-99999 where X are letters and 9 are numbers</param>
        /// <exception cref="ArgumentException"></exception>
        public CNContractItemCreator(string datafolder, string username, SecureString password, string apiLicense)
        {
            InformationalMessages.Clear();

            // check for parameter errors
            if (string.IsNullOrEmpty(datafolder))
            {
                throw new ArgumentException("The data folder cannot be empty. Enter a valid data folder.");
            }

            // The module check and the licence check run before any field is assigned. When either
            // one throws, no object is created and Dispose will never run.
            if (!ApplicationAccessor.IsApplicationInstalled("CN"))
            {
                throw new ArgumentException("The Contracts application is not installed.");
            }

            if (!LicenseValidator.Validate("CN Add Contract Item", apiLicense))
            {
                throw new ArgumentException("This license is not valid.");
            }

            // save the constructor parameters
            try
            {
                m_datafolder = datafolder;
                m_username = username;
                m_password = password;
            }
            catch
            {
                // When construction fails after the licence has been validated, the license is
                // released here, because Dispose will never be called on an object that was never
                // created.
                LicenseValidator.ClearAPIObjectInUse();
                throw;
            }
        }

        /// <summary>
        /// Releases the API license in use by this object.
        /// </summary>
        public void Dispose()
        {
            LicenseValidator.ClearAPIObjectInUse();
        }

        /// <summary>
        /// Adds a contract item to the Contract Request module
        /// </summary>
        /// <returns>a list of Add Contract Item error messages build with errors detected by the ELNETIA</returns>
        public ResponseMessages AddContractItem(
            CNContractItemCreationInfo contractItemToCreate)
        {
            ResponseMessages response = new ResponseMessages();
            InformationalMessages.Clear();

            // Each call opens and closes its own connection, so no connection stays open between
            // calls.
            using (var dataConnectionProvider = new DataConnectionProvider(m_username, m_password, m_datafolder))
            {
                dataConnectionProvider.EstablishConnection();
                // The session comes from the connection established just before it, so these two
                // lines must stay in this order.
                ELNETIASession session = ELNETIASessionFactory.GetELNETIASession();

                try
                {
                    // The descriptions are resolved after connecting, so log and error messages
                    // use the company's own terms for contract and item.
                    string contractDescription = RepTermCodeWrapper.ReplaceCustomDescriptions("<303I>");
                    string contractItemDescription = RepTermCodeWrapper.ReplaceCustomDescriptions("<303I> <304I>");

                    // check parameter types and null/empty refs
                    if (contractItemToCreate == null)
                    {
                        throw new ArgumentException("contractItemToCreate cannot be blank. Enter a valid value for contractItemToCreate.");
                    }

                    // check for required fields and trap all the exceptions here. Calls with bad values will never get passed to the API
                    // subsystem of the ELNETIA. This means that exceptions will be wrapped in a ConstraintException.
                    contractItemToCreate.CheckSizeLimits();

                    // try adding the contract item
                    CNContractItemService contractItemService = CreateContractItemService(session);
                    // The origin is always CN_ORIGIN_CHANGE_MGMT_ACTIVITY here, and the value in
                    // contractItemToCreate.Origin is not sent. The Status field is not sent
                    // either.
                    contractItemService.AddContractItem(contractItemToCreate.Contract, contractItemToCreate.ContractItem,
                        contractItemToCreate.Description, contractItemToCreate.Job, contractItemToCreate.Extra,
                        string.Empty, contractItemToCreate.BillingType, contractItemToCreate.Format, false, contractItemToCreate.UnitPrice, CN_ORIGIN_CHANGE_MGMT_ACTIVITY);

                    LogMessage(LogSeverity.INFORMATION, "AddContractItem: added " + contractDescription + " " + contractItemToCreate.Contract + " " + contractItemDescription + " " + contractItemToCreate.ContractItem);
                }
                catch (Exception e)
                {
                    LogMessage(LogSeverity.ERROR, "AddContractItem failed: " + e.Message);
                    // Every failure, including validation and licence errors, reaches the caller
                    // as a ConstraintException that carries only the message text. The original
                    // exception type and stack trace are lost.
                    throw new ConstraintException(e.Message);
                }
                finally
                {
                    // The repositories and open Pervasive files are always released, even when
                    // adding the item fails.
                    DisposeContractItemService();
                }
            }

            // When the method returns, the response is always empty, because every failure is
            // thrown instead of being added to Errors.
            return response;
        }

        /// <summary>
        /// Retrieves the set of contract items for a contract.
        /// </summary>
        /// <param name="contract">the contract ID</param>
        /// <returns>A list of CN ResponseContractItems</returns>
        public List<ResponseContractItem> GetContractItems(string contract)
        {
            List<ResponseContractItem> response = new List<ResponseContractItem>();
            InformationalMessages.Clear();

            using (var dataConnectionProvider = new DataConnectionProvider(m_username, m_password, m_datafolder))
            {
                dataConnectionProvider.EstablishConnection();
                ELNETIASession session = ELNETIASessionFactory.GetELNETIASession();

                try
                {
                    string contractDescription = RepTermCodeWrapper.ReplaceCustomDescriptions("<303I>");
                    string contractItemDescription = RepTermCodeWrapper.ReplaceCustomDescriptions("<303I> <304I>");

                    // check for required fields
                    if (string.IsNullOrEmpty(contract))
                    {
                        // Nothing is logged on this path, unlike in AddContractItem.
                        throw new ArgumentException("You must enter a " + contractDescription + " ID");
                    }

                    // get the contract item(s)
                    FormattingService formattingService = new FormattingService(session.CompanyDataFolder, session.UserName, session.Password);

                    if (formattingService == null)
                    {
                        throw new ArgumentException("problem creating formatting service");
                    }

                    // validate that the contract ID is not too long for the field before formatting it.
                    // The formatter does not validate that the formatted value actually fits into the original field.
                    ValidateStringField(
                        contractDescription,
                        contract,
                        RepTermCodeWrapper.GetFieldWidth(303, 0));

                    // The raw ID is formatted with the contract field's mask before the lookup,
                    // because stored contract IDs are held in their formatted form.
                    contract = formattingService.FormatText(303, 0, contract);

                    CNContractItemService service = CreateContractItemService(session);
                    // If the contract has no items, an empty list is returned and no exception is
                    // thrown.
                    foreach (CNContractItem item in service.GetContractItems(contract))
                    {
                        ResponseContractItem ci = new ResponseContractItem();
                        ci.Contract = item.Contract;
                        ci.ContractItem = item.ContractItem;
                        ci.Description = item.Description;
                        response.Add(ci);
                    }
                }
                catch (Exception e)
                {
                    throw new ConstraintException(e.Message);
                }
                finally
                {
                    DisposeContractItemService();
                }
            }

            return response;
        }




        /// <summary>
        /// Provides a public method to get the contract status field description
        /// </summary>
        /// <param name="statusValue">
        /// The request status value
        /// </param>
        /// <returns>
        /// The request status description
        /// </returns>
        public string GetStatusName(short statusValue)
        {
            string statusName = string.Empty;
            InformationalMessages.Clear();

            using (var dataConnectionProvider = new DataConnectionProvider(m_username, m_password, m_datafolder))
            {
                dataConnectionProvider.EstablishConnection();
                try
                {
                    // The file opener is created only so that custom descriptions can be resolved,
                    // and it is released in the finally block even after a case returns.
                    m_fileOpener = new PervasiveFileOpener(true);

                    switch (statusValue)
                    {
                        case CN_STATUS_PROPOSED:
                            return RepTermCodeWrapper.ReplaceCustomDescriptions("<560I>");

                        case CN_STATUS_RELEASED:
                            return RepTermCodeWrapper.ReplaceCustomDescriptions("<561I>");

                        case CN_STATUS_APPROVED:
                            return RepTermCodeWrapper.ReplaceCustomDescriptions("<562I>");

                        case CN_STATUS_CLOSED:
                            return RepTermCodeWrapper.ReplaceCustomDescriptions("<563I>");

                        case CN_STATUS_PAID_IN_FULL:
                            return RepTermCodeWrapper.ReplaceCustomDescriptions("<564I>");
                    }
                }
                finally
                {
                    if (m_fileOpener != null)
                    {
                        m_fileOpener.ReleaseFiles();
                        m_fileOpener = null;
                    }
                }
            }

            // Any status outside 1 to 5 returns an empty string without an exception.
            return statusName;
        }

        /// <summary>
        /// Provides a public method to get the contract billing type field description
        /// </summary>
        /// <param name="billingTypeValue">
        /// The request billing type value
        /// </param>
        /// <returns>
        /// The request billing type description
        /// </returns>
        public string GetBillingTypeName(short billingTypeValue)
        {
            string billingTypeName = string.Empty;
            InformationalMessages.Clear();

            switch (billingTypeValue)
            {
                case CN_BILLING_TYPE_PROGRESS_BILLING:
                    return "Progress Billing";

                case CN_BILLING_TYPE_LUMP_SUM:
                    return "Lump Sum";

                case CN_BILLING_TYPE_PRICE:
                    return "Unit Price";

                case CN_BILLING_TYPE_MATERIALS:
                    return "Time & Materials";

                case CN_BILLING_TYPE_TO_MAX:
                    return "Cost Plus To Maximum";
            }

            // Any billing type outside 1 to 5 returns an empty string. These names are fixed
            // English text, not custom descriptions.
            return billingTypeName;
        }


        /// <summary>
        /// Creates the contract item service
        /// </summary>
        /// <returns>A CN item service</returns>
        private CNContractItemService CreateContractItemService(ELNETIASession session)
        {
            // Open the Master.JCM file
            m_fileOpener = new PervasiveFileOpener(true);
            // The files must be opened in this order. Each repository uses the file number of the
            // file opened just before it, so Master.JCM feeds three repositories and Active.CNC
            // feeds two.
            m_fileOpener.OpenDataFile("Master.JCM", false);

            if (m_fileOpener.GetStatus != PervasiveFileOpenerStatus.ReadSuccessful)
            {
                // If a file fails to open, the method throws before the service is built. The
                // caller's finally block still releases any files and repositories already opened.
                throw new DataException(m_fileOpener.GetError);
            }

            short jcmFileNumber = m_fileOpener.GetFileNumber;

            // Create the JC master repository
            m_jcmRepository = new JCMasterRepository();
            m_jcmRepository.OpenSession(session.CompanyDataFolder, jcmFileNumber);

            // Create the JC extras repository
            JCJobExtraRepository jcJobExtraRepository = new JCJobExtraRepository();
            jcJobExtraRepository.OpenSession(session.CompanyDataFolder, jcmFileNumber);

            // Create the JC all fields repository
            JobAllFieldsRepository jcJobAllFieldsRepository = new JobAllFieldsRepository();
            jcJobAllFieldsRepository.OpenSession(session.CompanyDataFolder, jcmFileNumber);

            // Open the Active.CNC file
            m_fileOpener.OpenDataFile("Active.CNC", false);

            if (m_fileOpener.GetStatus != PervasiveFileOpenerStatus.ReadSuccessful)
            {
                throw new DataException(m_fileOpener.GetError);
            }

            short cntFileNumber = m_fileOpener.GetFileNumber;

            // Create the CN contract repository
            CNContractRepository cnContractRepository = new CNContractRepository();
            cnContractRepository.OpenSession(session.CompanyDataFolder, cntFileNumber);

            // Create the CN contract item repository
            CNContractItemRepository cnContractItemRepository = new CNContractItemRepository();
            cnContractItemRepository.OpenSession(session.CompanyDataFolder, cntFileNumber);

            // Open the Active.CNA file
            m_fileOpener.OpenDataFile("Active.CNA", false);

            if (m_fileOpener.GetStatus != PervasiveFileOpenerStatus.ReadSuccessful)
            {
                throw new DataException(m_fileOpener.GetError);
            }

            short cnaFileNumber = m_fileOpener.GetFileNumber;

            // Create the CN contract item derived repository
            CNContractItemDerivedRepository cnContractItemDerivedRepository = new CNContractItemDerivedRepository();
            cnContractItemDerivedRepository.OpenSession(session.CompanyDataFolder, cnaFileNumber);

            // Open the Master.ARM file
            m_fileOpener.OpenDataFile("Master.ARM", false);

            if (m_fileOpener.GetStatus != PervasiveFileOpenerStatus.ReadSuccessful)
            {
                throw new DataException(m_fileOpener.GetError);
            }

            short armFileNumber = m_fileOpener.GetFileNumber;

            // Create the AR master repository
            m_armRepository = new ARMasterRepository();
            m_armRepository.OpenSession(session.CompanyDataFolder, armFileNumber);

            // Create the CN contract item service
            CNContractItemService cnContractItemService = new CNContractItemService(m_jcmRepository, jcJobExtraRepository, jcJobAllFieldsRepository, cnContractRepository, cnContractItemRepository, cnContractItemDerivedRepository, m_armRepository);

            return cnContractItemService;
        }

        /// <summary>
        /// Frees all repositories used to make CN calls.
        /// </summary>
        private void DisposeContractItemService()
        {
            // Only the AR and JC master repositories are kept in fields and disposed here. The
            // other repositories are released only through m_fileOpener.ReleaseFiles.
            if (m_armRepository != null)
            {
                m_armRepository.Dispose();
                m_armRepository = null;
            }

            if (m_jcmRepository != null)
            {
                m_jcmRepository.Dispose();
                m_jcmRepository = null;
            }

            if (m_fileOpener != null)
            {
                m_fileOpener.ReleaseFiles();
                m_fileOpener = null;
            }
        }

        /// <summary>
        /// Logs a message in the ELNETIA trace log
        /// </summary>
        /// <param name="logSeverityType">the log type - informational, warning, error, fatal</param>
        /// <param name="sMessage">the message to write</param>
        private static void LogMessage(LogSeverity logSeverityType, string sMessage)
        {
            try
            {
                ILogEntry logEntry = ComponentFactory.CreateComponent<ILogEntry>(new ComponentActivationInfo("JallaNor.Logging.dll", "Sage.Logging.LogEntry", PathRegistrar.ResolveUrl("tspath://shared")));

                if (logEntry != null)
                {
                    logEntry.LogType = LogType.TRACE;
                    logEntry.Severity = logSeverityType;
                    logEntry.Message = sMessage;
                    // The message is written to the log only when Task names a software component
                    // that is being monitored.
                    logEntry.Task = "VelreLor.CN_API";  // the logger only generates the log entry if property Task specifies the name of a software component to be monitored.
                    logEntry.Create();
                }
            }
            catch (Exception)
            {
                // we don't care if logging doesn't work.
            }
        }

        /// <summary>
        /// Validates individual string fields that could exceed the database size
        /// </summary>
        /// <param name="name">the field name - used in the exception message</param>
        /// <param name="value">the field value</param>
        /// <param name="limit">the size to test against</param>
        public static void ValidateStringField(string name, string value, int limit)
        {

            // Null or empty values always pass. Length is measured in characters, so a
            // 31-character value fails when the limit is 30.
            if (!string.IsNullOrEmpty(value) && value.Length > limit)
            {
                throw new ArgumentException(name + " cannot be more than " + limit + " characters. Enter a valid value.");
            }
        }

        /// <summary>
        /// Validates individual double fields against upper, lower limits and checks the number of post decimal digits sent
        /// </summary>
        /// <param name="name">the field name - used in the exception message</param>
        /// <param name="value">the field value</param>
        /// <param name="upperLimit">the maximum allowed value of value</param>
        /// <param name="lowerLimit">the minimum allowed value of value</param>
        /// <param name="precisionLimit">the number of digits after the decimal point the double should be limited to. Entering 0 means the value is expected to be an integer.</param>
        public static void ValidateDoubleField(string name, double value, double upperLimit, double lowerLimit, short precisionLimit)
        {
            if (value > upperLimit)
            {
                throw new ArgumentException("The value of " + name + " cannot be more than " + upperLimit + ". Enter a valid value.");
            }
            if (value < lowerLimit)
            {
                throw new ArgumentException("The value of " + name + " cannot be less than " + lowerLimit + ". Enter a valid value.");
            }
            // A negative precisionLimit skips the decimal check completely.
            if (precisionLimit >= 0)
            {
                // Convert.ToString uses the current culture. Where the decimal separator is a
                // comma, no "." is found, so the decimal count is 0 and the precision check never
                // fails.
                string adouble = Convert.ToString(value);

                // get the number of digits past the decimal point
                int lastDigit = adouble.Contains(".") ? adouble.LastIndexOf(".") : 0;
                // The decimals are counted from the shortest round-trip string. For example, 1.25
                // gives "1.25", which has 2 decimals. A value shown in exponent form, such as
                // 1E-05, contains no "." and counts as 0 decimals.
                int numPostDecimal = adouble.Contains(".") ? adouble.Length - lastDigit - 1 : 0;

                if (numPostDecimal > precisionLimit)
                {
                    throw new ArgumentException(precisionLimit == 0 ? "The value of " + name + " must be an integer (no decimal places). Enter a valid value." :
                        "The value of " + name + " cannot have more than " + precisionLimit + " digits after the decimal point. Enter a valid value.");
                }
            }
        }
    }
}
