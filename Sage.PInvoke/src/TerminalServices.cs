using Microsoft.Win32;

namespace Sage.PInvoke
{
    /// <summary>Facts about Terminal Services on this machine.</summary>
    public static class TerminalServices
    {
        /// <summary>
        /// Whether Terminal Services runs in application server mode, where several users run
        /// programs in their own sessions: Windows marks it with TSAppCompat = 1 under the
        /// Terminal Server key. Where the key is absent (Mono on Unix), it is false.
        /// </summary>
        public static bool IsInstalledInAppServerMode
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Terminal Server"))
                {
                    return key != null && 1.Equals(key.GetValue("TSAppCompat"));
                }
            }
        }
    }
}
