/*
 * Each test builds a throwaway Installation, then the services, wiring shared instances as the
 * program does, and TearDown deletes the installation's folder. A test either constructs
 * MainViewModel and uses one of its pages, or builds a progress view model directly, calls
 * DoBackgroundWork, and checks the Error it kept together with the saved settings or files.
 * External pieces are replaced by local ones: a shell script stands in for the logging service
 * installer, and an unanswered TCP listener for the database server.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using AdminUI.Models;
using AdminUI.Services;
using AdminUI.ViewModels;
using AdminUI.ViewModels.ConsoleProgress;
using NUnit.Framework;
using Sage.BISQL;
using Sage.SystemWrapper;
using ScheduleTasks;

namespace SystemAdministrator.Tests
{
	/// <summary>
	/// The main window's pages, through their view models over the services that the program gives them (as
	/// App.GetServiceContainer makes them). A page's progress window is WPF, so a console progress task's work is run
	/// as its window runs it (DoBackgroundWork).
	/// </summary>
	[TestFixture]
	public class ViewModelTests
	{
		private Installation _installation;
		private ServiceContainer _services;

		[SetUp]
		public void MakeInstallation()
		{
			// Created first, so its SAGE_DATA_FOLDER variable, registry values and PATH entry are
			// in place before any service is built.
			_installation = new Installation();
			var environment = new EnvironmentService();
			var system = new SystemContainer();
			// One ReplicationService instance serves both as the container's Replication and as
			// BackupService's dependency, and one SystemContainer is shared by all the services.
			var replication = new ReplicationService(environment, system);
			var loggingServiceManager = new LoggingServiceManager(system);
			_services = new ServiceContainer
			{
				System = system,
				Backup = new BackupService(system, replication, environment),
				Environment = environment,
				Replication = replication,
				SageWindowsServiceManager = new SageWindowsServiceManager(),
				Migrate = new MigrateService(),
				LoggingServiceManager = loggingServiceManager,
				DashboardManager = new DashboardManager(system),
			};
		}

		[TearDown]
		public void RemoveInstallation()
		{
			_installation.Dispose();
		}

		[Test]
		public void AtTheStart_TheSavedReplicationServerGivesTheCompanyRepository()
		{
			// Saved before MainViewModel is constructed, because the repository type is checked
			// right after construction.
			new ReplicationServer(_services.Environment.AccountingAppDataFolder).SetReplicationServerName(@"SQLHOST\SAGE300");

			var main = new MainViewModel(_services);

			Assert.IsInstanceOf<CompanyRepository>(main.CompanyRepo);
		}

		[Test]
		public void TheBackupPageSchedulesTheDailyBackup_ReplacingAnEarlierOne()
		{
			BackupViewModel page = new MainViewModel(_services).BackupViewModel;
			page.ScheduleHour = 5;
			page.ScheduleCommand.Execute(null);
			page.ScheduleHour = 3;
			// Scheduling a second time at hour 3 must leave one task, so the earlier 5 o'clock
			// task is replaced, not added to.
			page.ScheduleCommand.Execute(null);

			DataTable tasks = new ScheduleTask("Backup").Query();
			Assert.AreEqual(1, tasks.Rows.Count);
			Assert.AreEqual(Path.Combine(_services.Environment.AccountingSharedFolder, "SystemAdministrator.exe") + " /backup", tasks.Rows[0]["Task To Run"]);
			Assert.AreEqual(DateTime.Today.AddHours(3), DateTime.Parse((string)tasks.Rows[0]["Start Time"]));
			// P1D is the ISO 8601 duration of one day. The task's XML is searched for under
			// Data/Tasks, and Single requires exactly one Backup.xml.
			StringAssert.Contains("<Interval>P1D</Interval>", File.ReadAllText(Directory.GetFiles(Path.Combine(_installation.Data, "Tasks"), "Backup.xml", SearchOption.AllDirectories).Single()));
			// Removes the task through the service, and then checks that it is gone.
			_services.Backup.RemoveScheduledTask();
			Assert.IsFalse(new ScheduleTask("Backup").Exists());
		}

		[Test]
		public void AGuiBackupIntoAMissingFolder_KeepsItsErrorAndRecordsTheFailure()
		{
			// The folder under Root is never created, so the backup work throws
			// DirectoryNotFoundException.
			_services.Backup.SaveSettings(new BackupSettings { BackupFolder = Path.Combine(_installation.Root, "Missing") });
			var progress = new BackupProgressViewModel(_services.Backup);

			progress.DoBackgroundWork();

			Assert.IsInstanceOf<DirectoryNotFoundException>(progress.Error);
			// The failure is also saved: reloading the settings shows LastResult as Failed.
			Assert.AreEqual(BackupResult.Failed, _services.Backup.LoadSettings().LastResult);
		}

		[Test]
		public void DashboardSynch_IsRefusedBeforeTheServerIsLinkedToMobile()
		{
			// No link step runs first, so the work throws InvalidOperationException carrying that
			// resource message.
			var progress = new DashboardSynchProgressViewModel(_services.DashboardManager);

			progress.DoBackgroundWork();

			Assert.IsInstanceOf<InvalidOperationException>(progress.Error);
			Assert.AreEqual(AdminUI.Properties.Resources.Error_LinkToMobileBeforeSynch, progress.Error.Message);
		}

		[Test]
		public void TheMigratePageListsTheDataFolders_AndADataFolderMigrationRefusesALocalOldLocation()
		{
			// AddCompany appends the folder to tswk.dir, which is how it becomes the page's only
			// DataFolders row.
			string company = _installation.AddCompany("Acme");
			MigrateViewModel page = new MainViewModel(_services).MigrateViewModel;

			MigrateDataFolderRow row = page.DataFolders.Single();
			Assert.AreEqual(company, row.OldPath);
			// Backslashes are normalised so the suffix check works with either separator.
			StringAssert.EndsWith(Path.Combine("Data", "Acme") + Path.DirectorySeparatorChar, row.NewPath.Replace('\\', Path.DirectorySeparatorChar));

			var output = new StringWriter();
			TextWriter console = Console.Out;
			// The migration reports on Console. The finally block restores the real writer even if
			// the work throws, so later output is not swallowed.
			Console.SetOut(output);
			try
			{
				new MigrateProgressViewModel(_services.Migrate, page.DataFolders).DoBackgroundWork();
			}
			finally
			{
				Console.SetOut(console);
			}
			StringAssert.Contains("must be a UNC path", output.ToString());
			// The control file is still in place, so the refused migration left the company folder
			// as it was.
			Assert.IsTrue(File.Exists(Path.Combine(company, "TS.CTL")));
		}

		[Test]
		public void StartingTheLoggingService_InstallsItWhereItIsMissing_AndReportsAFailedInstall()
		{
			string installer = Path.Combine(_installation.Shared, "VelreLor.LoggingService.exe");
			string arguments = Path.Combine(_installation.Root, "arguments.txt");
			// The script writes its arguments to a file and exits with the code in EXIT; chmod
			// then makes it executable.
			File.WriteAllText(installer, "#!/bin/sh\necho \"$@\" > '" + arguments + "'\nexit $EXIT\n");
			System.Diagnostics.Process.Start("chmod", "+x \"" + installer + "\"").WaitForExit();
			ServicesViewModel page = new MainViewModel(_services).ServicesViewModel;

			Environment.SetEnvironmentVariable("EXIT", "0");
			page.StartLoggingServiceCommand.Execute(null);
			// With exit code 0, the command succeeds, and the installer was called with these
			// arguments.
			Assert.AreEqual("-a=LocalSystem -i", File.ReadAllText(arguments).Trim());

			Environment.SetEnvironmentVariable("EXIT", "5");
			// With exit code 5, the command throws InvalidOperationException, and the code appears
			// in the message.
			StringAssert.Contains("5", Assert.Throws<InvalidOperationException>(() => page.StartLoggingServiceCommand.Execute(null)).Message);
		}

		[Test]
		public void CancellingTheUpgradeOfTheConfigurationDatabase_LeavesTheDatabaseAlone()
		{
			// The SQL Server instance: a listener that only notes whether anything connects to it.
			var sqlServer = new TcpListener(IPAddress.Loopback, 0);
			sqlServer.Start();
			try
			{
				var upgrade = new UpgradeConfigurationDatabaseViewModel(new Sage.SQL.Server("127.0.0.1," + ((IPEndPoint)sqlServer.LocalEndpoint).Port));

				upgrade.OnCancel();

				// Pending is true only while a connection waits to be accepted; the listener never
				// accepts one.
				Assert.IsFalse(sqlServer.Pending(), "the cancel sent the server nothing, so no database was dropped");
			}
			finally
			{
				// Stopped in finally so the port is released even if the assertion fails.
				sqlServer.Stop();
			}
		}
	}
}
