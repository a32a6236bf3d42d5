using System;
using System.Runtime.InteropServices;

namespace Sage.Environment
{
    /// <summary>
    /// The operating system's name and its real version, which compatibility shims do not
    /// change (System.Environment.OSVersion may report an older one).
    /// </summary>
    public static class OSVersion
    {
        private const string CurrentVersion = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion";

        /// <summary>
        /// The lowest versions that parts of the product accept.
        /// </summary>
        public static class CodeBaseVersions
        {
            /// <summary>
            /// SQL Server needs Windows 10 / Windows Server 2016 (10.0) or later.
            /// </summary>
            public static readonly Version AcceptableSQLServerOS = new Version(10, 0);
        }

        public static string Description
        {
            get { return (RegistryValue.Read(CurrentVersion, "ProductName") as string) ?? RuntimeInformation.OSDescription; }
        }

        public static Version RealVersion
        {
            get
            {
                object major = RegistryValue.Read(CurrentVersion, "CurrentMajorVersionNumber");
                object minor = RegistryValue.Read(CurrentVersion, "CurrentMinorVersionNumber");
                object build = RegistryValue.Read(CurrentVersion, "CurrentBuildNumber");
                int buildNumber;
                if (major is int && minor is int && int.TryParse(build as string, out buildNumber))
                {
                    return new Version((int)major, (int)minor, buildNumber);
                }
                return System.Environment.OSVersion.Version;
            }
        }

        /// <summary>
        /// True when the real version is the given one or later.
        /// </summary>
        public static bool IsAcceptableVersion(Version minimum)
        {
            return RealVersion >= minimum;
        }
    }
}
