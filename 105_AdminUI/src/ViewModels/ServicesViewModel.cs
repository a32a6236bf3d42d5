/*
 * Binds the services page's buttons to the service container: product Windows services by name,
 * the web-side installs and IIS reset, starting and stopping the logging service, and a dashboard
 * synchronization run in a progress window. Most commands call a service directly with no result
 * shown; only the synchronization reports an error. The container is read from MainViewModel when
 * the page is built, and each lambda reads its service property from it when the command runs.
 */
using System.Collections.Generic;
using System.Windows.Input;
using AdminUI.Properties;
using AdminUI.ViewModels.ConsoleProgress;
using VelreLor.MvvmInfrastructure.Commands;

namespace AdminUI.ViewModels
{
    /// <summary>
    /// The services page: starting and stopping the product's Windows services, installing the
    /// Worker Engine and File Expiration services, resetting IIS, the logging service, and the
    /// mobile dashboard's synchronization.
    /// </summary>
    public class ServicesViewModel : BaseViewModel
    {
        private readonly MainViewModel _main;

        public ServicesViewModel(MainViewModel main)
        {
            _main = main;
            ServiceContainer services = main.Services;
            // Read once here, so the list shown is whatever the manager gave at construction.
            ServiceNames = services.SageWindowsServiceManager.Names;
            // Start and Stop are enabled only while a service name is selected.
            StartServiceCommand = new RelayCommand(_ => services.SageWindowsServiceManager.StartService(SelectedService), _ => SelectedService != null);
            StopServiceCommand = new RelayCommand(_ => services.SageWindowsServiceManager.StopService(SelectedService), _ => SelectedService != null);
            InstallWorkerEngineCommand = new RelayCommand(_ => services.WebConfig.InstallWorkerEngine());
            InstallFileExpirationServiceCommand = new RelayCommand(_ => services.WebConfig.InstallFileExpirationService());
            ResetIISCommand = new RelayCommand(_ => services.WebConfig.ResetIIS());
            StartLoggingServiceCommand = new RelayCommand(_ => services.LoggingServiceManager.Start());
            StopLoggingServiceCommand = new RelayCommand(_ => services.LoggingServiceManager.Stop());
            SynchDashboardCommand = new RelayCommand(_ => SynchDashboard());
        }

        public IEnumerable<string> ServiceNames { get; }

        public string SelectedService { get; set; }

        public ICommand StartServiceCommand { get; }

        public ICommand StopServiceCommand { get; }

        public ICommand InstallWorkerEngineCommand { get; }

        public ICommand InstallFileExpirationServiceCommand { get; }

        public ICommand ResetIISCommand { get; }

        public ICommand StartLoggingServiceCommand { get; }

        public ICommand StopLoggingServiceCommand { get; }

        public ICommand SynchDashboardCommand { get; }

        /// <summary>
        /// ShowProgress runs the synchronization in its modal window; once it closes, an Error
        /// recorded by the progress model is shown here.
        /// </summary>
        private void SynchDashboard()
        {
            var progress = new DashboardSynchProgressViewModel(_main.Services.DashboardManager);
            _main.ShowProgress(progress);
            if (progress.Error != null)
                _main.Services.System.Windows.MessageBox.ShowError(progress.Error.Message, Resources.MainWindowTitle);
        }
    }
}
