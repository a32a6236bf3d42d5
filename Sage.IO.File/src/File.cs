using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Sage.IO
{
    /// <summary>
    /// File questions that System.IO.File does not answer.
    /// </summary>
    public static class File
    {
        /// <summary>
        /// Whether another handle holds the file open, so that it cannot be opened for exclusive
        /// access. A file that does not exist is not in use.
        /// </summary>
        public static bool InUse(string fileName)
        {
            try
            {
                using (new FileStream(fileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            catch (DirectoryNotFoundException)
            {
                return false;
            }
            catch (IOException)
            {
                return true;
            }
        }

        /// <summary>
        /// The 8.3 form of the path, upper-cased like the replicator's other change monitors, so
        /// that one file always gives the same string. Where the file system keeps no short names
        /// (Mono on Unix), the path is its own short name.
        /// </summary>
        public static string ShortName(string longName)
        {
            if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
                return longName.ToUpperInvariant();

            StringBuilder shortName = new StringBuilder(260);
            if (GetShortPathName(longName, shortName, shortName.Capacity) == 0)
                throw new System.ComponentModel.Win32Exception(Marshal.GetLastWin32Error());
            return shortName.ToString().ToUpperInvariant();
        }

        [DllImport("kernel32.dll", EntryPoint = "GetShortPathNameW", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern int GetShortPathName(string longPath, StringBuilder shortPath, int bufferLength);
    }
}
