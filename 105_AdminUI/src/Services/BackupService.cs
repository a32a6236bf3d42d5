/*
 * Builds one timestamped zip backup of global application data, the replicator folder, company
 * data folders, SQL databases and configured extra folders and files, and manages the settings,
 * per-company backup options and daily scheduled task behind it. Backup resets per-run state, lets
 * Initialize derive every path from the settings' backup folder, pauses replication while the
 * archive is filled, and calls the Add steps in a fixed order. The steps share the archive, an
 * info file built through AddInfoLine, an optional excluded-files log and the database mappings.
 * Finish packs these side files and records the outcome, and cleanup then removes the loose files.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows;
using System.Security.AccessControl;
using System.Security.Principal;
using AdminUI.Models;
using AdminUI.Services.Interfaces;
using Sage.BISQL;
using Sage.SystemWrapper;
using Sage.SystemWrapper.IO;
using Sage.SystemWrapper.IO.Compression;
using ScheduleTasks;

namespace AdminUI.Services
{
    /// <summary>
    /// The underscore fields hold per-run state that each Backup call resets and fills, so one
    /// instance must not run two backups at the same time.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1401:FieldsMustBePrivate", Justification = "Needed to initialize in the constructor body")]
    public class BackupService : BackupServiceBase, IBackupService
    {
        /// <summary>
        /// This is the single Task Scheduler entry that SetScheduleTask, RemoveScheduledTask and
        /// GetScheduledTaskInfo all work on.
        /// </summary>
        private ScheduleTask _scheduleTask;
        private readonly string IzendaDatabaseName = "Izenda";
        /// <summary>
        /// Holds the upper-cased three-letter extensions that ReadtsNamExtensions reads from
        /// TS.NAM. IsValidCompanyDataFile reads this field, so it stays null until
        /// AddCompanyFolders has loaded it.
        /// </summary>
        private string[] _tsNamExtensions;
        /// <summary>
        /// Initialize sets _excludedFilesLog, _zipFilePath, _infoFile and _tempFolder from
        /// _backupRootFolder and the run's timestamp. Backup nulls them first, so a run that fails
        /// before Initialize assigns them cleans up nothing.
        /// </summary>
        private string _excludedFilesLog;
        private string _backupRootFolder;
        private string _zipFilePath;
        private string _infoFile;
        private string _tempFolder;
        /// <summary>
        /// This flag is true only while a Partial company folder is being zipped. It gates
        /// LogFileExclusion, so exclusions from other folders are never written.
        /// </summary>
        private bool _logExcluded;

        /// <summary>
        /// AddCompanyFolders adds one record here per zipped company folder, and AddSQLDatabases
        /// fills in DatabaseName. Finish stores the list in the archive when it has any records.
        /// </summary>
        private DatabaseMappings _databaseMappings;

        public BackupService(ISystemContainer system, IReplicationService replicationService, IEnvironmentService environment)
          : base(system, replicationService, environment)
        {
            // Every instance works with the task named "Backup".
            _scheduleTask = new ScheduleTask("Backup");
        }

        /// <summary>
        /// Runs one full backup. autobackup only changes the wording of the info file's first line.
        /// Any exception is logged, reported to Finish as a failure and rethrown after cleanup.
        /// </summary>
        public void Backup(bool autobackup)
        {
            // If Initialize throws before assigning these paths, the outer finally sees nulls:
            // DeleteIfExists ignores null and the temp folder delete is skipped.
            _isCanceled = false;
            _zipFilePath = null;
            _infoFile = null;
            _excludedFilesLog = null;
            _tempFolder = null;
            var settings = LoadSettings();
            // A fresh list per run keeps mappings from an earlier backup out of this archive.
            _databaseMappings = new DatabaseMappings();

            // This is non-null only while replication is paused. The inner finally resumes
            // replication if a step throws before the normal resume below.
            Collection<ScheduleTask> stopTasks = null;

            try
            {
                IZipArchive archive = null;
                _backupRootFolder = settings.BackupFolder;
                // Initialize throws DirectoryNotFoundException when the backup folder is missing.
                // That reaches the catch below, which records a failed backup.
                Initialize(autobackup);

                try
                {
                    Log("Starting backup", true);

                    if (_replicationService.IsReplicatorRunning())
                    {
                        Log("Pausing replication", false);
                        stopTasks = _replicationService.PauseReplication();
                    }

                    ResetIIS();

                    // The archive is created in the backup root folder as backup<timestamp>.zip.
                    archive = _system.IO.Compression.ZipFile.Open(_zipFilePath, ZipArchiveMode.Create);

                    // Each step consults _isCanceled before or while adding entries, so after a
                    // cancel the later steps add little or nothing.
                    AddGlobalFolders(archive);
                    AddReplicatorData(archive);
                    // AddCompanyFolders must run before AddSQLDatabases, because AddSQLDatabases
                    // completes the mappings created here by matching each company's data folder.
                    AddCompanyFolders(archive);
                    AddSQLDatabases(archive);
                    AddCustomFolders(archive, settings.AdditionalFolders);
                    AddCustomFiles(archive, settings.AdditionalFiles);

                    // Clearing stopTasks after resuming keeps the inner finally from resuming
                    // replication a second time.
                    if (stopTasks != null)
                    {
                        Log("Resuming replication", false);
                        _replicationService.ResumeReplication(stopTasks);
                        stopTasks = null;
                    }

                    // Finish must run while the archive is still open, because it adds the info
                    // file, the logs and the mappings as entries.
                    Finish(archive, settings, null);
                }
                finally
                {
                    // The archive is disposed here, before the outer catch and finally run, so any
                    // cleanup that deletes the zip works on a closed archive.
                    if (archive != null)
                    {
                        archive.Dispose();
                        archive = null;
                    }

                    // This is reached with a non-null stopTasks only when a step threw while
                    // replication was paused.
                    if (stopTasks != null)
                    {
                        _replicationService.ResumeReplication(stopTasks);
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), true);
                // Cancel comes from the base class. The outer finally deletes the zip only when
                // _isCanceled is set.
                Cancel();
                // Finish checks the exception before _isCanceled, so the run is recorded as
                // Failed. With a null archive, Finish only updates the settings and the event log.
                Finish(null, settings, ex);
                throw;
            }
            finally
            {
                // A canceled run leaves only a partial zip, so it is removed. The info file and
                // excluded-files log are removed in every case, because a successful Finish has
                // already copied them into the archive.
                if (_isCanceled)
                {
                    DeleteIfExists(_zipFilePath);
                }

                DeleteIfExists(_infoFile);
                DeleteIfExists(_excludedFilesLog);

                if (!String.IsNullOrEmpty(_tempFolder))
                {
                    // The recursive delete also removes any database backup file left behind when
                    // AddDatabase failed before deleting it.
                    Directory.Delete(_tempFolder, true);
                }
            }
        }

        /// <summary>
        /// Reads the valid companies and their data folders from the company management service.
        /// Each company gets its backup option from its backup.txt, and environment variables in
        /// its folder path are expanded. No rows yield an empty collection.
        /// </summary>
        public Collection<CompanyModel> GetCompanyDataFolders()
        {
            var collection = new Collection<CompanyModel>();

            foreach (DataRow row in new Sage.Business.ELNETIA.CompanyManagementService().GetValidCompaniesandFolders().Rows)
            {
                var companyModel = new CompanyModel(new Sage.Business.ELNETIA.CompanyAndFolderClass(row));
                companyModel.BackupOption = GetBackupOption(companyModel);

                // Only a single company would required %CommonViaAppData% expanding, all the others use %ProgramData%
                companyModel.PervasiveDataFolder = Environment.ExpandEnvironmentVariables(companyModel.PervasiveDataFolder);

                collection.Add(companyModel);
            }

            return collection;
        }

        /// <summary>
        /// Stores the option as its enum name in backup.txt, which is the same text GetBackupOption
        /// compares against. A null company or a missing folder is skipped silently.
        /// </summary>
        public void SaveBackupOption(CompanyModel company)
        {
            if (company != null && _system.IO.Directory.Exists(company.PervasiveDataFolder))
            {
                // TrimEnd avoids a doubled separator when the path already ends in a backslash:
                // C:\Data\ becomes C:\Data\backup.txt.
                var file = company.PervasiveDataFolder.TrimEnd('\\') + "\\backup.txt";
                _system.IO.File.WriteAllText(file, company.BackupOption.ToString());
            }
        }

        /// <summary>
        /// When TryReadAllText returns null for BackupSettings.xml under Accounting\Misc, the
        /// defaults are returned, so callers always get a settings object.
        /// </summary>
        public BackupSettings LoadSettings()
        {
            var settings = new BackupSettings();
            var file = _appDataFolder + "\\Accounting\\Misc\\BackupSettings.xml";

            var contents = _system.IO.File.TryReadAllText(file);
            if (contents != null)
            {
                settings = BackupSettings.Deserialize(contents);
            }

            return settings;
        }

        /// <summary>
        /// Writes the file that LoadSettings reads. A null settings object or a null serialization
        /// leaves the existing file unchanged.
        /// </summary>
        public void SaveSettings(BackupSettings settings)
        {
            if (settings != null)
            {
                var file = _appDataFolder + "\\Accounting\\Misc\\BackupSettings.xml";
                var contents = settings.Serialize();
                if (contents != null)
                {
                    _system.IO.File.WriteAllText(file, contents);
                }
            }
        }

        /// <summary>
        /// Replaces any existing task with one that runs SystemAdministrator.exe /backup from the
        /// shared folder on a one-day repeat. The start is today's date plus hourOfDay hours, so 22
        /// starts today at 22:00.
        /// </summary>
        public void SetScheduleTask(int hourOfDay)
        {
            RemoveScheduledTask();

            // The triggers and actions are cleared because _scheduleTask is reused across calls
            // and would otherwise keep those from an earlier call.
            _scheduleTask.Triggers.Clear();
            _scheduleTask.Triggers.Add(new TimeTrigger(new TimeSpan(1, 0, 0, 0), DateTime.Now.Date + new TimeSpan(hourOfDay, 0, 0)));

            _scheduleTask.Actions.Clear();
            _scheduleTask.Actions.Add(new TaskExecAction(
                Path.Combine(_sharedFolder, "SystemAdministrator.exe"), "/backup"));

            _scheduleTask.Create();
        }

        public void RemoveScheduledTask()
        {
            if (_scheduleTask.Exists())
            {
                _scheduleTask.Delete();
            }
        }

        public ScheduleTaskInfo GetScheduledTaskInfo()
        {
            return _scheduleTask.GetInfo();
        }

        /// <summary>
        /// Checks that folder is an absolute path, offers to create it when it is missing, and
        /// returns its full path. It returns an empty string when the path is invalid, the user
        /// declines or creation fails, and it shows a message for the two failure cases.
        /// </summary>
        public string VerifyOrCreateOutputFolder(string folder)
        {
            string returnFolder = folder;

            try
            {
                // GetFullPath runs before the checks and can throw on a malformed path. The
                // general catch below turns that into the invalid-folder message.
                string root = Path.GetPathRoot(folder);
                string fullpath = Path.GetFullPath(folder);

                if (!Path.IsPathRooted(returnFolder))
                {
                    throw new ArgumentException("Invalid path");
                }

                // Rejects drive-relative paths. "D:backup" has root "D:" and passes IsPathRooted,
                // but it lacks ":\" so it is refused; "D:\backup" has root "D:\" and is accepted.
                if (root.Contains(":") && !root.Contains(":\\"))
                {
                    throw new ArgumentException("Invalid path");
                }

                if (!_system.IO.Directory.Exists(returnFolder))
                {
                    var msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.Question_CreateOutputFolder, fullpath);
                    // No is the default button, so accepting the default does not create the
                    // folder.
                    if (_system.Windows.MessageBox.Show(msg, Properties.Resources.Title_WarningDialog, MessageBoxButton.YesNo, MessageBoxImage.Exclamation, MessageBoxResult.No) == MessageBoxResult.Yes)
                    {
                        returnFolder = _system.IO.Directory.CreateDirectory(returnFolder).FullName;
                    }
                    else
                    {
                        return string.Empty;
                    }
                }
            }
            catch (IOException ex)
            {
                // An IOException, including a CreateDirectory failure, shows its own message. Any
                // other exception, such as the ArgumentException thrown above or an access error,
                // falls to the next catch.
                string msg = string.Format(CultureInfo.InvariantCulture, Properties.Resources.Error_FailedToCreateOutputFolder, (object)ex.Message);
                _system.Windows.MessageBox.Show(msg, Properties.Resources.Title_ErrorDialog, MessageBoxButton.OK, MessageBoxImage.Hand);

                return string.Empty;
            }
            catch
            {
                string msg = Properties.Resources.Error_InvalidOutputFolder;
                _system.Windows.MessageBox.Show(msg, Properties.Resources.Title_ErrorDialog, MessageBoxButton.OK, MessageBoxImage.Hand);

                return string.Empty;
            }

            // The result is normalized, so C:\Data\..\Backup comes back as C:\Backup.
            return Path.GetFullPath(returnFolder);
        }

        /// <summary>
        /// A missing file, or content other than exactly the No or Partial enum names, yields Yes,
        /// so companies are fully backed up by default. The comparison is case-sensitive.
        /// </summary>
        private BackupOption GetBackupOption(CompanyModel company)
        {
            var file = Path.Combine(company.PervasiveDataFolder, "backup.txt");
            var backupOption = BackupOption.Yes;

            if (File.Exists(file))
            {
                var option = File.ReadAllText(file);

                if (option == BackupOption.No.ToString())
                {
                    backupOption = BackupOption.No;
                }
                else if (option == BackupOption.Partial.ToString())
                {
                    backupOption = BackupOption.Partial;
                }
            }

            return backupOption;
        }

        /// <summary>
        /// Matches "." + ext anywhere in the path, not only at its end, and case-sensitively, which
        /// is why callers upper-case both sides. "SMDATA\A.DAT" matches DAT, and so would "A.DATA".
        /// </summary>
        private static bool HasExtension(string filename, string[] extensions)
        {
            foreach (var ext in extensions)
            {
                if (filename.Contains("." + ext))
                {
                    return true;
                }
            }

            return false;
        }

        private void AddGlobalFolders(IZipArchive archive)
        {
            // The whole application data folder goes under ProgramData\9.5 in the archive,
            // filtered by IsValidGlobalDataFile.
            ZipDirectory(_appDataFolder, "ProgramData\\9.5", archive, IsValidGlobalDataFile);
        }

        private void AddReplicatorData(IZipArchive archive)
        {
            if (!_isCanceled)
            {
                // The replicator folder under the machine-wide application data folder is zipped
                // unfiltered. If it is absent, ZipDirectory only logs that.
                var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JalroBex");
                ZipDirectory(path, "ProgramData\\JalroBex", archive);
            }
        }

        /// <summary>
        /// Backs up the configuration database, the database named by IzendaDatabaseName when it
        /// exists, and each listed company database marked for backup, all through the temp folder.
        /// It then lists the backed-up names in the info file. Without a replication server it only
        /// logs a skip.
        /// </summary>
        private void AddSQLDatabases(IZipArchive archive)
        {
            var databasesBacked = String.Empty;

            // The flag limits the permission check to one pass. It runs before the first backup
            // because the SQL Server instance's service account needs access to the folder that
            // receives the backup files.
            bool checkSQLPermission = true;
            using (var server = _replicationService.GetReplicationServer())
            {
                if (server != null)
                {
                    using (var configDatabase = server.GetConfigurationDatabase())
                    {
                        // Returning here also skips the database list in the info file.
                        if (_isCanceled)
                        {
                            return;
                        }

                        if (checkSQLPermission)
                        {
                            if (!FolderHasSQLPermission(_backupRootFolder, server.InstanceName))
                            {
                                Log("Setting SQL permissions on backup folder", false);
                                SetFolderSQLPermission(_backupRootFolder, server.InstanceName);
                            }

                            checkSQLPermission = false;
                        }

                        // Each backed-up database adds a newline and "* name". The header is
                        // prefixed once at the end, so two databases give a header line followed
                        // by "* A" and "* B".
                        databasesBacked += Environment.NewLine + "* " + configDatabase.Name;
                        AddDatabase(archive, configDatabase);

                        if (server.DoesDatabaseExist(IzendaDatabaseName))
                        {
                            var izendaDB = server.GetDatabase(IzendaDatabaseName);
                            databasesBacked += Environment.NewLine + "* " + izendaDB.Name;
                            AddDatabase(archive, izendaDB);
                        }

                        // A company is backed up only when it is in the company list, its database
                        // exists on the server, and its Backup property is true after the option
                        // from backup.txt is applied.
                        var companyDatabases = server.EnumerateCompanyDatabases();
                        var companyRepository = new CompanyRepository(configDatabase);
                        foreach (var company in companyRepository.All)
                        {
                            if (_isCanceled)
                            {
                                // Using continue rather than break simply skips every remaining
                                // company once the run is canceled.
                                continue;
                            }

                            if (!company.IsInCompanyList)
                            {
                                continue;
                            }

                            company.BackupOption = GetBackupOption(company);

                            if (companyDatabases.ContainsKey(company.DatabaseName) && company.Backup)
                            {
                                var databaseEntry = server.GetDatabase(company.DatabaseName);

                                if (databaseEntry != null)
                                {
                                    databasesBacked += Environment.NewLine + "* " + databaseEntry.Name;
                                    AddDatabase(archive, databaseEntry);
                                    // Links the database to the mapping AddCompanyFolders made for
                                    // the same data folder. The match is an exact, case-sensitive
                                    // comparison of the folder path strings.
                                    foreach (var mapping in _databaseMappings)
                                    {
                                        if (mapping.FolderPath == company.PervasiveDataFolder)
                                        {
                                            mapping.DatabaseName = company.DatabaseName;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Log("Skipping SQL since no instance found", false);
                }
            }

            // An empty string means no database was backed up, so no section is added.
            if (databasesBacked.Length > 0)
            {
                AddInfoLine(string.Empty);
                databasesBacked = DatabaseFolder + databasesBacked;
                AddInfoLine(databasesBacked);
            }
        }

        /// <summary>
        /// Backs up one database into the temp folder, adds the resulting file under DatabaseFolder
        /// in the archive, and deletes it. The returned path is the file that gets archived.
        /// </summary>
        private void AddDatabase(IZipArchive archive, Sage.SQL.Database database)
        {
            Log(String.Format(CultureInfo.InvariantCulture, "Backing up database {0} (v{1})", database.Name, database.GetVersion()), false);

            var bakCompany = String.Empty;
            // The database named IzendaDatabaseName is written to a fixed file name in the temp
            // folder; every other database uses BackupWithDatabaseDirectory.
            if (database.Name == IzendaDatabaseName)
            {
                bakCompany = database.Backup(Path.Combine(_tempFolder, IzendaDatabaseName + ".bak"), "Izenda Database");
            }
            else
            {
                bakCompany = database.BackupWithDatabaseDirectory(_tempFolder);
            }

            // The sub-folder is relative
            string zippedFileName = Path.Combine(DatabaseFolder, Path.GetFileName(bakCompany));
            archive.CreateEntryFromFile(bakCompany, zippedFileName);
            File.Delete(bakCompany);
        }

        /// <summary>
        /// Zips each company data folder whose option is not No under CompanyData\&lt;unique folder
        /// name&gt;, keeping only data files for Partial companies. It records one mapping per
        /// folder and appends the folder list to the info file.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The archive object is disposed of elsewhere")]
        private void AddCompanyFolders(IZipArchive archive)
        {
            // This must load _tsNamExtensions before IsValidCompanyDataFile runs as the filter.
            ReadtsNamExtensions();
            var usedNames = new HashSet<string>();
            var folders = String.Empty;
            Collection<CompanyModel> companies = GetCompanyDataFolders();

            if (companies != null)
            {
                foreach (var company in companies)
                {
                    if (company != null && company.BackupOption != BackupOption.No)
                    {
                        var folderPath = company.PervasiveDataFolder;

                        if (!_isCanceled)
                        {
                            // Allow for a description on a selection of data
                            var companyName = company.CompanyName;
                            if (company.Description.Length > 0)
                            {
                                companyName += " - " + company.Description;
                            }

                            // The mapping keeps the name without the "(data files only)" prefix
                            // added below.
                            var compbackup = companyName;

                            if (company.BackupOption == BackupOption.Partial)
                            {
                                companyName = "(data files only) " + companyName;
                            }

                            folders += Environment.NewLine + String.Format(CultureInfo.InvariantCulture, "* {0} - {1}", companyName, company.PervasiveDataFolder);

                            var folderName = new DirectoryInfo(folderPath).Name;

                            // A null filter zips the whole folder. Only Partial companies get a
                            // filter and exclusion logging.
                            Predicate<string> filter = null;
                            if (company.BackupOption == BackupOption.Partial)
                            {
                                _logExcluded = true;
                                filter = IsValidCompanyDataFile;
                            }

                            // Folders that share a last segment, such as C:\A\DATA and D:\B\DATA,
                            // are stored as DATA and DATA_1.
                            var uniqueFolderName = GetUniqueFolderName(usedNames, folderName);
                            usedNames.Add(uniqueFolderName);

                            ZipDirectory(folderPath, Path.Combine("CompanyData", uniqueFolderName), archive, filter);

                            // Resetting the flag after each folder keeps exclusion logging limited
                            // to Partial companies.
                            _logExcluded = false;

                            _databaseMappings.Add(new DatabaseMapping
                            {
                                CompanyName = compbackup,
                                FolderPath = folderPath,
                                BackupFolder = uniqueFolderName
                            });
                        }
                    }
                }
            }

            if (folders.Length > 0)
            {
                AddInfoLine(string.Empty);
                folders = "Company Data Folders" + folders;
                AddInfoLine(folders);
            }
        }

        /// <summary>
        /// Zips each configured extra folder under Folders\&lt;unique name&gt;, named from the
        /// folder's last path segment, and lists the folders in the info file.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The archive object is disposed of elsewhere")]
        private void AddCustomFolders(IZipArchive archive, Collection<string> folders)
        {
            var addedFolders = String.Empty;
            var usedNames = new HashSet<string>();
            if (folders != null)
            {
                foreach (var folder in folders)
                {
                    if (!_isCanceled)
                    {
                        // The folder is listed even if it does not exist; in that case
                        // ZipDirectory only logs it.
                        addedFolders += Environment.NewLine + String.Format(CultureInfo.InvariantCulture, "* {0}", folder);

                        var folderName = GetUniqueFolderName(usedNames, Path.GetFileName(folder));
                        usedNames.Add(folderName);

                        ZipDirectory(folder, Path.Combine("Folders", folderName), archive);
                    }
                }
            }

            if (addedFolders.Length > 0)
            {
                AddInfoLine(string.Empty);
                addedFolders = "Other folders" + addedFolders;
                AddInfoLine(addedFolders);
            }
        }

        /// <summary>
        /// Adds each configured extra file under Files\&lt;unique name&gt;, logs the files that are
        /// missing, and lists all of them in the info file.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "The archive object is disposed of elsewhere")]
        private void AddCustomFiles(IZipArchive archive, Collection<string> files)
        {
            var addedFiles = String.Empty;
            var usedNames = new HashSet<string>();
            if (files != null)
            {
                foreach (var file in files)
                {
                    if (!_isCanceled)
                    {
                        addedFiles += Environment.NewLine + String.Format(CultureInfo.InvariantCulture, "* {0}", file);

                        // The name is reserved before the existence check, so a missing file still
                        // uses up its name.
                        var filename = GetUniqueFolderName(usedNames, Path.GetFileName(file));
                        usedNames.Add(filename);

                        if (!File.Exists(file))
                        {
                            Log("File does not exist: " + file, true);
                        }
                        else
                        {
                            Log("Backing up " + file, false);

                            // The entry ends up as Files\<unique name>: replacing the path within
                            // itself leaves an empty string, and combining with an empty string
                            // returns the first part. C:\a\x.ini and C:\b\x.ini become Files\x.ini
                            // and Files\x.ini_1.
                            var fullfilename = Path.Combine("Files", filename);
                            var fileInArchive = file.Replace(file, string.Empty);
                            fileInArchive = fileInArchive.TrimStart('\\');
                            fileInArchive = Path.Combine(fullfilename, fileInArchive);

                            archive.CreateEntryFromFile(file, fileInArchive);
                        }
                    }
                }
            }

            if (addedFiles.Length > 0)
            {
                AddInfoLine(string.Empty);
                addedFiles = "Other Files" + addedFiles;
                AddInfoLine(addedFiles);
            }
        }

        /// <summary>
        /// For an open archive on an uncanceled run, adds the mapping file, info file, run log and
        /// excluded-files log. It then records the outcome in the settings and the event log. An
        /// exception outranks cancellation, which outranks success, and only success updates
        /// LastBackup.
        /// </summary>
        private void Finish(IZipArchive archive, BackupSettings settings, Exception e)
        {
            if (!_isCanceled && archive != null)
            {
                // The mappings are written to a file in the backup root because entries are added
                // from files. That file is deleted right after it is added.
                if (_databaseMappings.Count > 0)
                {
                    var mappingsSerialized = _databaseMappings.Serialize();
                    var file = Path.Combine(_backupRootFolder, DatabaseMappingFile);
                    _system.IO.File.WriteAllText(file, mappingsSerialized);
                    archive.CreateEntryFromFile(file, DatabaseMappingFile);
                    DeleteIfExists(file);
                }

                archive.CreateEntryFromFile(_infoFile, InfoFile);
                // The per-run log_latest.txt is stored in the archive as log.txt.
                archive.CreateEntryFromFile(_logPath, "log.txt");

                // The excluded-files log is only written while a Partial company folder is zipped,
                // so it may not exist.
                if (_system.IO.File.Exists(_excludedFilesLog))
                {
                    archive.CreateEntryFromFile(_excludedFilesLog, "excludedFiles.txt");
                }

                Log("Successfully created " + _zipFilePath, true);
            }

            string text = string.Empty;
            EventLogEntryType type = EventLogEntryType.Information;
            int eventid = (int)EventId.Information;

            if (e != null)
            {
                eventid = (int)EventId.Error;
                type = EventLogEntryType.Error;
                text = string.Format(CultureInfo.InvariantCulture, Properties.Resources.BackupFailed, e.ToString());
                settings.LastResult = BackupResult.Failed;
            }
            else if (_isCanceled)
            {
                eventid = (int)EventId.Warning;
                type = EventLogEntryType.Warning;
                text = Properties.Resources.BackupCanceled;
                settings.LastResult = BackupResult.Canceled;
            }
            else
            {
                text = Properties.Resources.BackupSuccess + Environment.NewLine + Environment.NewLine + _zipFilePath;
                settings.LastBackup = DateTime.Now;
                settings.LastResult = BackupResult.Success;
            }

            // The settings are saved for each outcome, so LastResult reflects the run that just
            // ended.
            SaveSettings(settings);
            _envService.LogEvent(text, type, eventid);
        }

        /// <summary>
        /// Derives every per-run path from _backupRootFolder and one timestamp, removes leftovers
        /// from earlier runs, and creates the temp folder. It then starts the info file with the
        /// date, the time and the assembly's file version.
        /// </summary>
        private void Initialize(bool autobackup)
        {
            if (!_system.IO.Directory.Exists(_backupRootFolder))
            {
                throw new DirectoryNotFoundException(_backupRootFolder);
            }

            var date = DateTime.Now;
            // One timestamp names both the zip and the temp folder of a run.
            var timestamp = date.ToString(TimestampFormat, CultureInfo.InvariantCulture);
            _zipFilePath = Path.Combine(_backupRootFolder, "backup" + timestamp + ".zip");
            _logPath = Path.Combine(_backupRootFolder, "log_latest.txt");
            _excludedFilesLog = Path.Combine(_backupRootFolder, "excludedFiles.txt");
            _masterLog = Path.Combine(_backupRootFolder, "log.txt");
            _infoFile = Path.Combine(_backupRootFolder, InfoFile);
            _tempFolder = Path.Combine(_backupRootFolder, "temp" + timestamp);

            // These files are deleted because the info file and excluded-files log are appended
            // to, and log_latest.txt must hold only this run.
            DeleteIfExists(_infoFile);
            DeleteIfExists(_logPath);
            DeleteIfExists(_excludedFilesLog);

            // Database backups are written into this folder before they are added to the archive.
            Directory.CreateDirectory(_tempFolder);

            var version = FileVersionInfo.GetVersionInfo(GetType().Assembly.Location).FileVersion;
            var infoText = "Backup created on " + date.ToLongDateString() + " at " + date.ToLongTimeString() +
                           " using System Administrator " + version;

            if (autobackup)
            {
                infoText += " via Windows Task Scheduler";
            }

            infoText += ".";

            AddInfoLine(infoText);
        }

        /// <summary>
        /// fileName is the path relative to the source folder, and its leading separator is
        /// trimmed. The method excludes anything under Accounting\WININST and any path containing
        /// CHANGE.QCM or CHANGE_QCM, compared case-insensitively through upper-casing.
        /// </summary>
        private bool IsValidGlobalDataFile(string fileName)
        {
            fileName = fileName.TrimStart('\\').ToUpperInvariant();

            return !(fileName.Contains(@"ACCOUNTING\WININST") || fileName.Contains("CHANGE.QCM") || fileName.Contains("CHANGE_QCM"));
        }

        /// <summary>
        /// Adds every subfolder, then every file, of sourceDirectoryName under relativePath in the
        /// archive. The filter gets each file's path relative to the source, such as
        /// "\SMDATA\A.DAT". A missing source folder is logged rather than treated as an error, and
        /// cancellation stops both loops.
        /// </summary>
        [SuppressMessage("Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Checked with If-Exists")]
        private void ZipDirectory(string sourceDirectoryName, string relativePath, IZipArchive archive, Predicate<string> filter = null)
        {
            if (_system.IO.Directory.Exists(sourceDirectoryName))
            {
                Log("Backing up " + sourceDirectoryName, false);
            }
            else
            {
                Log("Folder does not exist: " + sourceDirectoryName, true);
                return;
            }

            // The source folder path heads its block of entries in the excluded-files log.
            if (_logExcluded)
            {
                LogFileExclusion(sourceDirectoryName);
            }

            // We first need to add all the folders, including empty ones, so when the stream extracts the files they get copied into
            // an existing folder (creating the folder does not happen automatically)
            string[] folders = Directory.GetDirectories(sourceDirectoryName, "*", SearchOption.AllDirectories);
            for (int i = 0; i < folders.Length; i++)
            {
                if (_isCanceled)
                {
                    break;
                }

                var folder = folders[i];

                var folderInArchive = folder + Path.DirectorySeparatorChar; // Force a trailing slash, folders are identified like this
                // Replace removes every occurrence of the source path, not just the leading one.
                // Stripping the leading separator keeps Path.Combine from treating the remainder
                // as rooted and dropping relativePath.
                folderInArchive = folderInArchive.Replace(sourceDirectoryName, string.Empty);
                folderInArchive = folderInArchive.TrimStart('\\', '/');
                folderInArchive = Path.Combine(relativePath, folderInArchive);

                archive.CreateEntry(folderInArchive);
            }

            int filesMissed = 0;

            var files = Directory.GetFiles(sourceDirectoryName, "*", SearchOption.AllDirectories);
            for (int i = 0; i < files.Length; i++)
            {
                if (_isCanceled)
                {
                    break;
                }

                var file = files[i];
                // Worked example: source C:\Co1, file C:\Co1\SMDATA\A.DAT and relativePath
                // CompanyData\Co1 give "\SMDATA\A.DAT" for the filter and the entry
                // CompanyData\Co1\SMDATA\A.DAT.
                var fileInArchive = file.Replace(sourceDirectoryName, string.Empty);

                // Rejected files are counted and passed to the excluded-files log instead of being
                // added.
                if (filter != null && !filter(fileInArchive))
                {
                    LogFileExclusion(fileInArchive);
                    filesMissed++;
                    continue;
                }

                fileInArchive = fileInArchive.TrimStart('\\', '/');
                fileInArchive = Path.Combine(relativePath, fileInArchive);
                archive.CreateEntryFromFile(file, fileInArchive);
            }

            // A blank line closes this folder's block in the excluded-files log.
            if (_logExcluded && filesMissed > 0)
            {
                Log("Excluded " + filesMissed + " file(s)", false);
                LogFileExclusion(string.Empty);
            }
        }

        /// <summary>
        /// Keeps a Partial company's data files: .MKD and .DCT in PVDATA paths, .DAT and .DDF in
        /// SMDATA or POIVDATA paths, root-level files with a TS.NAM extension, any .DDF, .FSD or
        /// .IAI file, and a few named files at the root or in POIVDATA. Everything else is
        /// excluded.
        /// </summary>
        private bool IsValidCompanyDataFile(string fileName)
        {
            // The input may keep its leading separator, so it is trimmed before the "no backslash"
            // and exact-name tests below.
            var file = fileName.TrimStart('\\', '/').ToUpperInvariant();

            if (file.Contains("PVDATA") && HasExtension(file, new string[] { "MKD", "DCT" }))
            {
                return true;
            }

            if ((file.Contains("SMDATA") || file.Contains("POIVDATA")) && HasExtension(file, new string[] { "DAT", "DDF" }))
            {
                return true;
            }

            // A file counts as root-level when no backslash is left after trimming. With TS.NAM
            // extension ABC, "X.ABC" is kept but "SUB\X.ABC" is not kept by this rule.
            if (!file.Contains(@"\") && HasExtension(file, _tsNamExtensions))
            {
                return true;
            }

            if (HasExtension(file, new string[] { "DDF", "FSD", "IAI" }))
            {
                return true;
            }

            // These are exact comparisons, so these names are kept only at the folder root.
            if (file == @"PR.TAX" || file == @"TS.CTL" || file == @"TSWIN.INI" || file == @"MRC.XML" || file == @"DDF.CONFIG")
            {
                return true;
            }

            if (file == @"POIVDATA\DB.VER" || file == @"POIVDATA\PO.INI")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Each TS.NAM line longer than three characters contributes its first three characters,
        /// upper-cased: "ABC Ledger" adds "ABC". A line of exactly three characters is skipped. A
        /// missing file leaves an empty array, so that rule never matches.
        /// </summary>
        private void ReadtsNamExtensions()
        {
            var file = Path.Combine(_appDataFolder, "Accounting\\Misc\\TS.NAM");
            var extList = new List<string>();

            if (File.Exists(file))
            {
                string[] lines = File.ReadAllLines(file);
                foreach (var line in lines)
                {
                    if (line.Length > 3)
                    {
                        extList.Add(line.Substring(0, 3).ToUpper(CultureInfo.InvariantCulture));
                    }
                }
            }

            _tsNamExtensions = extList.ToArray();
        }

        /// <summary>
        /// Returns folderName when it is unused, otherwise folderName_1, _2 and so on: with "DATA"
        /// and "DATA_1" taken, it returns "DATA_2". Matching is case-sensitive, and the caller must
        /// add the result to usedNames.
        /// </summary>
        private string GetUniqueFolderName(HashSet<string> usedNames, string folderName)
        {
            // If a folder already exists in the archive with that name, rename it by adding a suffix to make it unique
            var newFolderName = folderName;
            var index = 1;

            while (usedNames.Contains(newFolderName))
            {
                newFolderName = folderName + "_" + index;
                index++;
            }

            return newFolderName;
        }

        /// <summary>
        /// This does nothing unless _logExcluded is set, so ZipDirectory can call it
        /// unconditionally.
        /// </summary>
        private void LogFileExclusion(string line)
        {
            if (_logExcluded)
            {
                _system.IO.File.AppendLine(_excludedFilesLog, line);
            }
        }

        /// <summary>
        /// This does nothing while _infoFile is null, which is the state before Initialize assigns
        /// it.
        /// </summary>
        private void AddInfoLine(string line)
        {
            if (_infoFile != null)
            {
                _system.IO.File.AppendLine(_infoFile, line);
            }
        }

        /// <summary>
        /// Best-effort delete used during cleanup. Null paths are skipped and every exception is
        /// swallowed, so cleanup cannot replace an exception that is already propagating.
        /// </summary>
        private void DeleteIfExists(string file)
        {
            try
            {
                if (file != null)
                {
                    _system.IO.File.Delete(file);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports whether the folder has an explicit, non-inherited Allow rule that grants exactly
        /// FullControl to the instance's SQL Server service account. UNC paths are reported as
        /// permitted without any check.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2241:ProvideCorrectArgumentsToFormattingMethods", Justification = "CompareTo doesn't work here")]
        private bool FolderHasSQLPermission(string folder, string instanceName)
        {
            // Network shares not supported
            if (folder.StartsWith("\\\\", StringComparison.Ordinal))
            {
                return true;
            }

            // For instance SQLEXPRESS this gives MSSQL$SQLEXPRESS, and the suffix match accepts
            // the account shown as NT SERVICE\MSSQL$SQLEXPRESS.
            string sqlUser = "MSSQL$" + instanceName;

            foreach (FileSystemAccessRule rule in Directory.GetAccessControl(folder).GetAccessRules(true, false, typeof(NTAccount)))
            {
                if (rule is FileSystemAccessRule && rule.AccessControlType == AccessControlType.Allow && (rule).FileSystemRights == FileSystemRights.FullControl && rule.IdentityReference.ToString().EndsWith(sqlUser, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Grants the service account FullControl through two rules. The first applies to the
        /// folder itself and replaces the account's existing Allow rule. The second is inherit-only
        /// and reaches subfolders and files, including the temp folder. The first rule is the one
        /// FolderHasSQLPermission looks for on later runs.
        /// </summary>
        private void SetFolderSQLPermission(string folder, string instanceName)
        {
            string sqlUser = "MSSQL$" + instanceName;
            var root = new FileSystemAccessRule(sqlUser, FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.NoPropagateInherit, AccessControlType.Allow);
            var folderInfo = new DirectoryInfo(folder);
            var ds = folderInfo.GetAccessControl(AccessControlSections.Access);
            bool modified;
            ds.ModifyAccessRule(AccessControlModification.Set, root, out modified);

            var rights = InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit;
            root = new FileSystemAccessRule(sqlUser, FileSystemRights.FullControl, rights, PropagationFlags.InheritOnly, AccessControlType.Allow);
            ds.ModifyAccessRule(AccessControlModification.Add, root, out modified);

            // Nothing changes on disk until the modified descriptor is written back here.
            folderInfo.SetAccessControl(ds);
        }
    }
}
