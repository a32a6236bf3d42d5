/*
 * Reads a backup zip in two ways: GetBackupFileInfo returns the text of its InfoFile entry, and
 * Restore extracts the global folder and each selected company's folder by entry-name prefix, then
 * restores that company's .bak onto the replication server. Replication is paused for the run when
 * the replicator is running and resumed in a finally block, so a failing restore still resumes it.
 * _isCanceled, reset at the start of each Restore, is checked between companies and between
 * entries, so a cancelled run stops part way and leaves what was already extracted in place.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using AdminUI.Models;
using AdminUI.Services.Interfaces;
using Sage.SystemWrapper;

namespace AdminUI.Services
{
    /// <summary>
    /// Restores what BackupService zipped: the global folder, the chosen companies' data folders
    /// and their databases (the .bak files, through Sage.SQL).
    /// </summary>
    public class RestoreService : BackupServiceBase, IRestoreService
    {
        /// <summary>
        /// Entry-name prefixes inside the zip, in backslash form; entry names are turned from '/'
        /// to '\' before being compared with them.
        /// </summary>
        private const string GlobalFolder = "ProgramData\\9.5\\";
        private const string CompanyFolder = "CompanyData\\";

        public RestoreService(ISystemContainer system, IReplicationService replicationService, IEnvironmentService environment)
            : base(system, replicationService, environment)
        {
        }

        public string GetBackupFileInfo(string backupFile)
        {
            // An unreadable, missing or non-zip file gives null, the same as a zip without the
            // info entry; other exception types still propagate.
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(backupFile))
                {
                    ZipArchiveEntry info = archive.GetEntry(InfoFile);
                    if (info == null)
                        return null;
                    using (var reader = new StreamReader(info.Open()))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is InvalidDataException || ex is UnauthorizedAccessException || ex is ArgumentException)
            {
                return null;
            }
        }

        public void Restore(string backupFile, RestoreOptions options)
        {
            _isCanceled = false;
            // null when nothing was paused; ResumeReplication receives the value either way.
            var pausedTasks = _replicationService.IsReplicatorRunning() ? _replicationService.PauseReplication() : null;
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(backupFile))
                {
                    if (options.RestoreGlobal)
                    {
                        Log("Restoring the global folder", true);
                        Extract(archive, GlobalFolder, _appDataFolder);
                    }
                    // Only companies marked Restore are processed, in the order the options hold
                    // them.
                    foreach (CompanyRestoreOptions company in options.Companies.Where(c => c.Restore))
                    {
                        if (_isCanceled)
                            break;
                        Log("Restoring " + company.CompanyName, true);
                        // The trailing backslash keeps one company from matching another:
                        // BackupFolder "Acme" gives the prefix "CompanyData\Acme\", which
                        // "CompanyData\Acme2\x.dat" does not start with. An empty DatabaseName
                        // restores the folder only.
                        Extract(archive, CompanyFolder + company.BackupFolder + "\\", company.FolderPath);
                        if (!string.IsNullOrEmpty(company.DatabaseName))
                            RestoreDatabase(archive, company.DatabaseName);
                    }
                }
            }
            finally
            {
                _replicationService.ResumeReplication(pausedTasks);
            }
        }

        private void Extract(ZipArchive archive, string prefix, string folder)
        {
            // Prefix matching ignores case, so entries written with different casing still match.
            foreach (ZipArchiveEntry entry in archive.Entries.Where(e => e.FullName.Replace('/', '\\').StartsWith(prefix, StringComparison.OrdinalIgnoreCase)))
            {
                if (_isCanceled)
                    return;
                // Example: entry "CompanyData/Acme/Sub/a.txt" with prefix "CompanyData\Acme\"
                // gives relative "Sub\a.txt" and target folder\Sub\a.txt.
                string relative = entry.FullName.Replace('/', '\\').Substring(prefix.Length);
                string target = Path.Combine(folder, relative.Replace('\\', Path.DirectorySeparatorChar));
                // An empty remainder is the prefix folder itself and a trailing backslash marks a
                // directory entry; both only create the directory.
                if (relative.Length == 0 || relative.EndsWith("\\", StringComparison.Ordinal))
                {
                    Directory.CreateDirectory(target);
                    continue;
                }
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                // Existing files are overwritten, and the parent directory is made first so nested
                // entries can be written in any order.
                entry.ExtractToFile(target, true);
            }
        }

        /// <summary>Restores a company's database from its .bak in the backup onto the replication server.</summary>
        private void RestoreDatabase(ZipArchive archive, string databaseName)
        {
            // The first entry under DatabaseFolder whose file name without extension equals the
            // database name, ignoring case, is used; "Acme.bak" matches "Acme".
            ZipArchiveEntry bak = archive.Entries.FirstOrDefault(e =>
                e.FullName.Replace('/', '\\').StartsWith(DatabaseFolder + "\\", StringComparison.OrdinalIgnoreCase) &&
                Path.GetFileNameWithoutExtension(e.Name).Equals(databaseName, StringComparison.OrdinalIgnoreCase));
            // The server is disposed on the skip path as well as after a restore.
            using (var server = _replicationService.GetReplicationServer())
            {
                // A missing .bak or no replication server is logged and skipped, not treated as an
                // error.
                if (bak == null || server == null)
                {
                    Log("Skipping the database " + databaseName, true);
                    return;
                }
                // The .bak is copied to the temp folder under its entry name, overwriting any file
                // there, and is deleted in the finally block even when the restore throws.
                string file = Path.Combine(Path.GetTempPath(), bak.Name);
                bak.ExtractToFile(file, true);
                try
                {
                    Log("Restoring the database " + databaseName, true);
                    server.RestoreDatabase(databaseName, file);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
