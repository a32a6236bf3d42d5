using Microsoft.Win32;

namespace Sage.Environment
{
    /// <summary>
    /// Reads one value of HKEY_LOCAL_MACHINE in the given view; null when the key or the value
    /// is missing (as always off Windows, whose registry is empty).
    /// </summary>
    internal static class RegistryValue
    {
        internal static object Read(string subKey, string name, RegistryView view = RegistryView.Default)
        {
            using (RegistryKey root = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            using (RegistryKey key = root.OpenSubKey(subKey))
            {
                return key == null ? null : key.GetValue(name);
            }
        }

        internal static int ReadInt(string subKey, string name, int missing, RegistryView view = RegistryView.Default)
        {
            object value = Read(subKey, name, view);
            return value is int ? (int)value : missing;
        }
    }
}
