namespace Sage.Instrumenting
{
    /// <summary>
    /// Path helpers for the drive wrappers.
    /// </summary>
    internal class InstrumentingIOFuncts
    {
        /// <summary>
        /// The drive of a path or drive letter, with its volume separator, ex: "C:\Temp" gives "C:".
        /// </summary>
        internal static string GetDriveLetter(string pathOrDriveLetter)
        {
            return GetDriveLetter(pathOrDriveLetter, true);
        }

        /// <summary>
        /// The drive letter of a path or drive letter, ex: "C:\Temp" gives "C", or "C:" with the
        /// volume separator. Null or empty input is returned as it is.
        /// </summary>
        internal static string GetDriveLetter(string pathOrDriveLetter, bool includeVolumeSeparator)
        {
            if (string.IsNullOrEmpty(pathOrDriveLetter))
            {
                return pathOrDriveLetter;
            }
            string letter = pathOrDriveLetter.Substring(0, 1);
            return includeVolumeSeparator ? letter + ":" : letter;
        }
    }
}
