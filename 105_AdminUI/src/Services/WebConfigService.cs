namespace AdminUI.Services
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.ServiceProcess;
    using System.Xml;
    using AdminUI.Services.Interfaces;
    using Microsoft.Web.Administration;
    using Sage.Configuration;

    /// <summary>
    /// Handles interactions with WebConfig files.
    /// </summary>
    public class WebConfigService : IWebConfigService
    {
        /// <summary>
        /// File name of the legacy Worker Engine executable.
        /// </summary>
        private const string WorkerEngineExe = "VelreLor.WorkerEngine.exe";

        /// <summary>
        /// Display name for the Worker Engine service.
        /// </summary>
        private const string WorkerEngineDisplayName = "Sage Worker Engine";

        /// <summary>
        /// Description for the Worker Engine service.
        /// </summary>
        private const string WorkerEngineDescription = "Sage Worker Engine";

        /// <summary>
        /// File name of the Sage File Expiration Service executable.
        /// </summary>
        private const string FileExpirationExe = "SageFileExpirationService.exe";

        /// <summary>
        /// Environment service interface.
        /// </summary>
        private IEnvironmentService _env;

        /// <summary>
        /// Hard coded web apps that are to the SetWebConfig during Restore On-Premise Configuration.
        /// These are the web apps to consider handling the selected instance name in the web.config file.
        /// </summary>
        private string[] _appPathList = new string[] { "/WebAPI", "/MobileDashboard" };

        /// <summary>
        /// Initializes a new instance of the <see cref="WebConfigService"/> class.
        /// </summary>
        /// <param name="environment">Environment service for the local system.</param>
        public WebConfigService(IEnvironmentService environment)
        {
            // Supplies AccountingSharedFolder, which locates the executables installed as
            // services.
            _env = environment;
        }

        /// <summary>
        /// Gets windows service name for Sage File Expiration Service.
        /// </summary>
        public string FileExpirationServiceName => "SageFileExpirationService";

        /// <summary>
        /// Gets windows service name for Sage Worker Engine service.
        /// </summary>
        public string WorkerEngineServiceName => "SageWorkerEngine";

        /// <summary>
        /// Sets the instance name if necessary in the OnPremise web apps web.config files.
        /// </summary>
        /// <param name="desiredInstanceName">Instance Name to set.</param>
        /// <returns>Number of web.configs that were searched for during this restore.</returns>
        public int SetWebConfig(string desiredInstanceName)
        {
            // Counts each Web.config written, not each app. An app with several virtual
            // directories counts once per directory that has the file.
            int appsSearched = 0;
            using (ServerManager serverManager = new ServerManager())
            {
                // Every site is scanned, so a listed path that exists under two sites is updated
                // in both.
                foreach (var site in serverManager.Sites)
                {
                    foreach (Application app in site.Applications)
                    {
                        // Validate application path is in the list of OnPremise web apps we should consider handling InstanceName.
                        if (_appPathList.Contains(app.Path))
                        {
                            foreach (VirtualDirectory vd in app.VirtualDirectories)
                            {
                                // IIS physical paths may hold variables such as %SystemDrive%,
                                // which File.Exists would not resolve.
                                string vdPath = Environment.ExpandEnvironmentVariables(vd.PhysicalPath);
                                string webConfigPath = Path.Combine(vdPath, @"Web.config");
                                if (File.Exists(webConfigPath))
                                {
                                    XmlDocument xmlDoc = new XmlDocument();
                                    // A malformed file throws here and stops processing of the
                                    // remaining apps. Files already saved stay changed.
                                    xmlDoc.Load(webConfigPath);

                                    SetInstanceName(xmlDoc, desiredInstanceName);

                                    // When file is extracted from a zip, the flag is automatically set to read only.
                                    // Web Agent must clear this flag to avoid UnauthorizedAccessException when attempting to write to the file.
                                    ClearReadOnly(webConfigPath);

                                    xmlDoc.Save(webConfigPath);
                                    appsSearched++;
                                }
                            }
                        }
                    }
                }
            }

            return appsSearched;
        }

        /// <summary>
        /// Determine if a windows service is installed or not.
        /// </summary>
        /// <param name="serviceName">Service to search for.</param>
        /// <returns>If serviceName is installed or not.</returns>
        public bool IsServiceInstalled(string serviceName)
        {
            // Matches the service key name with case-sensitive equality. A display name does not
            // match.
            return ServiceController.GetServices().FirstOrDefault(s => s.ServiceName == serviceName) != null;
        }

        /// <summary>
        /// Determine if a windows service is running or not.
        /// </summary>
        /// <param name="serviceName">Service to check for "RUNNING" state.</param>
        /// <returns>If serviceName is running or not.</returns>
        public bool IsServiceRunning(string serviceName)
        {
            using (ServiceController service = new ServiceController(serviceName))
            {
                // ServiceController.Status throws InvalidOperationException when the service is
                // not installed, so this does not return false for a missing service.
                return (service.Status == ServiceControllerStatus.Running);
            }
        }

        /// <summary>
        /// Restart a windows service.
        /// </summary>
        /// <param name="serviceName">Servicename to restart.</param>
        /// <returns>Success status for the service restart.</returns>
        public bool RestartService(string serviceName)
        {
            // WaitForStatus throws System.ServiceProcess.TimeoutException after 10 seconds. False
            // is therefore returned only when the service started in a state other than Running or
            // Stopped, such as Paused or a pending state.
            TimeSpan timeout = new TimeSpan(0, 0, 10);

            using (ServiceController service = new ServiceController(serviceName))
            {
                if (service.Status == ServiceControllerStatus.Running)
                {
                    service.Stop();
                    service.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
                }

                // WaitForStatus refreshes Status, so this sees the state after the stop.
                if (service.Status == ServiceControllerStatus.Stopped)
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, timeout);
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Install the Worker Engine windows service.
        /// </summary>
        /// <exception cref="Exception">Exception to throw if service install fails.</exception>
        public void InstallWorkerEngine()
        {
            // The executable path comes from the shared accounting folder, so that folder must be
            // resolved before the service is registered.
            string workerEngineExe = Path.Combine(_env.AccountingSharedFolder, WorkerEngineExe);

            ProcessStartInfo psi = new ProcessStartInfo("sc.exe");
            psi.Arguments = string.Format(CultureInfo.InvariantCulture, @"create ""{0}"" binPath=""{1}"" DisplayName=""{2}"" start=auto", WorkerEngineServiceName, workerEngineExe, WorkerEngineDisplayName);
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardError = true;
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;

            using (Process process = Process.Start(psi))
            {
                process.WaitForExit();

                int exitCode = process.ExitCode;
                // A nonzero exit from create aborts the install before the description is set. The
                // exception carries the exact command line and the exit code.
                if (exitCode != 0)
                {
                    // 0: Action completed successfully
                    // 1060: The specified service does not exist as an installed service
                    // 1072: The specified service has been marked for deletion
                    // 1078: The name is already in use for a service or load order tag
                    throw new Exception(string.Format(CultureInfo.InvariantCulture, Properties.Resources.Error_CreateServiceFailed, WorkerEngineServiceName, "sc " + psi.Arguments, exitCode));
                }
            }

            // psi is reused for the second call, and only the arguments change.
            psi.Arguments = string.Format(CultureInfo.InvariantCulture, @"description ""{0}"" ""{1}""", WorkerEngineServiceName, WorkerEngineDescription);
            using (Process process = Process.Start(psi))
            {
                // Can ignore exit code
                process.WaitForExit();
            }
        }

        /// <summary>
        /// Install the file expiration windows service for Web API.
        /// </summary>
        /// <exception cref="Exception">Exception to throw if service install fails.</exception>
        public void InstallFileExpirationService()
        {
            // The service executable must already exist in the shared accounting folder.
            // Process.Start throws Win32Exception when it does not.
            string fileExpirationExe = Path.Combine(_env.AccountingSharedFolder, FileExpirationExe);

            const string fileDeletionPath = @"Sage\Mobile\WebAPI\App_Data\temp\attachments";
            // The folder is under CommonApplicationData, for example
            // C:\ProgramData\Sage\Mobile\WebAPI\App_Data\temp\attachments.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), fileDeletionPath);

            // Set the expiration time to 1 hour.
            const string expiration = "00.01:00:00";

            ProcessStartInfo psi = new ProcessStartInfo(fileExpirationExe);
            // For example: install "C:\ProgramData\...\attachments" 00.01:00:00.
            psi.Arguments = string.Format(CultureInfo.InvariantCulture, @"install ""{0}"" {1}", path, expiration);
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardError = true;
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;

            using (Process process = Process.Start(psi))
            {
                process.WaitForExit();

                int exitCode = process.ExitCode;
                if (exitCode != 0)
                {
                    // 0: Action completed successfully
                    // 1060: The specified service does not exist as an installed service
                    // 1072: The specified service has been marked for deletion
                    // 1078: The name is already in use for a service or load order tag
                    throw new Exception(string.Format(CultureInfo.InvariantCulture, Properties.Resources.Error_CreateServiceFailed, FileExpirationServiceName, fileExpirationExe + " " + psi.Arguments, exitCode));
                }
            }
        }

        /// <summary>
        /// Reset IIS.
        /// </summary>
        public void ResetIIS()
        {
            // Restarts only the W3SVC service, with RestartService's 10-second waits, so a timeout
            // there propagates as an exception.
            RestartService("W3SVC");
        }

        /// <summary>
        /// Clear out the read only flag from a file.
        /// </summary>
        /// <param name="fileName">File to clear out read only flag.</param>
        private static void ClearReadOnly(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            // Clears only the ReadOnly bit and keeps every other attribute.
            fileInfo.Attributes &= ~FileAttributes.ReadOnly;
        }

        /// <summary>
        /// Sets the instance name value in the web.config appSettings.
        /// </summary>
        /// <param name="xmlDoc">Web.config as xml document.</param>
        /// <param name="desiredInstanceName">The desired instance name to set.</param>
        /// <exception cref="ArgumentNullException">Exception to thrown if xmlDoc is null.</exception>
        private static void SetInstanceName(System.Xml.XmlDocument xmlDoc, string desiredInstanceName)
        {
            if (xmlDoc == null)
            {
                throw new ArgumentNullException(nameof(xmlDoc));
            }

            // XPath takes the first matching add element. When the file has no appSettings
            // section, nothing is added below and the file is saved unchanged.
            XmlNode node = xmlDoc.SelectSingleNode("//configuration/appSettings/add[@key='InstanceName']");
            if (node == null)
            {
                // InstanceName setting does not exist yet.
                // Create a new add element with attributes and insert into appSettings.
                node = xmlDoc.CreateNode(XmlNodeType.Element, "add", null);

                XmlAttribute addAttribute = xmlDoc.CreateAttribute("key");
                addAttribute.Value = "InstanceName";

                XmlAttribute valueAttribute = xmlDoc.CreateAttribute("value");
                valueAttribute.Value = desiredInstanceName;

                // The new element always has an attribute collection, so these appends run. The
                // key attribute is appended before value.
                node.Attributes?.Append(addAttribute);
                node.Attributes?.Append(valueAttribute);

                xmlDoc.SelectSingleNode("//configuration/appSettings")?.AppendChild(node);
            }
            else
            {
                // Update existing element
                if (node.Attributes != null)
                {
                    node.Attributes["value"].Value = desiredInstanceName;
                }
            }
        }

        private void RemoveOldWorkerEngine()
        {
            string serviceName = WorkerEngineDisplayName;
            // The lookup uses the display-name constant as the service key name. Its Stop wait has
            // no timeout and can block indefinitely.
            if (IsServiceInstalled(serviceName))
            {
                {
                    using (ServiceController service = new ServiceController(serviceName))
                    {
                        if (service.Status == ServiceControllerStatus.Running)
                        {
                            service.Stop();
                            service.WaitForStatus(ServiceControllerStatus.Stopped);
                        }
                    }
                }

                ProcessStartInfo psi = new ProcessStartInfo("sc.exe");
                psi.Arguments = string.Format(CultureInfo.InvariantCulture, @"delete ""{0}""", serviceName);
                psi.CreateNoWindow = true;
                psi.WindowStyle = ProcessWindowStyle.Hidden;
                psi.RedirectStandardError = true;
                psi.RedirectStandardOutput = true;
                psi.UseShellExecute = false;

                using (Process process = Process.Start(psi))
                {
                    // The exit code of sc delete is not checked.
                    process.WaitForExit();
                }
            }
        }
    }
}
