namespace Sage.Environment
{
    /// <summary>
    /// The installed .NET Framework 4 version.
    /// </summary>
    public static class DotNetFramework
    {
        private const string Full = @"SOFTWARE\Microsoft\NET Framework Setup\NDP\v4\Full";

        /// <summary>
        /// Returns the version read from the Release number of the setup key, with the release
        /// and where it came from. Without that key, the running runtime's version is returned
        /// with release 0.
        /// </summary>
        public static string GetVersionInformation(out int release, out string source)
        {
            release = RegistryValue.ReadInt(Full, "Release", 0);
            if (release == 0)
            {
                source = "System.Environment.Version";
                return System.Environment.Version.ToString();
            }

            source = @"HKEY_LOCAL_MACHINE\" + Full + @"\Release";
            if (release >= 533320) return "4.8.1";
            if (release >= 528040) return "4.8";
            if (release >= 461808) return "4.7.2";
            if (release >= 461308) return "4.7.1";
            if (release >= 460798) return "4.7";
            if (release >= 394802) return "4.6.2";
            if (release >= 394254) return "4.6.1";
            if (release >= 393295) return "4.6";
            if (release >= 379893) return "4.5.2";
            if (release >= 378675) return "4.5.1";
            return "4.5";
        }
    }
}
