/*
 * Starts the WPF application in one of two modes. With command-line arguments it runs one
 * maintenance subcommand on the console (backup, writing a SQL instance name to config files,
 * resetting SQL logins, packaging or deleting logs) and then shuts down with an exit code; with no
 * arguments it builds and shows the main window. Both modes run only after the SSV check passes
 * and GetServiceContainer has filled _services, which every command helper and RunApp reads. In
 * window mode, unhandled exceptions go to the Windows event log, and domain-level ones also go to
 * Sentry when a DSN is set. On exit the user settings are saved and the static mutex is disposed
 * if it was set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using AdminUI.Models;
using AdminUI.Properties;
using AdminUI.Services;
using AdminUI.ViewModels;
using AdminUI.ViewModels.ConsoleProgress;
using AdminUI.Views;
using SharpRaven;
using SharpRaven.Data;
using Sage.CommandLine;
using Sage.Configuration.SSV;
using Sage.SQL;
using Sage.SystemWrapper;

namespace AdminUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Set from an environment variable in RunApp and stays null in command-line mode; a null,
        /// empty or whitespace value turns off Sentry reporting.
        /// </summary>
        private string _sentryDsn;

        /// <summary>
        /// Static, so it can be assigned outside this class; App_OnExit disposes it only when it is
        /// non-null, so exit works whether or not it was ever assigned.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA2211:NonConstantFieldsShouldNotBeVisible", Justification = "Mutex to be obtained by the Connection dialog when connected to database and will be disposed of when application terminate.")]
        public static Sage.SQL.Mutex SingleInstanceMutex;
        public const string SingleInstanceMutexName = "System Administrator UI Single Instance";
        /// <summary>
        /// Null until App_OnStartup builds it after the SSV check, so no helper below may run
        /// before that point.
        /// </summary>
        private ServiceContainer _services;

        private void App_OnExit(object sender, ExitEventArgs e)
        {
            // Runs in both console and window mode, since both end through Shutdown.
            Settings.Default.Save();

            SingleInstanceMutex?.Dispose();
        }

        private void App_OnStartup(object sender, StartupEventArgs e)
        {
            // Vet our configuration is SSV-compliant
            if (!SSVAppStartupChecker.Exec())
            {
                // A failed check stops the app before any services are built; the return is needed
                // because Shutdown does not end this handler.
                MessageBox.Show(AdminUI.Properties.Resources.Error_SSVFailed, AdminUI.Properties.Resources.Title_ErrorDialog, MessageBoxButton.OK, MessageBoxImage.Hand,
                    MessageBoxResult.OK);
                Shutdown();
                return;
            }

            _services = GetServiceContainer();

            // Access the command-line arguments.
            if (e.Args.Length > 0)
            {
                // The -1 argument matches the Win32 value for the parent process's console, so
                // Console output reaches the terminal that started the app.
                NativeMethods.AttachConsole(-1);

                // When replication reports a server name, it becomes the default for -s, so
                // LinkToMobile and RepairServices can run without the option; a null or empty name
                // gives no default.
                var defaultServer = _services.Replication.GetReplicationServerName();

                var serverArg = string.IsNullOrEmpty(defaultServer)
                    ? new Argument<string>('s', "Server", "Name of the SQL Server instance to connect to.")
                    {
                        Example = Environment.MachineName + @"\SAGE300ELNETIA"
                    }
                    : new Argument<string>('s', "Server", "Name of the SQL Server instance to connect to.", defaultServer)
                    {
                        Example = Environment.MachineName + @"\SAGE300ELNETIA"
                    };

                // Backup, RetrieveLogs and DeleteLogs take no arguments, while LinkToMobile and
                // RepairServices share one serverArg instance whose Value is read after parsing.
                var backupCommand = new SubCommand("Backup", "Run backup", new Argument[0]);
                var linkToMobileCommand = new SubCommand("LinkToMobile",
                    "Write SQL instance name to mobile config files",
                    new Argument[] { serverArg });
                var repairServicesCommand = new SubCommand("RepairServices", "Resets SQL security settings.", new Argument[] { serverArg });
                var retrieveLogsCommand = new SubCommand("RetrieveLogs", "Retrieves and packages 300 ELNETIA logs.", new Argument[0]);
                var deleteLogsCommand = new SubCommand("DeleteLogs", "Deletes 300 ELNETIA logs.", new Argument[0]);

                var parser = new CommandArgs(
                    new List<SubCommand>
                    {
                        backupCommand,
                        linkToMobileCommand,
                        repairServicesCommand,
                        retrieveLogsCommand,
                        deleteLogsCommand
                    }, "Sage System Administrator");

                var exitCode = 0;
                try
                {
                    // Parse fills serverArg.Value and records the subcommand; in the else-if chain
                    // below at most one branch runs, and if none matches the exit code stays 0.
                    parser.Parse(e.Args);

                    if (parser.IsParsedSubCommand("Backup"))
                    {
                        DoBackup();
                    }
                    else if (parser.IsParsedSubCommand("LinkToMobile"))
                    {
                        LinkToMobile(serverArg.Value);
                    }
                    else if (parser.IsParsedSubCommand("RepairServices"))
                    {
                        RepairServices(serverArg.Value);
                    }
                    else if (parser.IsParsedSubCommand("RetrieveLogs"))
                    {
                        RetrieveLogs();
                    }
                    else if (parser.IsParsedSubCommand("DeleteLogs"))
                    {
                        DeleteLogs();
                    }
                }
                catch (CommandLineException ex)
                {
                    // Argument errors are written to the console, and exitCode stays 0 on this
                    // path.
                    ex.WriteToConsole();
                }
                catch (Exception ex)
                {
                    // Any other failure from a subcommand prints only its message and gives exit
                    // code 1.
                    Console.WriteLine(ex.Message);
                    exitCode = 1;
                }

                // Reached on success and on failure alike; a failed command gives a non-zero exit code.
                Shutdown(exitCode);
            }
            else
            {
                RunApp();
            }
        }

        private void RunApp()
        {
            _sentryDsn = Environment.GetEnvironmentVariable(AdminUI.Properties.Resources.SentryDNSEnvironmentVariableName);

            // Threads created in this AppDomain get the current Windows user as their principal,
            // so role checks on them see that account.
            AppDomain.CurrentDomain.SetThreadPrincipal(new WindowsPrincipal(WindowsIdentity.GetCurrent()));
            // Dispatcher exceptions on the UI thread are logged and marked handled, so the app
            // keeps running; domain-level exceptions are logged and may be sent to Sentry but
            // cannot be suppressed here.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;

            // Upgrade the user settings when needed
            if (Settings.Default.UpgradeRequired)
            {
                // Upgrade brings in settings from the previous application version; clearing the
                // flag and saving makes this happen only once.
                Settings.Default.Upgrade();
                Settings.Default.UpgradeRequired = false;
                Settings.Default.Save();
            }

            var vm = new MainViewModel(_services);

            var view = new MainView
            {
                DataContext = vm
            };

            // MainWindow is set before the tab check and before vm.View is assigned from it.
            MainWindow = view;

            if (!vm.ShowDatabaseSettingTab)
            {
                view.DisableReplicationTab();
            }


            vm.View = (MainView)MainWindow;
            // Gives the restore view model the RestoreView hosted in the restore tab; the cast
            // throws if the tab holds another type.
            vm.RestoreViewModel.RestoreView = (RestoreView)view.RestoreTab.Content;

            // When the database changes, we need to reload the database settings and the replicator tab.
            //
            // WARNING: This will cause refreshes of related models and underlying connections so be careful any time
            // you plan to add references to this.
            vm.DatabaseChanged += (eventSender, eventArgs) =>
            {
                // The repository is rebuilt for the newly selected configuration database first,
                // so both reloads run after CompanyRepo points at it.
                vm.CompanyRepo = new CompanyRepository(vm.ConfigurationDatabase);

                vm.DatabaseSettingsViewModel.ReloadCompanies();
                vm.ReplicatorViewModel.ReloadCompanies();
            };

            MainWindow.Show();
        }

        void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            // If there's an exception within an exception then we want to record the one that likely caused the issue.
            if (e.Exception.InnerException != null)
            {
                // Only the inner exception's text is logged when one exists, while the dialog
                // below shows the outer exception's message.
                EventLog.WriteEntry(AdminUI.Properties.Resources.EventLogSource, e.Exception.InnerException.ToString(), EventLogEntryType.Error, 28); //EventId for a Standard .NET Application Exception.
            }
            else
            {
                EventLog.WriteEntry(AdminUI.Properties.Resources.EventLogSource, e.Exception.ToString(), EventLogEntryType.Error, 28); //EventId for a Standard .NET Application Exception.
            }

            MessageBox.Show(MainWindow, string.Format(CultureInfo.InvariantCulture, AdminUI.Properties.Resources.ApplicationUnhandledExceptionMessage, e.Exception.Message), AdminUI.Properties.Resources.ApplicationUnhandledExceptionTitle, MessageBoxButton.OK, MessageBoxImage.Hand, MessageBoxResult.OK);
            // Marking the exception handled keeps the dispatcher running, so the window stays open
            // after the message box.
            e.Handled = true;
            
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // ExceptionObject is typed as object, so Convert.ToString writes its ToString text
            // with the invariant culture.
            EventLog.WriteEntry(AdminUI.Properties.Resources.EventLogSource, Convert.ToString(e.ExceptionObject, CultureInfo.InvariantCulture), EventLogEntryType.Error, 28); //EventId for a Standard .NET Application Exception.

            // Sentry reporting happens only when RunApp read a non-blank DSN, and a new client is
            // created for each event.
            if (!string.IsNullOrWhiteSpace(_sentryDsn))
            {
                var ravenClient = new RavenClient(_sentryDsn);
                var exception = (Exception) e.ExceptionObject;
                var sentryEvent = new SentryEvent(exception);
                ravenClient.Capture(sentryEvent);
            }
        }

        /// <summary>
        /// The environment, system wrapper, replication and logging manager are each created once
        /// and shared, so Backup and Restore use the same replication instance as the Replication
        /// property.
        /// </summary>
        private ServiceContainer GetServiceContainer()
        {
            var environment = new EnvironmentService();
            var systemWrapper = new SystemContainer();
            var replication = new ReplicationService(environment, systemWrapper);
            var loggingServiceManager = new LoggingServiceManager(systemWrapper);

            return new ServiceContainer()
            {
                WebConfig = new WebConfigService(environment),
                System = systemWrapper,
                Backup = new BackupService(systemWrapper, replication, environment),
                Restore = new RestoreService(systemWrapper, replication, environment),
                Environment = environment,
                Replication = replication,
                DatabaseInitializer = new ReplicatorInitializationService(environment, systemWrapper),
                ReplicatorEnvironment = new JalroBexEnvironment(),
                SageWindowsServiceManager = new SageWindowsServiceManager(),
                Migrate = new MigrateService(),
                LoggingServiceManager = loggingServiceManager,
                LogDeletionService = new LogDeletionService(loggingServiceManager),
                LoggingConfigService = new LoggingConfigService(),
                Dialog = new DialogService(),
                DashboardManager = new DashboardManager(systemWrapper)
            };
        }

        private void DoBackup()
        {
            // Backup runs on the calling thread; the completion line prints only if it returns
            // without throwing, and otherwise App_OnStartup prints the message and exits with 1.
            _services.Backup.Backup(true);
            Console.WriteLine("Backup complete.");
        }

        private void LinkToMobile(string sqlInstance)
        {
            // The progress view model's work runs directly on this thread, with no window shown.
            var model = new WebConfigProgressViewModel(_services.WebConfig, sqlInstance);

            model.DoBackgroundWork();
            Console.WriteLine("Link to mobile complete.");
        }

        private void RepairServices(string sqlInstance)
        {
            Console.Write("Repairing services...");
            // The reset runs on a pool thread while this thread prints a dot every 500 ms, so a
            // 2.2-second reset shows four or five dots.
            var task = Task.Run(() =>
            {
                SqlServerService.ResetLogins(sqlInstance, WindowsIdentity.GetCurrent().Name, string.Empty);
            });

            while (!task.IsCompleted)
            {
                Thread.Sleep(500);
                Console.Write(".");
            }

            // Once the task has completed, Wait rethrows any fault as an AggregateException, which
            // the caller's catch reports with exit code 1.
            task.Wait();
            Console.WriteLine();
            Console.WriteLine(@"Repair services complete.");
        }

        private void RetrieveLogs()
        {
            Console.Write("Retrieving and Packaging Logs...");

            // The zip always goes to the same file name in the shared directory.
            var outputZipPath =
                Path.Combine(RegistryPaths.SharedDirectoryPath, "ELNETIA300Logs.zip");

            var logZippingService = new LogZippingService();
            var task = Task.Run(() =>
            {
                return logZippingService.RetrieveAndZipLogs(outputZipPath);
            });

            while (!task.IsCompleted)
            {
                Thread.Sleep(500);
                Console.Write(".");
            }

            // Result blocks until the task is done and throws if it faulted; true means logs were
            // found and zipped, and false prints "No logs found."
            if (task.Result)
            {
                Console.WriteLine("Retrieved and Packaged Logs successfully.");
            }
            else
            {
                Console.WriteLine("No logs found.");
            }

            task.Wait();
            Console.WriteLine();
            Console.WriteLine(@"Retrieve logs complete.");
        }

        private void DeleteLogs()
        {
            Console.Write("Deleting Logs...");

            // The deletion service comes from the container, where it shares the logging manager
            // built in GetServiceContainer.
            var logDeletionService = _services.LogDeletionService;
            var task = Task.Run(() =>
            {
                return logDeletionService.DeleteLogs();
            });

            while (!task.IsCompleted)
            {
                Thread.Sleep(500);
                Console.Write(".");
            }

            // Wait rethrows any fault from DeleteLogs, so the caller prints the error and sets
            // exit code 1.
            task.Wait();
            Console.WriteLine();
            Console.WriteLine(@"Delete logs complete.");
        }
    }
}
