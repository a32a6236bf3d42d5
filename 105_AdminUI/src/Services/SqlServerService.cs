/*
 * Validates and prepares a SQL Server through the library's Server type, and writes progress to
 * the console or the event log. ValidateConnection first gathers hard faults and throws
 * InvalidOperationException if there are any. Only after that does it gather warnings, which it
 * throws as WarningException, so it returns true only when both lists are empty.
 * ValidSqlServerProcessesStartup repairs service, network, login, memory and security-mode
 * settings. It records whether a change needs a restart and restarts only a local instance.
 * ResetLogins logs a message and hands off to the login reset routine.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using AdminUI.Logging;
using AdminUI.Logging.ValueTypes;
using AdminUI.Models;
using AdminUI.Properties;
using AdminUI.Services.Interfaces;
using Sage.Business.Security;
using Sage.ExtensionMethods;
using Sage.SQL;

namespace AdminUI.Services
{
    /// <summary>
    /// Sql server services and variables.
    /// </summary>
    public static class SqlServerService
    {
        /// <summary>
        /// Collation value for SQL_Latin1_General_CP1_CS_AS.
        /// </summary>
        private const int CollationSqlLatin1GeneralCp1CsAs = 2349;

        /// <summary>
        /// Validates the collation, login, language, version and databases of the server.
        /// </summary>
        /// <param name="server">Server to validate connection.</param>
        /// <returns>true / false.</returns>
        /// <exception cref="ArgumentNullException">Thrown if server parameter is null.</exception>
        /// <exception cref="InvalidOperationException">Thrown if unsupported sql server version.</exception>
        public static bool ValidateConnection(Server server)
        {
            // Faults block the connection. Warnings are collected only after the fault check
            // passes.
            List<string> faults = new List<string>();
            List<string> warnings = new List<string>();

            // Check for Null pointer
            if (server == null)
            {
                throw new ArgumentNullException(nameof(server));
            }

            // Error: the server collation must be SQL_Latin1_General_CP1_CS_AS.
            if ((int)server.GetCollation() != CollationSqlLatin1GeneralCp1CsAs)
            {
                // The collation is compared as an integer id, so any other collation, including a
                // case-insensitive one, is a fault.
                faults.Add(Resources.CollationMustBeSQLLatinGgeneralCP1CSASMessage);
            }

            // The login is read once and reused in the sysadmin message below.
            string login = server.CurrentLogin();
            // The comparison ignores case, so "SA" and "Sa" are also rejected.
            if (string.Equals(login, "sa", StringComparison.OrdinalIgnoreCase))
            {
                faults.Add(Resources.CurrentUserIsSA);
            }

            // Together with the check above, a login passes only if it is a sysadmin and is not
            // named sa.
            if (!server.IsCurrentUserSysAdmin())
            {
                faults.Add(string.Format(CultureInfo.InvariantCulture, Resources.UserIsNotSysAdmin, login, server.ServerName));
            }

            // Only the EnglishUnitedStates language passes. Any other language adds a fault naming
            // the current language.
            if (server.GetLanguage() != Server.Language.EnglishUnitedStates)
            {
                faults.Add(string.Format(CultureInfo.InvariantCulture, Resources.LanguageIsNotSupported, server.ServerName, server.CurrentLanguage));
            }

            // Minimum version and higher are supported but preferred x.x version.
            if (server.GetVersion() < Sage.SQL.Server.Version.MinimumSQLServer)
            {
                // The message names the preferred version, not the minimum that was checked.
                faults.Add(string.Format(CultureInfo.InvariantCulture, Resources.UnsupportedSQLServerVersionMessage, Sage.SQL.Server.Version.GetDescription(Sage.SQL.Server.Version.PreferredSQLServer), Sage.SQL.Server.Version.PreferredSQLServer));
            }

            if (faults.Count > 0)
            {
                // The faults are joined with a blank line between them. For example, the collation
                // and sa faults give "collation text\n\nsa text". Because the method throws here,
                // warnings are never reported together with faults.
                throw new InvalidOperationException(string.Join("\n\n", faults));
            }

            // Warn when below the recommended version.
            if (server.GetVersion() < Sage.SQL.Server.Version.RecommendedSQLServer)
            {
                // A version at or above the minimum but below the recommended one gives a warning,
                // not a fault.
                warnings.Add(string.Format(CultureInfo.InvariantCulture, Resources.BelowRecommendedSQLServerVersionMessage, Sage.SQL.Server.Version.GetDescription(Sage.SQL.Server.Version.PreferredSQLServer), Sage.SQL.Server.Version.PreferredSQLServer));
            }

            // Exclude sage databases from the check.
            foreach (string databaseName in server.EnumerateNonSystemDatabases())
            {
                // Sage databases.
                if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(databaseName, "Sage", CompareOptions.IgnoreCase) >= 0)
                {
                    // The match finds the text anywhere in the name and ignores case. For example,
                    // "oldsagecopy" is skipped.
                    continue;
                }

                // Other app databases.
                if (databaseName == "Izenda" || databaseName.StartsWith("Izenda_", StringComparison.OrdinalIgnoreCase))
                {
                    // The bare name must match exactly, including case, but the prefix ignores
                    // case. So a lowercase bare name is checked, while a lowercase name with the
                    // underscore prefix is skipped.
                    continue;
                }

                // Warn about databases that are not Sage 300 company or configuration databases.
                string databaseType = server.GetDatabase(databaseName).GetDatabaseType();
                // Every remaining database whose type is neither company nor configuration adds
                // its own warning, which names the database and the server.
                if (databaseType != Sage.SQL.Database.DatabaseTypeCompany &&
                    databaseType != Sage.SQL.Database.DatabaseTypeConfiguration)
                {
                    warnings.Add(string.Format(CultureInfo.InvariantCulture, Resources.FoundNonSage300DBMessage, databaseName, server.ServerName));
                }
            }

            if (warnings.Count > 0)
            {
                // Callers must catch WarningException separately to tell warnings apart from the
                // InvalidOperationException thrown for faults.
                throw new System.ComponentModel.WarningException(string.Join("\n\n", warnings));
            }

            return true;
        }

        /// <summary>
        /// Validate sql server is running on local machine.
        /// </summary>
        /// <param name="server">server service to validate service is running.</param>
        /// <exception cref="ArgumentNullException">Exception when sql server service is null.</exception>
        public static void ValidSqlServerProcessesStartup(Server server)
        {
            // This flag records whether any change needs a SQL Server restart to take effect:
            // TCP/IP, memory or login mode.
            bool restartServices = false;

            // Check for Null pointer
            if (server == null)
            {
                throw new ArgumentNullException(nameof(server));
            }

            // The service, browser, TCP/IP and firewall steps run only for a local server. The
            // login, memory and security-mode steps below also run for a remote one.
            if (server.IsServerLocal())
            {
                if (!Server.IsLocalServerServiceRunning())
                {
                    // The startup mode is set to Automatic before the start, so the service also
                    // starts on later boots.
                    server.SetLocalSQLServiceStartupMode(System.ServiceProcess.ServiceStartMode.Automatic);
                    Sage.SQL.Server.StartLocalServerService();
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Resources.StartServiceLogMessage, "Server"));
                }

                if (!Server.IsLocalSQLBrowserServiceRunning())
                {
                    Server.SetLocalSQLServerBrowserStartupMode(System.ServiceProcess.ServiceStartMode.Automatic);
                    Server.StartLocalSQLBrowserService();
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Resources.StartServiceLogMessage, "SQL Browser"));
                }

                if (!server.GetTCPIPEnabled())
                {
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Resources.ServerTCPIPIsNotEnabled, server.ServerName));
                    server.SetTCPIPEnabled(true, false);
                    // Changing the TCP/IP setting does not take effect while the service keeps
                    // running, so a restart is flagged.
                    restartServices = true;
                }

                if (!server.HasFirewallExceptions(Resources.FirewallProductName))
                {
                    // Exceptions are created only when none exist for the product name, so
                    // repeated runs do not add duplicates.
                    server.CreateFirewallExceptionsForSQLServer(Resources.FirewallProductName);
                }
            }

            if (!server.IsLoginSysAdmin(@"NT AUTHORITY\SYSTEM", null))
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Resources.UserNTAuthoritySystemIsnotSysAdmin, server.ServerName));
                // The SYSTEM login is added to sysadmin only when the check above reports that it
                // is not already a member.
                server.AddLoginToSysAdminRole(@"NT AUTHORITY\SYSTEM");
            }

            if (server.GetSQLMemorySize() > server.GetServerMemorySize())
            {
                // Limit SQL Server to 80% of the server memory.
                int correctedMemorySize = (int)(server.GetServerMemorySize() * 0.8);
                // The value is truncated by the int cast. For example, a server memory of 16384
                // gives (int)(16384 × 0.8) = 13107. The units are whatever both memory methods
                // report.
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Resources.SQLMemorySetTooHigh, server.ServerName, correctedMemorySize));
                server.SetSQLMemorySize(correctedMemorySize, false);
                restartServices = true;
            }

            if (server.IsIntegratedSecurityOnly())
            {
                Console.WriteLine(string.Format(CultureInfo.InvariantCulture, Resources.SeverLoginModeIsIntegratedSecurityOnly, server.ServerName));
                // Turning off integrated-only mode lets SQL logins connect as well as Windows
                // logins, and this is flagged for a restart.
                server.SetIntegratedSecurityOnly(false, false);
                restartServices = true;
            }

            if (restartServices && server.IsServerLocal())
            {
                // The restart happens only for a local server. Changes flagged on a remote server
                // are applied without a restart here.
                server.StopLocalSQLService();
                server.StartLocalSQLService();
            }
        }

        /// <summary>
        /// Reset Sage sql logins to default.
        /// </summary>
        /// <param name="instanceName">Sage sql login instance name string.</param>
        /// <param name="username">SQL Administrator username.</param>
        /// <param name="password">SQL Administrator password.</param>
        public static void ResetLogins(string instanceName, string username, string password)
        {
            SystemAdministratorEventSource.Log.Informational(nameof(SqlServerService), nameof(ResetLogins), Resources.RepairServicesMessage);

            // This delegates to the reset routine with the caller's administrator credentials, and
            // does no checks of its own.
            Sage.BISQL.ResetSageSqlLogins.ResetSageSqlLoginsToDefault(instanceName, username, password, true);
        }
    }
}
