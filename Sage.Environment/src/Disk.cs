using Microsoft.Win32;

namespace Sage.Environment
{
    /// <summary>
    /// File system settings of this machine.
    /// </summary>
    public static class Disk
    {
        /// <summary>
        /// True when NTFS creates no 8.3 short names (any nonzero NtfsDisable8dot3NameCreation);
        /// a missing value counts as enabled.
        /// </summary>
        public static bool Is8Dot3CreationIsDisabled()
        {
            return RegistryValue.ReadInt(@"SYSTEM\CurrentControlSet\Control\FileSystem", "NtfsDisable8dot3NameCreation", 0, RegistryView.Registry64) != 0;
        }
    }
}
