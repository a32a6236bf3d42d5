using System;
using System.Linq;
using System.Windows;
using Sage.ELNETIA.Licensing.Interfaces;
using VelreLor.LicenseAdmin.Core;
using VelreLor.LicenseAdmin.Core.Interfaces;
using VelreLor.LicenseAdmin.Core.Services;
using VelreLor.LicenseAdmin.Core.Utilities;
using VelreLor.LicenseAdmin.Infrastructure.Services;
using VelreLor.LicenseAdmin.ViewModels;
using VelreLor.LicenseAdmin.ViewModels.ViewModels;
using VelreLor.LicenseAdmin.Windows;
using Sage.Diagnostics;

namespace VelreLor.LicenseAdmin
{
    /// <summary>
    ///     The license administration application.
    /// </summary>
    public class LicensingApplication : Application
    {
        private MainWindow _view;

        /// <summary>
        ///  The license administration service.
        /// </summary>
        private ILicenseAdminService _licenseAdminService;

        /// <summary>
        ///  The license proxy service.
        /// </summary>
        private ILicenseProxyService _licenseProxyService;

        /// <summary>
        ///  The mobile license service.
        /// </summary>
        private IMobileLicenseService _mobileLicenseService;

        private bool _silentMode;
        private bool _deauthorize;
        private bool _license;
        private bool _supportTools;

        /// <summary>
        /// The program entry point.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            var app = new LicensingApplication();
            app.Run();
        }

        /// <summary>
        ///     Raises the <see cref="E:System.Windows.Application.Startup" /> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.StartupEventArgs" /> that contains the event data.</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            // Each service wraps the one built before it, so this order must hold: proxy, then
            // admin, then mobile.
            _licenseProxyService = new LicenseProxyService();
            _licenseAdminService = new LicenseAdminService(_licenseProxyService);
            _mobileLicenseService = new MobileLicenseService(_licenseAdminService);

            // Only the first argument selects a mode, and at most one flag is set. An unrecognized
            // first argument falls through to the window.
            if (this.ProcessCommandLineArguments(e))
            {
                // don't show window as this is a silent job
                this.DoCommandLine(e);
                // The process exits without showing a window. When DoCommandLine rethrows, the
                // exception leaves OnStartup before this line.
                this.Shutdown();
                return;
            }

            this._view = new MainWindow
            {
                ViewModel =
                    new MainWindowViewModel(_licenseAdminService, _mobileLicenseService)
            };
            this._view.ViewModel.View = this._view;
            this.MainWindow = this._view;
            this.MainWindow.Show();

            // Scheduled only on the interactive path, after the window is shown.
            LicensingTaskScheduler.ScheduleSilentPhoneHomeTask();
        }

        /// <summary>
        /// Application OnExit event.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnExit(ExitEventArgs e)
        {
            (_licenseProxyService as IDisposable)?.Dispose();

            base.OnExit(e);
        }
        
        /// <summary>
        /// Executes the command line.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        private void DoCommandLine(StartupEventArgs e)
        {
            //attempt to phone home and update all license server information
            try
            {
                // Runs only for /silent, and only when license rows already exist. Failures here
                // are logged and swallowed so the later steps still run.
                if (_silentMode && _licenseAdminService.LicenseInfo.Any())
                {
                    _licenseAdminService.PhoneHome();
                }
            }
            catch (Exception exception)
            {
                this.LogError(exception.Message);
            }

            try
            {
                if (_license)
                {
                    this.License(e);
                }

                if (_deauthorize)
                {
                    _licenseAdminService.DeauthorizeLicenseServer();
                }

                if (_supportTools)
                {
                    this.SupportTools(e);
                }
            }
            catch (Exception exception)
            {
                // fatal error
                this.LogError(exception.Message);
                // Rethrown after logging so that a failed requested action is not hidden from the
                // caller.
                throw;
            }
        }

        /// <summary>
        /// Performs licensing steps.
        /// </summary>
        /// <param name="e">Determines what license resource is aquired</param>
        private void License(StartupEventArgs e)
        {
            // table already exists
            if (_licenseAdminService.LicenseInfo.Any())
            {
                // Existing license rows mean the server is already registered, so /license changes
                // nothing.
                return;
            }

            // Expected forms are "/license clientId customerId" or "/license -s clientId
            // customerId". The flag shifts both ids one position to the right.
            var isSingle = string.Equals("-s", e.Args[1], StringComparison.OrdinalIgnoreCase) ||
                           string.Equals("-single", e.Args[1], StringComparison.OrdinalIgnoreCase);

            //populate fields from command line
            var clientId = isSingle ? e.Args[2] : e.Args[1];
            var customerId = isSingle ? e.Args[3] : e.Args[2];

            _licenseAdminService.RegistrationInfo = new RegistrationInfo(clientId, customerId);
            var phoneHomeResult = _licenseAdminService.PhoneHome();

            // only allow aquire single if the perpetual serial received. (not allowed with a trial)
            // only perpetual licenses can aquire single
            if (phoneHomeResult == PhoneHomeResult.Pass && isSingle)
            {
                // Single allocation is set only after a passing phone home, and a second phone
                // home then applies it.
                _licenseAdminService.SetAllocationModeAquireSingle();
                _licenseAdminService.PhoneHome();
                return;
            }

            // Past this point only a passing phone home for the test account continues.
            if (phoneHomeResult != PhoneHomeResult.Pass || !this.IsTestAccount(_licenseAdminService.RegistrationInfo))
            {
                // since no clients are aware of the prompt do not do anything
                return;
            }

            // since phone home succeeded, we must be using a preauthorized test serial, so we must just renew;
            var itemsToRenew = _licenseAdminService.LicenseInfo.ToDictionary(li => li.License, li => 30);

            // Every current license is requested with the same count, 30. For example, two
            // licenses give two entries of 30. A further phone home applies the request.
            _licenseAdminService.SetAllocationModeAquireRequested(itemsToRenew);
            _licenseAdminService.PhoneHome();
        }

        /// <summary>
        /// Checks the test account.
        /// </summary>
        /// <param name="registrationInfo">The registration information.</param>
        /// <returns>True if this is a test licenses</returns>
        private bool IsTestAccount(RegistrationInfo registrationInfo)
        {
            // Both ClientId and RegistrationName must match, ignoring case.
            return registrationInfo.ClientId.Equals("12121212", StringComparison.OrdinalIgnoreCase) &&
                   registrationInfo.RegistrationName.Equals("SAMPLE TEST COMPANY", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Enables/Disables Support tools files based on the password.
        /// </summary>
        /// <param name="e">Arguments</param>
        private void SupportTools(StartupEventArgs e)
        {
            if (string.Equals("-d", e.Args[1], StringComparison.OrdinalIgnoreCase) ||
                string.Equals("-disable", e.Args[1], StringComparison.OrdinalIgnoreCase))
            {
                _licenseAdminService.DisableSupportTools();
                return;
            }

            // Any second argument other than -d or -disable is passed as is to EnableSupportTools.
            _licenseAdminService.EnableSupportTools(e.Args[1]);
        }

        /// <summary>
        /// Processes the command line arguments.
        /// </summary>
        /// <param name="startupEventArgs">The <see cref="StartupEventArgs"/> instance containing the event data.</param>
        /// <returns>True if arguments are found.</returns>
        private bool ProcessCommandLineArguments(StartupEventArgs startupEventArgs)
        {
            // no args
            if (startupEventArgs.Args.Length == 0)
            {
                return false;
            }

            // silent
            var startArg = startupEventArgs.Args[0];
            if (string.Equals(startArg, "/silent", StringComparison.OrdinalIgnoreCase))
            {
                this._silentMode = true;
                return true;
            }

            // license
            if (string.Equals(startArg, "/license", StringComparison.OrdinalIgnoreCase))
            {
                this._license = true;
                return true;
            }

            // deauth
            if (string.Equals(startArg, "/deauthorize", StringComparison.OrdinalIgnoreCase))
            {
                this._deauthorize = true;
                return true;
            }

            // support tools
            if (string.Equals(startArg, "/supporttools", StringComparison.OrdinalIgnoreCase))
            {
                this._supportTools = true;
                return true;
            }

            return false;
        }

        private void LogError(string error)
        {
            EventLogger.WriteMessage(GetType().Name, error, MessageType.Error);
        }
    }
}
