/*
 * Points the mobile web setup at a named instance as a console progress task that cannot be
 * cancelled. DoBackgroundWork runs six steps in order: rewrite the web.config files, resetting IIS
 * if any changed; install and then start or restart the worker engine service; install and start
 * the file expiration service; and store the instance name in this program's app settings. Each
 * step catches its own exceptions and appends them to ErrorMessage, so one failing step does not
 * stop the later ones. ErrorMessage is empty only when no step recorded a failure.
 */
using System;
using AdminUI.Services.Interfaces;
using System.Configuration;
using System.Windows;

namespace AdminUI.ViewModels.ConsoleProgress
{
    /// <summary>
    /// This view model allows for rapid configuration refreshing without a Window or interaction manually of the admin utility.
    /// </summary>
    public class WebConfigProgressViewModel : ConsoleProgressViewModel
    {
        #region Fields
            private IWebConfigService _webConfig;
            private string _instanceName;
        #endregion Fields

        #region Constructors
        public WebConfigProgressViewModel(IWebConfigService webConfig, string instanceName)
        {
            _webConfig = webConfig;
            _instanceName = instanceName;
            // Starting from an empty string means a run with no failures leaves ErrorMessage
            // exactly empty for callers to test.
            ErrorMessage = "";
        }
        #endregion Constructors

        #region Properties
            public override string Title
            {
                get { return "Mobile Link Configuration Progress"; }
            }

            public string ErrorMessage { get; private set; }

            public override bool CanCancel
            {
                get { return false; }
            }
        #endregion Properties

        #region Methods
            public override void OnCancel()
            {
            }

            public override void DoBackgroundWork()
            {
                Console.WriteLine("Configuring Mobile to connect to " + _instanceName);

                try
                {
                    UpdateWebConfig();
                    InstallWorkerEngineService();
                    RestartWorkerEngineService();
                    InstallFileExpirationService();
                    StartFileExpirationService();
                    UpdateAppConfig();
                }
                catch (Exception ex)
                {
                    // Reached only by exceptions thrown outside the steps' own try blocks, such as
                    // the service-name and running-state reads; the remaining steps are then
                    // skipped and no action text is added.
                    AddErrorToErrorMessage(ex, null);
                }
            }

            private void UpdateWebConfig()
            {
                try
                {
                    Console.WriteLine("Writing web.config files");
                    int count = _webConfig.SetWebConfig(_instanceName);

                    // SetWebConfig returns how many files it changed. For example, 2 prints
                    // "Updated 2 file(s)" and resets IIS, while 0 prints "No files found" and
                    // leaves IIS alone.
                    if (count > 0)
                    {
                        Console.WriteLine(string.Format("Updated {0} file(s)", count));
                        Console.WriteLine("Restarting IIS");
                        _webConfig.ResetIIS();
                    }
                    else
                    {
                        Console.WriteLine("No files found");
                    }
                }
                catch (Exception e)
                {
                    AddErrorToErrorMessage(e, "Failed to update web config.");
                }
            }
        
        private void InstallWorkerEngineService()
        {
            string serviceName = _webConfig.WorkerEngineServiceName;
            try
            {
                if (!_webConfig.IsServiceInstalled(serviceName))
                {
                    Console.WriteLine("Installing " + serviceName);
                    _webConfig.InstallWorkerEngine();
                }           
            }
            catch (Exception e)
            {
                AddErrorToErrorMessage(e, "Failed to install " + serviceName + ".");
            }
        }

        private void InstallFileExpirationService()
        {
            string serviceName = _webConfig.FileExpirationServiceName;
            try
            {
                if (!_webConfig.IsServiceInstalled(serviceName))
                {
                    Console.WriteLine("Installing " + serviceName);
                    _webConfig.InstallFileExpirationService();
                }
            }
            catch (Exception ex)
            {
                AddErrorToErrorMessage(ex, "Failed to install " + serviceName + ".");
            }
        }

        private void RestartWorkerEngineService()
        {
            string serviceName = _webConfig.WorkerEngineServiceName;
            // The action word is chosen before the call, so a running service logs "Restarting"
            // and a stopped one logs "Starting". RestartService is called either way, and a false
            // result is recorded as a failure without an exception.
            string action = _webConfig.IsServiceRunning(serviceName) ? "Restart" : "Start";
            try
            {
                Console.WriteLine(action + "ing " + serviceName);
                if (!_webConfig.RestartService(serviceName))
                    AddErrorToErrorMessage(null, "Failed to " + action.ToLower() + " " + serviceName + ".");
            }
            catch (Exception e)
            {
                AddErrorToErrorMessage(e, "Failed to " + action.ToLower() + " " + serviceName + ".");
            }
        }

        private void StartFileExpirationService()
        {
            string serviceName = _webConfig.FileExpirationServiceName;
            try
            {
                // Unlike the worker engine, this service is left alone when it is already running;
                // only a stopped one is started through RestartService.
                if (!_webConfig.IsServiceRunning(serviceName))
                {
                    Console.WriteLine("Starting " + serviceName);
                    if (!_webConfig.RestartService(serviceName))
                        AddErrorToErrorMessage(null, "Failed to start " + serviceName + ".");
                }
            }
            catch (Exception ex)
            {
                AddErrorToErrorMessage(ex, "Failed to start " + serviceName + ".");
            }
        }

        private void UpdateAppConfig()
        {
            try
            {
                Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                KeyValueConfigurationCollection settings = config.AppSettings.Settings;

                // The indexer returns null for a missing key, so the key is added the first time
                // and overwritten on later runs.
                if (settings["InstanceName"] == null)
                    settings.Add("InstanceName", _instanceName);
                else
                    settings["InstanceName"].Value = _instanceName;
                
                config.Save(ConfigurationSaveMode.Modified);
                // Clears the cached appSettings section so later ConfigurationManager reads in
                // this process see the saved value.
                ConfigurationManager.RefreshSection(config.AppSettings.SectionInformation.Name);
            }
            catch (Exception e)
            {
                AddErrorToErrorMessage(e, "Failed to update app config.");
            }
        }

        /// <summary>
        /// Appends one block per failure: the action text if given, the exception's message and its
        /// direct inner message if an exception is given, then a blank line. For example, "Failed
        /// to update app config." with an exception whose message is "Access denied" and has no
        /// inner exception adds three lines: the action, "Access denied" and an empty line. Inner
        /// exceptions below the first level are not included.
        /// </summary>
        private void AddErrorToErrorMessage(Exception e, string failedAction)
        {
            if (!string.IsNullOrEmpty(failedAction))
                ErrorMessage += failedAction + Environment.NewLine;

            if (e != null)
            {
                ErrorMessage += e.Message + Environment.NewLine;
                if (e.InnerException != null)
                    ErrorMessage += e.InnerException.Message + Environment.NewLine;
            }
            ErrorMessage += Environment.NewLine;
        }
    }
        #endregion Methods
}
