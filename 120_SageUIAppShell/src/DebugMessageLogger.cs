using System.Diagnostics;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// Helper class used to easily log debug message
    /// The test case will be to see if the registry name "Log Debug Messages" is set in the registry
    /// "Software\Solvinor\Desktop"
    /// Any value inside this registry location will enable debug message logging if the HKCU/[registryLocation] exists
    /// This can include "Software\Solvinor\Desktop"
    /// </summary>
    public class DebugMessageLogger
    {
        private const string registryLocation = "Software\\Solvinor\\Desktop";

        private const string registryKey = "Log Debug Messages";

        public DebugMessageLogger()
        {
        }

        public static void LogMessage(string message)
        {
            if (ShouldLog())
            {
                Trace.WriteLine(message);
            }
        }

        /// <summary>
        /// Logging is on only when HKCU, read through the 32-bit view, has the key and a non-empty
        /// string value under the name; a missing key, a non-string value or any registry exception
        /// all mean off.
        /// </summary>
        private static bool ShouldLog()
        {
            Microsoft.Win32.RegistryKey baseKey = null,
                                        subKey = null;
            try
            {
                baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.CurrentUser, Microsoft.Win32.RegistryView.Registry32);
                // The subkey is opened writable although only read, so a key the user cannot write
                // makes this throw and logging stays off.
                subKey = baseKey.OpenSubKey(registryLocation, true);
                if (subKey != null)
                {
                    string foundValue = subKey.GetValue(registryKey) as string;
                    return !string.IsNullOrEmpty(foundValue);
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                // Clean up if anything above was successful
                if (baseKey != null)
                {
                    baseKey.Dispose();
                    baseKey = null;
                }
                if(subKey != null)
                {
                    subKey.Dispose();
                    subKey = null;
                }
            }
            return false;
        }
    }
}
