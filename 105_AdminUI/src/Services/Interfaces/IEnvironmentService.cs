/*
 * The machine's folders and system access behind an interface: accounting folders, OS and security
 * checks, logon validation, registry reads and writes, and event log entries.
 */
using System;
using System.Diagnostics;
using System.Security;

namespace AdminUI.Services.Interfaces
{
    public interface IEnvironmentService
    {
        /// <summary>
        /// BackupServiceBase reads both folders once, in its constructor.
        /// </summary>
        string AccountingAppDataFolder { get; }

        string AccountingSharedFolder { get; }

        bool IsSecurityEnabled();

        bool IsValidSQLServerOS();

        /// <summary>
        /// The result pairs a success flag with a string.
        /// </summary>
        Tuple<bool, string> ValidateLogOn(string username, SecureString password);

        object GetRegistryValue(string keyName, string valueName, object defaultValue);

        void SetRegistryValue(string keyName, string valueName, object value);

        void LogEvent(string message, EventLogEntryType type, int eventID);
    }
}
