using System;
using System.Diagnostics;
using System.Globalization;
using System.Security;
using AdminUI.Services.Interfaces;
using Sage.Business.Security;
using Sage.CommandLine;
using Sage.Configuration;
using Sage.Environment;
using Sage.SQL;

namespace AdminUI.Services
{
    /// <summary>
    /// Services to access or set environment settings.
    /// </summary>
    public class EnvironmentService : IEnvironmentService
    {
        /// <summary>
        /// Gets the location of the application data folder type.
        /// </summary>
        public string AccountingAppDataFolder => Paths.Accounting.ApplicationDataFolder;

        /// <summary>
        /// Gets the path to the shared accounting files for the local system.
        /// </summary>
        public string AccountingSharedFolder => Paths.Accounting.WorkstationFolder;

        /// <summary>
        /// Determines if Security setup and restrictions are enforced on the system.
        /// </summary>
        /// <returns>If security is setup and enabled.</returns>
        public bool IsSecurityEnabled()
        {
            // Delegates entirely to SecurityServices, and no result is cached here.
            return SecurityServices.EnforceSecurityRestrictions();
        }

        /// <summary>
        /// Check sql environment.
        /// </summary>
        public static void CheckSQLEnvironment()
        {
            // Switches the machine to the high-performance power plan whenever it is not already
            // active. The notice goes to the console only.
            if (!Sage.SQL.Server.Power.IsPlanHighPerformance())
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Properties.Resources.SystemNotRunAsHighPerformanceMessage));
                Sage.SQL.Server.Power.SetPlanToHighPerformance();
            }
        }

        /// <summary>
        /// Determines if the OS version of the local system is valid for SQL Server.
        /// </summary>
        /// <returns>Boolean value if OS is valid acceptable version for SQl Server.</returns>
        public bool IsValidSQLServerOS()
        {
            if (!OSVersion.IsAcceptableVersion(OSVersion.CodeBaseVersions.AcceptableSQLServerOS))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Validate user account login account password parameters.
        /// </summary>
        /// <param name="username">User account username.</param>
        /// <param name="password">User account password.</param>
        /// <returns>Boolean value of user account is valid for security.</returns>
        public Tuple<bool, string> ValidateLogOn(string username, SecureString password)
        {
            if (string.IsNullOrWhiteSpace(username) || password == null || password.Length == 0)
            {
                // Blank input is rejected before any session is retrieved or any credentials are
                // checked. A whitespace-only username counts as blank.
                return new Tuple<bool, string>(false, "Username and password cannot be blank");
            }

            // The SecureString is passed by reference, and ownership and disposal stay with the
            // caller.
            UserServices userServices = new UserServices() { SessionInfo = Sage.Business.Security.SecuritySetup.RetrieveSession(), UserIdentifier = username, ClearTextPassword = password};
            if (userServices.ValidateCredentials(UserServices.AuthenticationIdentifier.User, false))
            {
                // The role is checked only after the credentials pass, so a wrong password never
                // reports the role result. The role name must match "Application Administrator".
                if (!SecurityServices.UserIsRoleMember(username, "Application Administrator"))
                {
                    return new Tuple<bool, string>(false, string.Format(CultureInfo.CurrentCulture, "User \"{0}\" does not have the Application Administrator role", username));
                }

                // Item2 is empty on success and holds a user-facing message on failure.
                return new Tuple<bool, string>(true, string.Empty);
            }

            return new Tuple<bool, string>(false, GetLoginErrorMessage(userServices.GetLastAuthenticationError()));
        }

        /// <summary>
        /// Gets the registry value or default if value does not exist.
        /// </summary>
        /// <param name="keyName">Registry key.</param>
        /// <param name="valueName">Registry key value name.</param>
        /// <param name="defaultValue">Default value if registry values does not exist.</param>
        /// <returns>Registry value or default value is value does not exist.</returns>
        public object GetRegistryValue(string keyName, string valueName, object defaultValue)
        {
            // Registry.GetValue returns null when the key is missing and defaultValue when only
            // the value is missing. Both cases end up returning defaultValue. keyName must start
            // with a valid root such as HKEY_LOCAL_MACHINE, or ArgumentException is thrown.
            object regValue = Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);

            if (regValue == null)
            {
                return defaultValue;
            }

            return regValue;
        }

        /// <summary>
        /// Sets the registry value for the supplied key name and value name.
        /// </summary>
        /// <param name="keyName">Key name for the registry to update.</param>
        /// <param name="valueName">Value name of the registry to update.</param>
        /// <param name="value">Value to set to the registry key and value name.</param>
        public void SetRegistryValue(string keyName, string valueName, object value)
        {
            // Registry.SetValue creates the key if it is missing. The registry type is inferred
            // from the .NET type: int becomes REG_DWORD and string becomes REG_SZ.
            Microsoft.Win32.Registry.SetValue(keyName, valueName, value);
        }

        /// <summary>
        /// Log an event entry from the supplied <a href="https://msdn.microsoft.com/en-us/library/system.diagnostics.eventlog(v=vs.110).aspx">EventLog</a>.
        /// </summary>
        /// <param name="message">The string message to log into the <a href="https://msdn.microsoft.com/en-us/library/system.diagnostics.eventlog(v=vs.110).aspx">EventLog</a>.</param>
        /// <param name="type">The <a href="https://msdn.microsoft.com/en-us/library/system.diagnostics.eventlogentrytype(v=vs.110).aspx">EventLogEntryType</a> of the message.</param>
        /// <param name="eventID">The event id associated with this log entry message.</param>
        public void LogEvent(string message, EventLogEntryType type, int eventID)
        {
            // If the event source is not registered, EventLog.WriteEntry tries to create it, which
            // needs administrative rights.
            EventLog.WriteEntry(Properties.Resources.EventLogSource, message, type, eventID);
        }

        /// <summary>
        /// Convenience method to get the login error message from the UserError enum.
        /// </summary>
        /// <param name="userError">User error returned from validate user calls.</param>
        /// <returns>Login error message.</returns>
        private string GetLoginErrorMessage(UserServices.UserError userError)
        {
            switch (userError)
            {
                case UserServices.UserError.AccountDisabled:
                    return "Account is disabled";
                case UserServices.UserError.AccountExpired:
                    return "Password has expired";
                case UserServices.UserError.InvalidUserCredentials:
                    return "The username or password is incorrect.";
                case UserServices.UserError.TooManyLoginAttempts:
                    return "Account is locked due to too many unsuccessful login attempts.  Please try again later.";
                default:
                    // Any error not listed above gets this generic message.
                    return "Login Failed";
            }
        }
    }
}
