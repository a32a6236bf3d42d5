using System;
using Sage.Diagnostics;
using Sage.Configuration;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Provides access to settings stored on a per app basis, for an IAppShell.
    /// </summary>
    public class HostedAppSettings
    {
        #region Private fields

        /// <summary>
        /// Per-configuration store for the last folders used when picking files, held under the
        /// "AccessedPaths" section of the global "Settings" values.
        /// </summary>
        private IAppShell _appshell = null;

        private const string LAST_CRYSTAL_REPORT_LOCATION_KEY = "LastCrystalReport";
        private const string LAST_EXTERNAL_FILE_LOCATION_KEY = "LastExternalFile";

        #endregion

        #region Construction (and disallowed members)

        /// <summary>
        /// The parameterless constructor is private so every instance is bound to a shell.
        /// </summary>
        private HostedAppSettings()
        {
        }

        /// <summary>
        /// Accepts a host application shell, and applies, or restores the appropriate settings.
        /// </summary>
        /// <param name="appshell">The AppShell that is the host app.</param>
        public HostedAppSettings(IAppShell appshell)
        {
            ArgumentValidator.ValidateNonNullReference(appshell, "appshell", "HostedAppSettings");
            _appshell = appshell;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Access and store the path that was last used when selecting a crystal report file.
        /// </summary>
        public string LastCrystalReportLocation
        {
            get
            {
                return GetLastPath(LAST_CRYSTAL_REPORT_LOCATION_KEY);
            }
            set
            {
                SetLastPath(LAST_CRYSTAL_REPORT_LOCATION_KEY, value);
            }
        }

        /// <summary>
        /// Access and store the path that was last used when selecting an external file.
        /// </summary>
        public string LastExternalFileLocation
        {
            get
            {
                return GetLastPath(LAST_EXTERNAL_FILE_LOCATION_KEY);
            }
            set
            {
                SetLastPath(LAST_EXTERNAL_FILE_LOCATION_KEY, value);
            }
        }

        private string GetLastPath(string key)
        {
            // An unknown key yields an empty string, never null, so callers can pass it straight
            // to a dialog's initial folder.
            string path = string.Empty;

            // Values are scoped by the shell's ConfigName, so each hosted application
            // configuration keeps its own last folders.
            IKeyedValues values = DataRegistry.CreateKeyedValueSet(DataScope.Global, _appshell.ApplicationInfo.GetPropertyValue("ConfigName") as string, "Settings");
            if (values.Contains("AccessedPaths", key))
            {
                path = values.GetValue("AccessedPaths", key);
            }

            return path;
        }

        private void SetLastPath(string key, string path)
        {
            // A new value set is created on every call, so nothing is cached and each write goes
            // straight to the store.
            IKeyedValues values = DataRegistry.CreateKeyedValueSet(DataScope.Global, _appshell.ApplicationInfo.GetPropertyValue("ConfigName") as string, "Settings");
            values.SetValue("AccessedPaths", key, path);
        }

        #endregion
    }
}
