using System;
using System.IO;
using System.Management;
using System.Runtime.InteropServices;

namespace Sage.IO
{
    /// <summary>
    /// Path rules of the suite. Both '\' and '/' count as separators, so Windows paths from
    /// settings and data files work under Mono too; a separator that is added is the platform's.
    /// </summary>
    public static class PathUtils
    {
        private static readonly char[] Separators = { '\\', '/' };

        /// <summary>
        /// Whether the text is a full path: a drive ("C:..."), a UNC path, or under Unix a path
        /// from the root. A bare file name or a relative path is not.
        /// </summary>
        public static bool IsPath(string path)
        {
            return (path.Length >= 2 && path[1] == ':')
                || IsPathUNC(path)
                || (Path.DirectorySeparatorChar == '/' && path.StartsWith("/", StringComparison.Ordinal));
        }

        /// <summary>Whether the path is a UNC path (\\server\share...).</summary>
        public static bool IsPathUNC(string path)
        {
            return path.StartsWith(@"\\", StringComparison.Ordinal) || path.StartsWith("//", StringComparison.Ordinal);
        }

        public static bool HasLeadingSeparator(string path)
        {
            return path.Length > 0 && Array.IndexOf(Separators, path[0]) >= 0;
        }

        public static void AddLeadingSeparator(ref string path)
        {
            if (!HasLeadingSeparator(path))
                path = Path.DirectorySeparatorChar + path;
        }

        public static void AddTrailingSeparator(ref string path)
        {
            if (path.Length == 0 || Array.IndexOf(Separators, path[path.Length - 1]) < 0)
                path += Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Joins the two parts with exactly one separator, whatever separators they end or start
        /// with: "c:\data\" and "\eft.txt" give "c:\data" + separator + "eft.txt".
        /// </summary>
        public static string Combine(string path1, string path2)
        {
            return path1.TrimEnd(Separators) + Path.DirectorySeparatorChar + path2.TrimStart(Separators);
        }

        public static string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        /// <summary>
        /// The name of the last folder of a folder path, with or without a trailing separator:
        /// "\\server\data\Acme\" gives "Acme".
        /// </summary>
        public static string GetFolderName(string folderPath)
        {
            string trimmed = folderPath.TrimEnd(Separators);
            return trimmed.Substring(trimmed.LastIndexOfAny(Separators) + 1);
        }

        /// <summary>
        /// Copies the folder's files and sub-folders into the destination, creating it as needed.
        /// </summary>
        public static void CopyDirectory(string source, string destination, bool overwrite)
        {
            Directory.CreateDirectory(destination);
            foreach (string file in Directory.GetFiles(source))
                System.IO.File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), overwrite);
            foreach (string folder in Directory.GetDirectories(source))
                CopyDirectory(folder, Path.Combine(destination, Path.GetFileName(folder)), overwrite);
        }

        /// <summary>
        /// The UNC form of a file path: a path on a mapped network drive gives the network path,
        /// and a path inside a folder shared by this machine gives \\machine\share\... . Any other
        /// path, and every path where Windows networking is absent (Mono on Unix), comes back as
        /// given, so callers tell a failed resolution apart with <see cref="IsPathUNC"/>.
        /// </summary>
        public static string GetUNCPathForFilePath(string filePath)
        {
            if (IsPathUNC(filePath) || System.Environment.OSVersion.Platform != PlatformID.Win32NT)
                return filePath;

            string networkPath = GetMappedDrivePath(filePath);
            return networkPath ?? GetLocalSharePath(filePath) ?? filePath;
        }

        private static string GetMappedDrivePath(string filePath)
        {
            const int UNIVERSAL_NAME_INFO_LEVEL = 1;
            int size = 1024;
            IntPtr buffer = Marshal.AllocHGlobal(size);
            try
            {
                if (WNetGetUniversalName(filePath, UNIVERSAL_NAME_INFO_LEVEL, buffer, ref size) != 0)
                    return null;
                // UNIVERSAL_NAME_INFO holds one pointer to the UNC string.
                return Marshal.PtrToStringAuto(Marshal.ReadIntPtr(buffer));
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }

        private static string GetLocalSharePath(string filePath)
        {
            string fullPath = Path.GetFullPath(filePath);
            string bestShare = null;
            string bestSharePath = null;

            // Type 0 is a disk drive share; the longest shared folder holding the path wins.
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT Name, Path FROM Win32_Share WHERE Type = 0"))
            {
                foreach (ManagementBaseObject share in searcher.Get())
                {
                    string sharePath = ((string)share["Path"] ?? string.Empty).TrimEnd(Separators);
                    bool holdsPath = sharePath.Length > 0
                        && fullPath.StartsWith(sharePath, StringComparison.OrdinalIgnoreCase)
                        && (fullPath.Length == sharePath.Length || Array.IndexOf(Separators, fullPath[sharePath.Length]) >= 0);
                    if (holdsPath && (bestSharePath == null || sharePath.Length > bestSharePath.Length))
                    {
                        bestShare = (string)share["Name"];
                        bestSharePath = sharePath;
                    }
                }
            }

            if (bestShare == null)
                return null;
            return @"\\" + System.Environment.MachineName + @"\" + bestShare + fullPath.Substring(bestSharePath.Length);
        }

        [DllImport("mpr.dll", CharSet = CharSet.Auto)]
        private static extern int WNetGetUniversalName(string localPath, int infoLevel, IntPtr buffer, ref int bufferSize);
    }
}
