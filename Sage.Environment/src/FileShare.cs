using System;
using System.IO;

namespace Sage.Environment
{
    /// <summary>
    /// Paths of the file shares of this machine.
    /// </summary>
    public static class FileShare
    {
        private const string Shares = @"SYSTEM\CurrentControlSet\Services\LanmanServer\Shares";

        /// <summary>
        /// Turns \\thismachine\share\rest into the local folder of the share followed by rest, so
        /// local data is read from disk and not through the network. Other paths are returned as
        /// they are. With the flag set, a folder that does not exist throws
        /// DirectoryNotFoundException.
        /// </summary>
        public static string ConvertLocalFileSharePathToAbsolutePath(string path, bool throwExceptionIfDirectoryNotExists)
        {
            string result = path;
            if (path.StartsWith(@"\\"))
            {
                string[] parts = path.Substring(2).Split(new[] { '\\' }, 3);
                if (parts.Length >= 2 && IsThisMachine(parts[0]))
                {
                    string local = ShareFolder(parts[1]);
                    if (local != null)
                    {
                        result = parts.Length == 3 ? Path.Combine(local, parts[2]) : local;
                    }
                }
            }

            if (throwExceptionIfDirectoryNotExists && !Directory.Exists(result))
            {
                throw new DirectoryNotFoundException(string.Format("The folder '{0}' does not exist.", result));
            }
            return result;
        }

        private static bool IsThisMachine(string host)
        {
            string name = host.Split('.')[0];
            return name.Equals(System.Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || name.Equals("localhost", StringComparison.OrdinalIgnoreCase)
                || name == "127";
        }

        /// <summary>
        /// The folder of a share: its registry value holds lines such as "Path=C:\Data".
        /// </summary>
        private static string ShareFolder(string share)
        {
            var lines = RegistryValue.Read(Shares, share) as string[];
            if (lines != null)
            {
                foreach (string line in lines)
                {
                    if (line.StartsWith("Path=", StringComparison.OrdinalIgnoreCase))
                        return line.Substring(5);
                }
            }
            return null;
        }
    }
}
