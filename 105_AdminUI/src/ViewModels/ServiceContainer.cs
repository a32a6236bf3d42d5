/*
 * Holds the program's services as settable properties with no checks, so each is null until
 * whoever builds the container assigns it; MainViewModel and its pages reach them through
 * MainViewModel.Services.
 */
using AdminUI.Services;
using AdminUI.Services.Interfaces;
using Sage.SystemWrapper;

namespace AdminUI.ViewModels
{
    /// <summary>The services the program's view models and console commands work through.</summary>
    public class ServiceContainer
    {
        public IWebConfigService WebConfig { get; set; }

        public ISystemContainer System { get; set; }

        public IBackupService Backup { get; set; }

        public IRestoreService Restore { get; set; }

        public IEnvironmentService Environment { get; set; }

        public IReplicationService Replication { get; set; }

        public ReplicatorInitializationService DatabaseInitializer { get; set; }

        /// <summary>
        /// The requirement check behind MainViewModel.ShowDatabaseSettingTab.
        /// </summary>
        public IJalroBexEnvironment ReplicatorEnvironment { get; set; }

        public ISageWindowsServiceManager SageWindowsServiceManager { get; set; }

        public IMigrateService Migrate { get; set; }

        public ILoggingServiceManager LoggingServiceManager { get; set; }

        /// <summary>
        /// Stops the logging service before deleting the log files.
        /// </summary>
        public LogDeletionService LogDeletionService { get; set; }

        public LoggingConfigService LoggingConfigService { get; set; }

        public DialogService Dialog { get; set; }

        public IDashboardManager DashboardManager { get; set; }
    }
}
