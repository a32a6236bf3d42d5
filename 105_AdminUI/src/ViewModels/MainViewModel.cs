using System;
using System.Security;
using System.Windows.Input;
using AdminUI.Services;
using AdminUI.Services.Interfaces;
using AdminUI.ViewModels.ConsoleProgress;
using AdminUI.ViewModels.Dialog;
using AdminUI.Views;
using Sage.SQL;
using VelreLor.MvvmInfrastructure.Commands;

namespace AdminUI.ViewModels
{
    /// <summary>
    /// The main window: the log-on that security asks for, the SQL Server and configuration
    /// database the program works on, and the pages (replication settings, replicator, restore, backup,
    /// migration, services).
    /// </summary>
    public class MainViewModel : BaseViewModel
    {
        private Database _configurationDatabase;
        private string _logOnError;

        public MainViewModel(ServiceContainer services)
        {
            Services = services ?? throw new ArgumentNullException(nameof(services));
            RestoreViewModel = new RestoreViewModel(this);
            DatabaseSettingsViewModel = new DatabaseSettingsViewModel(this);
            ReplicatorViewModel = new ReplicatorViewModel(this);
            BackupViewModel = new BackupViewModel(this);
            MigrateViewModel = new MigrateViewModel(services);
            ServicesViewModel = new ServicesViewModel(this);
            IsLoggedOn = !services.Environment.IsSecurityEnabled();
            ConnectCommand = new RelayCommand(_ =>
            {
                var view = new MssqlConnectView();
                view.DataContext = new MssqlConnectViewModel(this) { View = view };
                view.DisableMainWindowShowDialog();
            });
            using (Server server = services.Replication.GetReplicationServer())
            {
                if (server != null)
                {
                    // App subscribes to DatabaseChanged after this, so its handler's work is done here (pages left empty when unreachable).
                    ConfigurationDatabase = server.GetConfigurationDatabase();
                    CompanyRepo = new CompanyRepository(ConfigurationDatabase);
                    if (server.IsConnectionPossible(5))
                    {
                        DatabaseSettingsViewModel.ReloadCompanies();
                        ReplicatorViewModel.ReloadCompanies();
                    }
                }
            }
        }

        /// <summary>Raised when the program changes to another configuration database.</summary>
        public event EventHandler DatabaseChanged;

        public ServiceContainer Services { get; }

        public Views.Interfaces.IWindow View { get; set; }

        public RestoreViewModel RestoreViewModel { get; }

        public DatabaseSettingsViewModel DatabaseSettingsViewModel { get; }

        public ReplicatorViewModel ReplicatorViewModel { get; }

        public BackupViewModel BackupViewModel { get; }

        public MigrateViewModel MigrateViewModel { get; }

        public ServicesViewModel ServicesViewModel { get; }

        public ICompanyRepository CompanyRepo { get; set; }

        /// <summary>Opens the SQL Server connect dialog.</summary>
        public ICommand ConnectCommand { get; }

        /// <summary>The SQL Server instance the connect dialog connected to.</summary>
        public Server SQLServer { get; set; }

        public bool IsLocalServer { get; set; }

        public void SetBusy(bool busy)
        {
            IsBusy = busy;
        }

        /// <summary>Runs a console progress task in its window; a failure of the task's work is shown once the window closes.</summary>
        public bool? ShowProgress(ConsoleProgressViewModel progress)
        {
            bool? result = new ConsoleProgressView { DataContext = progress }.ShowDialog();
            if (progress.LastError != null)
                Services.System.Windows.MessageBox.ShowError(progress.LastError.Message, Properties.Resources.MainWindowTitle);
            return result;
        }

        /// <summary>Creates the configuration database in a progress window; true when it was created, null when the window was closed.</summary>
        public bool? LaunchCreateConfigurationDatabaseProgress(Server server)
        {
            return new ConsoleProgressView { DataContext = new CreateConfigurationDatabaseViewModel(Services.SageWindowsServiceManager, server) }.ShowDialog();
        }

        /// <summary>Upgrades the configuration database in a progress window; true when it was upgraded.</summary>
        public bool? LaunchUpgradeConfigurationDatabaseProgress(Server server)
        {
            return new ConsoleProgressView { DataContext = new UpgradeConfigurationDatabaseViewModel(server) }.ShowDialog();
        }

        public Database ConfigurationDatabase
        {
            get { return _configurationDatabase; }
            set
            {
                _configurationDatabase = value;
                OnPropertyChanged(nameof(ConfigurationDatabase));
                DatabaseChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Replication settings are offered only on a machine that meets the replicator's requirements.</summary>
        public bool ShowDatabaseSettingTab
        {
            get
            {
                try
                {
                    Services.ReplicatorEnvironment.Verify();
                    return true;
                }
                catch (InvalidOperationException)
                {
                    return false;
                }
            }
        }

        /// <summary>True once the user has logged on, or when security is off.</summary>
        public bool IsLoggedOn { get; private set; }

        public string LogOnError
        {
            get { return _logOnError; }
            private set
            {
                _logOnError = value;
                OnPropertyChanged(nameof(LogOnError));
            }
        }

        /// <summary>
        /// Lets in only a user of the product's security who holds the Application Administrator
        /// role; anyone else is refused with the reason.
        /// </summary>
        public bool LogOn(string userName, SecureString password)
        {
            Tuple<bool, string> result = Services.Environment.ValidateLogOn(userName, password);
            IsLoggedOn = result.Item1;
            LogOnError = result.Item2;
            OnPropertyChanged(nameof(IsLoggedOn));
            return IsLoggedOn;
        }
    }
}
