/*
 * Builds a zip archive at the given path from every file in each existing default log set,
 * replacing any file already there. It returns false, and creates no archive, when no existing set
 * has files.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

using AdminUI.Models;

namespace AdminUI.Services
{
    public class LogZippingService
    {
        public bool RetrieveAndZipLogs(string outputZipPath)
        {
            // The old archive is removed even when the method then returns false.
            if (File.Exists(outputZipPath))
            {
                File.Delete(outputZipPath);
            }

            if (!LogSet.DefaultLogs.Where(x => x.Exists).Any(y => y.Files.Any()))
            {
                return false;
            }

            using (ZipArchive archive = ZipFile.Open(outputZipPath, ZipArchiveMode.Create))
            {
                foreach (var logSet in LogSet.DefaultLogs.Where(x => x.Exists))
                {
                    foreach (var file in logSet.Files)
                    {
                        // The sharing flags allow reading logs that other processes still hold
                        // open for writing or deletion.
                        using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
                        {
                            // For DisplayName Server and file C:\Logs\app.log the entry is
                            // Server_app.log, or Sub\Server_app.log when ZippedSubFolder is Sub.
                            var name = string.Format(CultureInfo.CurrentCulture, "{0}_{1}", logSet.DisplayName, Path.GetFileName(file));
                            name = string.IsNullOrEmpty(logSet.ZippedSubFolder) ? name : Path.Combine(logSet.ZippedSubFolder, name);

                            using (var zipStream = archive.CreateEntry(name, CompressionLevel.Optimal).Open())
                            {
                                fs.CopyTo(zipStream);
                            }
                        }
                    }
                }
            }

            return true;
        }
    }
}
