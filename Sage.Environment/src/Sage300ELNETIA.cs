using Microsoft.Win32;

namespace Sage.Environment
{
    /// <summary>
    /// The accounting installation recorded on this machine
    /// (HKLM\SOFTWARE\Wow6432Node\Solvinor\OfficeInstalls\Accounting, as 105 reads it).
    /// </summary>
    public static class Sage300ELNETIA
    {
        private const string Accounting = @"SOFTWARE\Wow6432Node\Solvinor\OfficeInstalls\Accounting";

        /// <summary>
        /// The installed version, e.g. "17.1.0"; null when none is installed.
        /// </summary>
        public static string InstallVersion
        {
            get { return RegistryValue.Read(Accounting, "CurrentVersion", RegistryView.Registry64) as string; }
        }

        /// <summary>
        /// The country of the installed version; SoftwareCountry "1" is the US. Empty when none
        /// is installed.
        /// </summary>
        public static string InstallCountry
        {
            get
            {
                string version = InstallVersion;
                if (version == null)
                    return string.Empty;
                string country = RegistryValue.Read(Accounting + "\\" + version, "SoftwareCountry", RegistryView.Registry64) as string;
                return country == "1" ? "US" : country;
            }
        }

        /// <summary>
        /// The accounting application data folder (SAGE_DATA_FOLDER), which holds Accounting\Global.
        /// </summary>
        public static string ApplicationDataDirectory
        {
            get { return Sage.Configuration.Paths.Accounting.ApplicationDataFolder; }
        }
    }
}
