/*
 * Creates A/R customers in a company data folder, after the constructor checks an API license.
 * Each public creation method first calls GetCustomerService, which opens a fresh data connection
 * and the Master.ARM and Master.ABM files, then builds a customer service over one ARM repository
 * and four A/B repositories. Each method then closes everything in a finally block through
 * CloseDataConnection. Data goes from the caller's ARCustomerCreationInfo through Converters into
 * a core ARCustomerAddress and back. The connection, file opener and service fields hold state
 * only for the span of one such call.
 */
using System;
using System.Linq;
using System.Data;
using System.Security;

using Sage.Data.ELNETIA;
using Sage.Logging;
using Sage.Activation;
using Sage.Configuration;
using Sage.MINOVIO.DataConnectionProvider;
using Sage.Business.ELNETIA;

using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.API_Entitlement;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;

namespace VelreLor.AR_API
{
    public sealed class ARCustomerCreator : IDisposable
    {
        /// <summary>
        /// These three fields are set by GetCustomerService and cleared by CloseDataConnection in
        /// the same public call's finally block, so they are null between calls and after Dispose.
        /// </summary>
        private ARCustomerAddressService m_ARCustomerService;
        private PervasiveFileOpener m_FileOpener;
        private DataConnectionProvider m_DataConnection;
        /// <summary>
        /// The folder and credentials are kept so each call can rebuild the connection from scratch
        /// rather than holding one open across calls.
        /// </summary>
        private readonly string m_DataFolder;
        private readonly string m_Username;
        private readonly SecureString m_Password;

        public ARCustomerCreator(string datafolder, string username, SecureString password, string apiLicense)
        {
            if (String.IsNullOrEmpty(datafolder))
                throw new ArgumentException("datafolder can not be empty");
            // Null credentials become an empty string and an empty SecureString, so the connection
            // provider is never handed null from these fields.
            if (username == null)
                username = "";
            if (password == null)
                password = new SecureString();

            m_DataFolder = datafolder;
            m_Username = username;
            m_Password = password;

            // A false result and any exception from the validator both reach the catch, including
            // the ArgumentException thrown just below. The catch clears the in-use mark before
            // rethrowing, and Dispose clears it on the normal path.
            try
            {
                if (!LicenseValidator.Validate("AR Create Customer", apiLicense))
                    throw new ArgumentException("License is not valid.");
            }
            catch (Exception)
            {
                LicenseValidator.ClearAPIObjectInUse();
                throw;
            }
        }

        /// <summary>
        /// Opens a named data file through the current file opener and returns its file number. Any
        /// status other than SUCCESS becomes a DataException carrying the opener's error text, and
        /// m_FileOpener must already be set by GetCustomerService.
        /// </summary>
        short OpenRequiredDataFile_ThrowError(string filename)
        {
            m_FileOpener.OpenDataFile(filename, false);
            if (m_FileOpener.GetStatus != PervasiveFileOpenerStatus.SUCCESS)
                throw new DataException(m_FileOpener.GetError);
            return m_FileOpener.GetFileNumber;
        }

        #region Customer Creation

        /// <summary>
        /// Initializes a customer creation object and links it to the A/B Parent entity.
        /// </summary>
        /// <param name="linkToABContact">The GUID generated for the AB company object being linked.</param>
        /// <returns>A customer creation object.</returns>
        public ARCustomerCreationInfo InitializeCustomerCreationInfo(Guid linkToABContact)
        {
            // An empty GUID means no A/B link, so the call goes to the parameterless overload,
            // which opens and closes its own connection. The finally below is not reached on this
            // path.
            if (linkToABContact == Guid.Empty)
                return InitializeCustomerCreationInfo();
            try
            {
                ARCustomerAddress _customer;
                GetCustomerService().InitializeCustomerFromAB(linkToABContact, out _customer);
                // The link is written onto the core object before conversion because
                // ConvertToAPI_ARCustomer passes ABCompanyID to the only constructor that sets it.
                // The GUID is stored in its default hyphenated string form.
                _customer.ABCompanyID = linkToABContact.ToString();
                return Converters.ConvertToAPI_ARCustomer(_customer);
            }
            finally { CloseDataConnection(); }
        }

        /// <summary>
        /// Initializes a customer creation object.
        /// </summary>
        /// <returns>A customer creation object.</returns>
        public ARCustomerCreationInfo InitializeCustomerCreationInfo()
        {
            // Fills a new customer with the service's defaults and returns them in API form; the
            // A/B link is whatever the service left on the core object.
            try
            {
                ARCustomerAddress _customer;
                GetCustomerService().InitializeCustomer(out _customer);
                return Converters.ConvertToAPI_ARCustomer(_customer);
            }
            finally { CloseDataConnection(); }
        }

        /// <summary>
        /// Creates a customer from the given customer creation object.
        /// 
        /// Throws a ConstraintException when a constraint has been violated for the creation request.
        /// </summary>
        /// <param name="customerToCreate">A customer creation object that is fully populated that represents the customer to be created.</param>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public void CreateCustomer(ARCustomerCreationInfo customerToCreate)
        {
            // The null check sits before the try block, so a null argument surfaces as
            // ArgumentException rather than being wrapped as a ConstraintException.
            if (customerToCreate == null)
                throw new ArgumentException("ARCustomer should not be null.  Use InitializeVendor first.");
            try
            {
                var _service = GetCustomerService();
                // The caller's object is converted to a core ARCustomerAddress, then handed to the
                // service along with a new task security service instance for this call.
                _service.CreateCustomer(Converters.ConvertToCore_ARCustomerAddress(customerToCreate), new TaskSecurityService() as ITaskSecurityService);
                
                LogMessage(LogSeverity.Info, "Created Customer: " + customerToCreate.Customer);
            }
            catch (Exception exc)
            {
                // Any failure from opening files, converting or creating is logged. It is then
                // rethrown carrying only the original message, so callers catch a single exception
                // type.
                LogMessage(LogSeverity.Error, "CreateCustomer failed: " + exc.Message);
                throw new ConstraintException(exc.Message); //throw every exception as a constraint exception
            }
            finally { CloseDataConnection(); }
        }

        /// <summary>
        /// Disposes any previous connection, then builds the connection from the stored credentials
        /// and a file opener from the session's folder and credentials. It then opens the two
        /// master files. A zero file number is treated as failure even after the status check
        /// passed. All four A/B repositories share the one ABM file number.
        /// </summary>
        private ARCustomerAddressService GetCustomerService()
        {
            if (m_DataConnection != null)
                m_DataConnection.Dispose();
            m_DataConnection = new DataConnectionProvider(m_Username, m_Password, m_DataFolder);
            m_DataConnection.EstablishConnection();

            var _session = ELNETIASessionFactory.GetELNETIASession();
            m_FileOpener = new PervasiveFileOpener(_session.CompanyDataFolder, _session.UserName, _session.Password, true);
            
            //Get ARM repo and file
            var _armFileNo = OpenRequiredDataFile_ThrowError("Master.ARM");
            if (_armFileNo == 0)
                throw new DataException("Unable to open ARM in data folder: " + m_DataFolder + " using the given credentials.");
            var _armRepo = new ARCustomerAddressRepository();
            _armRepo.OpenSession(m_DataFolder, _armFileNo);

            //Get ABM repo and file
            var _abmFileNo = OpenRequiredDataFile_ThrowError("Master.ABM");
            if (_abmFileNo == 0)
                throw new DataException("Unable to open ABM in data folder: " + m_DataFolder + " using the given credentials.");
            var _abmCo = new ABCompanyRepository();
            _abmCo.OpenSession(m_DataFolder, _abmFileNo);
            var _abmC = new ABContactRepository();
            _abmC.OpenSession(m_DataFolder, _abmFileNo);
            var _abmA = new ABAddressRepository();
            _abmA.OpenSession(m_DataFolder, _abmFileNo);
            var _abmGm = new ABGroupMemberRepository();
            _abmGm.OpenSession(m_DataFolder, _abmFileNo);

            m_ARCustomerService = new ARCustomerAddressService(_armRepo, _abmCo, _abmC, _abmA, _abmGm, new RepositoryUnitOfWork(m_DataFolder));
            return m_ARCustomerService;

        }

        /// <summary>
        /// Writes one entry through a log component created at run time, and logs nothing if that
        /// component comes back null. The empty catch means logging never throws, so a failed log
        /// inside CreateCustomer's catch can't replace the ConstraintException being raised.
        /// </summary>
        private static void LogMessage(LogSeverity ls, string sMessage)
        {
            try
            {
                // For Sage logging
                ILogEntry _elnetiaLog = ComponentFactory.CreateComponent<ILogEntry>(
                                        new ComponentActivationInfo("JallaNor.Logging.dll",
                                                                    "Sage.Logging.LogEntry",
                                                                    PathRegistrar.ResolveUrl("tspath://shared")));
                if (_elnetiaLog != null)
                {
                    _elnetiaLog.LogType = LogType.ELNETIA_LOG;
                    _elnetiaLog.Severity = ls;
                    _elnetiaLog.Message = sMessage;
                    _elnetiaLog.Task = "VelreLor.AR_API : CreateCustomer";
                    _elnetiaLog.Create();
                }
            }
            catch { }
            
        }

        /// <summary>
        /// Get a list of available ARCustomer types for use in a dropdown.
        /// </summary>
        /// <returns>A copy of a list of available ARCustomer types.</returns>
        public ARCustomerTypeList GetAvailableCustomerTypes()
        {
            string defaultValue;
            // The list and its default come straight from RepTermCodeWrapper for list number 345,
            // and no data connection is opened or closed here.
            var temp = RepTermCodeWrapper.GetCustomList(345, out defaultValue);
            return new ARCustomerTypeList(temp, defaultValue);
        }

        /// <summary>
        /// Releases the opened files, disposes the connection and drops the service, nulling each
        /// field. A second call, or Dispose after a public method, then does nothing more.
        /// </summary>
        private void CloseDataConnection()
        {
            if (m_FileOpener != null)
                m_FileOpener.ReleaseFiles();
            m_FileOpener = null;

            if (m_DataConnection != null)
                m_DataConnection.Dispose();
            m_DataConnection = null;

            m_ARCustomerService = null;
        }

        #endregion
        #region Dispose Pattern

        /// <summary>
        /// Releases all acquired resources associated with this class.
        /// </summary>
        public void Dispose()
        {
            // Closing first and then clearing the license in-use mark matches what the constructor
            // does when validation fails.
            CloseDataConnection();
            LicenseValidator.ClearAPIObjectInUse();
        }
        #endregion
    }

    internal class Converters
    {

        /// <summary>
        /// Starts from a core object given its defaults by the repository's Initialize, then
        /// overwrites the fields the API exposes, so unexposed fields keep those defaults. AutoText
        /// also takes the customer ID: a customer "C100" gets AutoText "C100".
        /// </summary>
        internal static ARCustomerAddress ConvertToCore_ARCustomerAddress(ARCustomerCreationInfo internalVendor)
        {
            var _coreVendor = new ARCustomerAddress();
            new ARCustomerAddressRepository().Initialize(_coreVendor);

            _coreVendor.Customer = internalVendor.Customer;
            _coreVendor.CustomerType = internalVendor.Type;
            _coreVendor.Name = internalVendor.Name;

            _coreVendor.Address1 = internalVendor.Address1;
            _coreVendor.Address2 = internalVendor.Address2;
            _coreVendor.City = internalVendor.City;
            _coreVendor.State = internalVendor.State;
            _coreVendor.ZIPCode = internalVendor.ZIPCode;

            _coreVendor.Telephone = internalVendor.Telephone;
            _coreVendor.Fax = internalVendor.Fax;
            _coreVendor.EmailAddress = internalVendor.EmailAddress;
            _coreVendor.ABCompanyID = internalVendor.ABCompanyID;
            _coreVendor.AutoText = internalVendor.Customer;
            return _coreVendor;
        }

        /// <summary>
        /// Copies the API-visible fields back; ABCompanyID goes through the internal constructor
        /// because its setter is private.
        /// </summary>
        internal static ARCustomerCreationInfo ConvertToAPI_ARCustomer(ARCustomerAddress apiCustomer)
        {
            var _internalApiVendor = new ARCustomerCreationInfo(apiCustomer.ABCompanyID)
            {
                Customer = apiCustomer.Customer,
                Type = apiCustomer.CustomerType,
                Name = apiCustomer.Name,
                Address1 = apiCustomer.Address1,
                Address2 = apiCustomer.Address2,
                City = apiCustomer.City,
                State = apiCustomer.State,
                ZIPCode = apiCustomer.ZIPCode,
                Telephone = apiCustomer.Telephone,
                Fax = apiCustomer.Fax,
                EmailAddress = apiCustomer.EmailAddress
            };

            return _internalApiVendor;
        }
    }
}
