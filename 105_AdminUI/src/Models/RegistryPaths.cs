/*
 * Reads install directories from the WOW6432Node copy of the Solvinor General key, fresh on each
 * access.
 */
using System.IO;

namespace AdminUI.Models
{
    public static class RegistryPaths
    {
        /// <summary>
        /// GetValue yields null for a missing key or value, and ToString then throws
        /// NullReferenceException.
        /// </summary>
        public static string SharedDirectoryPath => Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Solvinor\General", "Shared Directory", null).ToString();
        public static string ApplicationDataDirectoryPath => Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Solvinor\General", "Application Data Directory", null).ToString();
    }
}
