using Sage.GlobalSettings;

namespace AdminUI
{
    /// <summary>
    /// Switches for support work, set as GlobalSettings flag files.
    /// </summary>
    internal static class Debug
    {
        /// <summary>Connects to a SQL Server without checking its collation, language, version and logins.</summary>
        public static bool SkipValidateConnection => Application.IsSet("SkipValidateConnection");
    }
}
