/*
 * Runs the administrator's backup, restore, log and replication jobs end to end against a
 * throwaway installation that is made fresh for each test. The services share one
 * EnvironmentService and one SystemContainer. ReplicationService is built from both and passed to
 * backup and restore, so all of them work on the same folders. Backups go to a Backups folder
 * under the installation root and are opened with ZipArchive to check their entry paths. The
 * scheduled-task test creates a real task through the task commands and then removes it.
 */
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using AdminUI.Models;
using AdminUI.Services;
using NUnit.Framework;
using Sage.GeneratedORM.Replicator;
using Sage.SystemWrapper;
using ScheduleTasks;

namespace SystemAdministrator.Tests
{
	/// <summary>The System Administrator's jobs, through the services that its console commands and view models call.</summary>
	[TestFixture]
	public class AdministrationTests
	{
		/// <summary>
		/// A temp folder for each test, with the environment variable and registry values pointing
		/// at it. It is disposed after every test.
		/// </summary>
		private Installation _installation;
		private EnvironmentService _environment;
		private SystemContainer _system;
		private ReplicationService _replication;

		[SetUp]
		public void MakeInstallation()
		{
			_installation = new Installation();
			_environment = new EnvironmentService();
			_system = new SystemContainer();
			_replication = new ReplicationService(_environment, _system);
		}

		[TearDown]
		public void RemoveInstallation()
		{
			// Deletes the whole temp root, so files a test writes under it need no cleanup of
			// their own.
			_installation.Dispose();
		}

		[Test]
		public void BackupZipsTheGlobalReplicatorAndCompanyFolders()
		{
			string global = Path.Combine(_installation.Data, "Accounting", "Global");
			Directory.CreateDirectory(global);
			File.WriteAllText(Path.Combine(global, "GLOBAL.MKD"), "global");
			// This folder lies under the machine's common application data, outside the temp root,
			// so TearDown does not remove it.
			string replicator = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "JalroBex");
			Directory.CreateDirectory(replicator);
			// A unique file name keeps test runs apart, and the finally block below deletes the
			// file even if the backup throws.
			string replicatorFile = Path.Combine(replicator, "settings" + Guid.NewGuid().ToString("N") + ".txt");
			File.WriteAllText(replicatorFile, "replicator");
			string company = _installation.AddCompany("Acme");
			File.WriteAllText(Path.Combine(company, "JCM_MASTER.MKD"), "jobs");
			string backups = Path.Combine(_installation.Root, "Backups");
			Directory.CreateDirectory(backups);
			var backup = new BackupService(_system, _replication, _environment);
			// Backup reads its target folder from the saved settings, so the settings are saved
			// before Backup runs.
			backup.SaveSettings(new BackupSettings { BackupFolder = backups });

			try
			{
				backup.Backup(true);
			}
			finally
			{
				File.Delete(replicatorFile);
			}

			string zip = Directory.GetFiles(backups, "backup*.zip").Single();
			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				// Entry names are changed to forward slashes so the checks hold whichever
				// separator the archive used.
				string[] entries = archive.Entries.Select(e => e.FullName.Replace('\\', '/')).ToArray();
				Assert.Contains("ProgramData/9.5/Accounting/Global/GLOBAL.MKD", entries);
				Assert.Contains("ProgramData/JalroBex/" + Path.GetFileName(replicatorFile), entries);
				Assert.Contains("CompanyData/Acme/JCM_MASTER.MKD", entries);
				Assert.Contains("databaseMappings.xml", entries);
				// info.txt names the companies that were backed up.
				StringAssert.Contains("Acme", new StreamReader(archive.GetEntry("info.txt").Open()).ReadToEnd());
			}
			// The outcome is written back into the settings, so reloading them shows it.
			Assert.AreEqual(BackupResult.Success, backup.LoadSettings().LastResult);
		}

		[Test]
		public void APartialBackupKeepsTheCompanysControlFileAndLeavesOutOtherFiles()
		{
			string company = _installation.AddCompany("Acme");
			// A control file that reads Partial limits what is taken from this company: TS.CTL
			// goes in, and other files such as notes.txt do not.
			File.WriteAllText(Path.Combine(company, "backup.txt"), "Partial");
			File.WriteAllText(Path.Combine(company, "notes.txt"), "notes");
			string backups = Path.Combine(_installation.Root, "Backups");
			Directory.CreateDirectory(backups);
			var backup = new BackupService(_system, _replication, _environment);
			backup.SaveSettings(new BackupSettings { BackupFolder = backups });

			backup.Backup(true);

			using (ZipArchive archive = ZipFile.OpenRead(Directory.GetFiles(backups, "backup*.zip").Single()))
			{
				string[] entries = archive.Entries.Select(e => e.FullName.Replace('\\', '/')).ToArray();
				Assert.Contains("CompanyData/Acme/TS.CTL", entries);
				Assert.IsFalse(entries.Contains("CompanyData/Acme/notes.txt"));
			}
		}

		[Test]
		public void RestoreBringsBackTheCompanyFoldersOfABackup()
		{
			string company = _installation.AddCompany("Acme");
			string file = Path.Combine(company, "JCM_MASTER.MKD");
			File.WriteAllText(file, "jobs");
			string backups = Path.Combine(_installation.Root, "Backups");
			Directory.CreateDirectory(backups);
			var backup = new BackupService(_system, _replication, _environment);
			backup.SaveSettings(new BackupSettings { BackupFolder = backups });
			backup.Backup(false);
			string zip = Directory.GetFiles(backups, "backup*.zip").Single();
			// The file is removed after the backup, so the final read can only pass if restore
			// puts it back.
			File.Delete(file);
			var restore = new RestoreService(_system, _replication, _environment);
			DatabaseMappings mappings;
			using (ZipArchive archive = ZipFile.OpenRead(zip))
			{
				// The mappings stored in the archive give each company's name and folders, and
				// every company is marked for restore below.
				mappings = DatabaseMappings.Deserialize(new StreamReader(archive.GetEntry("databaseMappings.xml").Open()).ReadToEnd());
			}

			// A path that does not exist returns null instead of throwing.
			Assert.IsNull(restore.GetBackupFileInfo(file + ".missing"));
			StringAssert.StartsWith("Backup created on", restore.GetBackupFileInfo(zip));
			restore.Restore(zip, new RestoreOptions
			{
				Companies = mappings.Select(m => new CompanyRestoreOptions { CompanyName = m.CompanyName, BackupFolder = m.BackupFolder, FolderPath = m.FolderPath, Restore = true }).ToList(),
			});

			Assert.AreEqual("jobs", File.ReadAllText(file));
		}

		[Test]
		public void RetrieveLogsZipsTheDefaultLogSetAndDeleteLogsRemovesIt()
		{
			// A log file in the shared folder, which is part of the default set that both log
			// services work on.
			File.WriteAllText(Path.Combine(_installation.Shared, "ELNETIA300Infrastructure.log"), "logged");
			string output = Path.Combine(RegistryPaths.SharedDirectoryPath, "ELNETIA300Logs.zip");

			Assert.IsTrue(new LogZippingService().RetrieveAndZipLogs(output));
			using (ZipArchive archive = ZipFile.OpenRead(output))
			{
				// The archive entry has a prefix in front of the log file's name.
				Assert.IsNotNull(archive.GetEntry("VelreLor Logging Service_ELNETIA300Infrastructure.log"));
			}

			Assert.IsTrue(new LogDeletionService(new LoggingServiceManager(_system)).DeleteLogs());
			// Deleting the logs removes the file from the shared folder itself.
			Assert.IsFalse(File.Exists(Path.Combine(_installation.Shared, "ELNETIA300Infrastructure.log")));
		}

		[Test]
		public void StartingReplicationCreatesTheScheduledTaskThatRunsTheReplicator()
		{
			var company = new CompanyModel
			{
				CompanyName = "Acme",
				DatabaseSetting = new Database_Setting { DatabaseName = "Acme1", Database = new Sage.SQL.Server(@"SQLHOST\SAGE300").GetDatabase("Acme1") },
			};

			// The task name is built from the database name, Acme1, not from the company name.
			ScheduleTask task = _replication.UpsertScheduledTask(company);

			DataRow row = task.Query().Rows[0];
			// Slashes are changed to backslashes before the task-folder prefix is compared.
			StringAssert.StartsWith(@"\Sage 300 ELNETIA\Sage_Repl_Acme1_", ((string)row["TaskName"]).Replace('/', '\\'));
			// The command runs the replicator from the accounting shared folder, with the server
			// and the database each quoted.
			Assert.AreEqual(Path.Combine(_environment.AccountingSharedFolder, "JalroBex.exe") + " Replicate --Server \"SQLHOST\\SAGE300\" --Database \"Acme1\"",
				row["Task To Run"]);
			// Exactly one task matches the name filter.
			Assert.AreEqual(1, ScheduleTaskCommands.GetTasks(name => name.Contains("Sage_Repl_Acme1_")).Count);
			_replication.RemoveScheduledTask(company);
			Assert.IsFalse(task.Exists());
		}
	}
}
