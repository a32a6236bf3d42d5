/*
 * Creates job cost codes and their categories, or checks whether they are valid, through a JC cost
 * code service resolved from a Unity container. The constructor stores the credentials and
 * validates the API license. Each public operation opens a fresh Pervasive connection through
 * GetCostCodeService and calls the service. It copies the service's error, warning and information
 * messages into a ResponseMessages and InformationalMessage, and logs the outcome to the database.
 * Any exception is logged and rethrown as a ConstraintException. The two create methods close the
 * connection in a finally block, while the two test methods leave it open until the next call or
 * Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;
using Sage.Activation;
using Sage.Configuration;
using VelreLor.Accounting;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.API_Entitlement;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.DatabaseConnection.Pervasive;
using VelreLor.AccountingServices.Services.JC;
using VelreLor.AccountingServiceConfiguration;
using VelreLor.AcctgInfrastructure.Services;
using Sage.Data.ELNETIA.Transactional;
using Sage.Logging;
using VelreLor.AcctgInfrastructure.Interfaces.Service_Interfaces;
using Microsoft.Practices.Unity;
using Sage.MINOVIO.ApplicationAccessor;

namespace VelreLor.JC_API
{
    public sealed class JCCostCodeCreator : IDisposable
    {
        /// <summary>
        /// Set by GetCostCodeService and cleared by CloseDataConnection; the public methods read
        /// the service's message lists from this field after each call.
        /// </summary>
        private JCCostCodeService m_JCCostCodeService;
        /// <summary>
        /// Owned by this instance: disposed and set to null in CloseDataConnection, so at most one
        /// connection is open per instance.
        /// </summary>
        private IPervasiveConnect pervasiveConnect;
        /// <summary>
        /// Replaced with an empty list at the start of both create methods, but not by the test
        /// methods, so after a test call it may still hold an earlier call's messages.
        /// </summary>
        public IList<string> InformationalMessage;

        /// <summary>
        /// Both lists start empty, so a caller gets empty lists rather than null unless the
        /// service's messages replace them.
        /// </summary>
        public class ResponseMessages
        {
            public List<string> Warnings = new List<string>();
            public List<string> Errors = new List<string>();
        }

        /// <summary>
        /// Sets custom description if CustomDescRepository is sent
        /// </summary>
        public ICustomDescriptionsRepository CustomDescRepository;

        /// <summary>
        /// Kept so that every GetCostCodeService call can build a new connection from the same
        /// credentials.
        /// </summary>
        private readonly string m_DataFolder;
        private readonly string m_Username;
        private readonly SecureString m_Password;
        /// <summary>
        /// Cache for CostCodeCustDesc; filled on the first read that finds a repository.
        /// </summary>
        private string _ccCustDesc;

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="datafolder"></param>
        /// <param name="username"></param>
        /// <param name="password">SecureString</param>
        /// <param name="apiLicense"></param>
        public JCCostCodeCreator(string datafolder, string username, SecureString password, string apiLicense)
        {
            // Null or empty datafolder is rejected, while a null username or password is
            // normalized to an empty value instead.
            if (String.IsNullOrEmpty(datafolder))
            {
                throw new ArgumentException("datafolder can not be empty");
            }

            if (username == null)
            {
                username = "";
            }

            if (password == null)
            {
                password = new SecureString();
            }

            m_DataFolder = datafolder;
            m_Username = username;
            m_Password = password;

            // Validate license.
            try
            {
                // A false result is turned into an ArgumentException inside the try, so it also
                // passes through the catch below.
                var status = LicenseValidator.Validate("JC Create Cost Code", apiLicense);
                if (!status)
                {
                    throw new ArgumentException("License is not valid.");
                }
            }
            catch (Exception)
            {
                // Clears the in-use mark before rethrowing, so a failed construction does not
                // leave it set; the bare throw keeps the original stack trace.
                LicenseValidator.ClearAPIObjectInUse();
                throw;
            }
        }

        /// <summary>
        /// Copies the secure string into an unmanaged Unicode buffer, reads it into a managed
        /// string, then zeroes and frees the buffer.
        /// </summary>
        private string ConvertToUnsecureString(SecureString securePassword)
        {
            var unmanagedString = Marshal.SecureStringToGlobalAllocUnicode(securePassword);
            var result = Marshal.PtrToStringUni(unmanagedString);
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedString);

            return result;
        }

        private JCCostCodeService GetCostCodeService()
        {
            // Closing first means a repeated call never leaves an earlier connection or service
            // instance behind.
            CloseDataConnection();
            pervasiveConnect = new PervasiveConnect(m_Username, m_Password, m_DataFolder);
            // The connection is already created when this check fails, so it stays open until
            // CloseDataConnection runs.
            if (ApplicationAccessor.IsApplicationInstalled("JC"))
            {
                IUnityContainer iUnityContainer = new UnityContainer();
                iUnityContainer.RegisterInstance(pervasiveConnect);
                // The data folder is registered with a read-only cursor mode.
                iUnityContainer.RegisterInstance<IVirtualDataFolder>(new DataFolder(m_DataFolder, CursorMode.ReadOnly, String.Empty, String.Empty));
                ServiceConfiguration.JCCostCodeService(iUnityContainer);
                // The as cast yields null if the resolved implementation is not a
                // JCCostCodeService; callers then fail on their next member access, which their
                // catch turns into a ConstraintException.
                m_JCCostCodeService =
                    iUnityContainer.Resolve<IJCCostCodeService>() as
                        JCCostCodeService;
            }
            else
            {
                throw new Exception("Job Cost is not installed.");
            }
            return m_JCCostCodeService;
        }

        public string CostCodeCustDesc
        {
            get
            {
                // Once a non-empty value is cached the repository is not asked again. With no
                // repository this returns null, which string concatenation in the log messages
                // treats as empty text.
                if (String.IsNullOrEmpty(_ccCustDesc) && CustomDescRepository != null)
                {
                    _ccCustDesc = CustomDescRepository.ReplaceCustomDescriptions("[" + 18 + "F]");
                }
                return _ccCustDesc;
            }
        }

        public ResponseMessages CreateCostCodeAndCategory(JCCostCodeCreationInfo costCodeCategoryToCreate)
        {
            var response = new ResponseMessages();
            response.Warnings = new List<string>();
            response.Errors = new List<string>();
            // Reset so that messages from an earlier call are not returned for this one.
            InformationalMessage = new List<string>();

            try
            {
                if (costCodeCategoryToCreate == null)
                    throw new Exception("Cost code/category cannot be null");

                // Keys are copied to locals because the service takes them by ref and may change
                // them; changed values are not written back to the input object.
                var jobKey = costCodeCategoryToCreate.Job;
                var extraKey = costCodeCategoryToCreate.Extra;
                var costCodeKey = costCodeCategoryToCreate.CostCode;
                var task = new TaskSecurityService();

                // GetCostCodeService must run first because it sets m_JCCostCodeService, which the
                // following lines read.
                GetCostCodeService().CreateCostCodeAndCategory(ref jobKey, ref extraKey, ref costCodeKey, costCodeCategoryToCreate.Category, task);

                // These copies are replaced again by GetMessagesAndCloseDataConnection in the
                // finally block.
                if (m_JCCostCodeService.ErrorMessages != null)
                    response.Errors = m_JCCostCodeService.ErrorMessages.ToList();
                if (m_JCCostCodeService.WarningMessages != null)
                    response.Warnings = m_JCCostCodeService.WarningMessages.ToList();
                if (m_JCCostCodeService.InformationMessages != null)
                    InformationalMessage = m_JCCostCodeService.InformationMessages;

                // Success is logged whenever the service returns without throwing, even if it
                // reported error messages.
                LogMessage(LogSeverity.Success, "Create " + CostCodeCustDesc + " and Category:  " + CostCodeCustDesc + " '"
                    + costCodeCategoryToCreate.CostCode + "' and Category: '" + costCodeCategoryToCreate.Category + "'"
                    , "Create " + CostCodeCustDesc + " and Category");

            }
            catch (Exception exc)
            {
                LogMessage(LogSeverity.Error, "Create " + CostCodeCustDesc + " and Category failed: " + exc.Message, "Create " + CostCodeCustDesc + " and Category");
                // Only the message is carried over; the original exception type and stack are not
                // attached. The finally block still runs and closes the connection before this
                // propagates.
                throw new ConstraintException(exc.Message);
            }
            finally
            {
                // Runs on both success and failure; on failure its result is discarded because the
                // exception propagates.
                response = GetMessagesAndCloseDataConnection(response);
            }

            return response;
        }

        /// <summary>
        /// Messages must be read here before CloseDataConnection sets the service field to null.
        /// </summary>
        private ResponseMessages GetMessagesAndCloseDataConnection(ResponseMessages inMessages)
        {
            ResponseMessages returnResposeMessages = inMessages;
            if (m_JCCostCodeService != null)
            {

                // Copies the lists without null checks, unlike the guarded copies in the callers.
                returnResposeMessages.Errors = m_JCCostCodeService.ErrorMessages.ToList();
                returnResposeMessages.Warnings = m_JCCostCodeService.WarningMessages.ToList();
                InformationalMessage = m_JCCostCodeService.InformationMessages;
            }
            CloseDataConnection();

            return returnResposeMessages;

        }

        /// <summary>
        /// Can be called repeatedly; a second call finds both fields null and does nothing.
        /// </summary>
        private void CloseDataConnection()
        {
            if (pervasiveConnect != null)
            {
                pervasiveConnect.Dispose();
                pervasiveConnect = null;
            }
            if (m_JCCostCodeService != null)
            {
                m_JCCostCodeService = null;
            }
        }

        /// <summary>
        /// Used by change mgmt team to test for valid Cost Code and Category
        /// </summary>
        /// <param name="costCodeCategoryToCreate"></param>
        /// <returns></returns>
        public ResponseMessages TestChangeMgmtGetValidCostCodeCat(JCCostCodeCreationInfo costCodeCategoryToCreate)
        {
            // No finally block here, so the connection opened below stays open until the next
            // GetCostCodeService call or Dispose.
            var response = new ResponseMessages();
            // Passed to the service by ref, but its contents are not returned to the caller.
            IList<string> CreatedCostCodeCategory = new List<string>();

            try
            {
                if (costCodeCategoryToCreate == null)
                    throw new Exception("Cost code/category cannot be null");

                var jobKey = costCodeCategoryToCreate.Job;
                var extraKey = costCodeCategoryToCreate.Extra;
                var costCodeKey = costCodeCategoryToCreate.CostCode;

                JCCostCodeService jccc = GetCostCodeService();
                jccc.GetValidCategory(ref jobKey, ref extraKey, ref costCodeKey, costCodeCategoryToCreate.Category, ref CreatedCostCodeCategory, false);

                if (m_JCCostCodeService.ErrorMessages != null)
                    response.Errors = m_JCCostCodeService.ErrorMessages.ToList();
                if (m_JCCostCodeService.WarningMessages != null)
                    response.Warnings = m_JCCostCodeService.WarningMessages.ToList();
                if (m_JCCostCodeService.InformationMessages != null)
                    InformationalMessage = m_JCCostCodeService.InformationMessages;

                LogMessage(LogSeverity.Success, "Create " + CostCodeCustDesc + " and Category:  " + CostCodeCustDesc + " '"
                    + costCodeCategoryToCreate.CostCode + "' and Category: '" + costCodeCategoryToCreate.Category + "'"
                    , "Create " + CostCodeCustDesc + " and Category");
            }
            catch (Exception exc)
            {
                LogMessage(LogSeverity.Error, "Create " + CostCodeCustDesc + " and Category failed: " + exc.Message, "Create " + CostCodeCustDesc + " and Category");
                throw new ConstraintException(exc.Message);
            }

            return response;
        }

        /// <summary>
        /// Used by Change Mgmt team to test if cost code is valid.
        /// </summary>
        /// <param name="costCodeToCreate"></param>
        /// <returns></returns>
        public ResponseMessages TestChangeMgmtGetValidCostCode(JCCostCodeCreationInfo costCodeToCreate)
        {
            // Like the category test, this leaves the connection open and does not reset
            // InformationalMessage.
            var response = new ResponseMessages();
            IList<string> CreatedCostCode = new List<string>();

            try
            {
                if (costCodeToCreate == null)
                    throw new Exception("Cost code/category cannot be null");

                var jobKey = costCodeToCreate.Job;
                var extraKey = costCodeToCreate.Extra;

                JCCostCodeService jccc = GetCostCodeService();
                // Only job and extra are passed by ref; the cost code goes in by value and the
                // category is not used.
                jccc.GetValidCostCode(ref jobKey, ref extraKey, costCodeToCreate.CostCode, ref CreatedCostCode, false);

                if (m_JCCostCodeService.ErrorMessages != null)
                    response.Errors = m_JCCostCodeService.ErrorMessages.ToList();
                if (m_JCCostCodeService.WarningMessages != null)
                    response.Warnings = m_JCCostCodeService.WarningMessages.ToList();
                if (m_JCCostCodeService.InformationMessages != null)
                    InformationalMessage = m_JCCostCodeService.InformationMessages;

                LogMessage(LogSeverity.Success, "Create " + CostCodeCustDesc + " and Category:  " + CostCodeCustDesc + " '"
                    + costCodeToCreate.CostCode + "'"
                    , "Create " + CostCodeCustDesc + " and Category");
            }
            catch (Exception exc)
            {
                LogMessage(LogSeverity.Error, "Create " + CostCodeCustDesc + " and Category failed: " + exc.Message, "Create " + CostCodeCustDesc + " and Category");
                throw new ConstraintException(exc.Message);
            }

            return response;

        }

        /// <summary>
        /// Unlike CreateCostCodeAndCategory, no messages are copied inside the try; the response
        /// gets them only from the finally block.
        /// </summary>
        public ResponseMessages CreateCostCode(JCCostCodeCreationInfo costCodeToCreate)
        {
            var response = new ResponseMessages();
            response.Warnings = new List<string>();
            response.Errors = new List<string>();
            InformationalMessage = new List<string>();

            try
            {
                if (costCodeToCreate == null)
                    throw new Exception("Cost code cannot be null");

                var jobKey = costCodeToCreate.Job;
                var extraKey = costCodeToCreate.Extra;
                var task = new TaskSecurityService();

                // Category and CostCodeDesc from the input are not passed to the service.
                GetCostCodeService().CreateCostCode(ref jobKey, ref extraKey, costCodeToCreate.CostCode, task);
                LogMessage(LogSeverity.Success, "Create " + CostCodeCustDesc + ": " + costCodeToCreate.CostCode,
                    "Create " + CostCodeCustDesc);
            }
            catch (Exception exc)
            {
                LogMessage(LogSeverity.Error, "Create " + CostCodeCustDesc + " failed: " + exc.Message, "Create " + CostCodeCustDesc);
                throw new ConstraintException(exc.Message);
            }
            finally
            {
                response = GetMessagesAndCloseDataConnection(response);
            }

            return response;
        }

        /// <summary>
        /// A new log entry component is created for each message, and every failure is swallowed,
        /// so logging cannot replace the operation's own result or exception.
        /// </summary>
        private static void LogMessage(LogSeverity logSeverityType, String sMessage, String creationMethod)
        {
            try
            {
                var lo = ComponentFactory.CreateComponent<ILogEntry>(new ComponentActivationInfo("JallaNor.Logging.dll", "Sage.Logging.LogEntry", PathRegistrar.ResolveUrl("tspath://shared")));
                if (lo != null)
                {
                    lo.LogType = LogType.Database;
                    lo.Severity = logSeverityType;
                    lo.Message = sMessage;
                    lo.Task = "VelreLor.JC_API : " + creationMethod;
                    lo.Create();
                }
            }
            catch
            {
                // Ignore exceptions.
            }
        }

        /// <summary>
        /// Clear object usage eritlement and closes the database connection.
        /// </summary>
        public void Dispose()
        {
            // Closes the connection before clearing the license's in-use mark.
            CloseDataConnection();

            // Clear object usage.
            LicenseValidator.ClearAPIObjectInUse();
        }
    }
}
