/*
 * Makes sure a Windows logging service is installed and running, and stops it on request, through
 * the ISystemContainer service-controller wrapper. Start installs the service by running its
 * executable from the shared directory when it is not registered, then starts it if it is stopped.
 * Stop acts only from a running or pending state, and both wait up to ServiceTimeout seconds.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.ServiceProcess;
using System.Windows;
using AdminUI.Models;
using Sage.SystemWrapper;
using Sage.SystemWrapper.Diagnostics;
using Sage.SystemWrapper.ServiceProcess;

namespace AdminUI.Services
{
    public class LoggingServiceManager : ILoggingServiceManager
    {
        /// <summary>
        /// This is the number of seconds passed to WaitForStatus in both Start and Stop.
        /// </summary>
        private const int ServiceTimeout = 5;

        private ISystemContainer _system;
        private string _loggingServiceExe = "VelreLor.LoggingService.exe";
        private string _loggingServiceName = "VelreLor Semantic Logging Service";

        public LoggingServiceManager(ISystemContainer system)
        {
            _system = system;
        }

        public void Start()
        {
            // Installation comes first so the controller below can find the service. A failed
            // install throws, and Start goes no further.
            if (!_system.ServiceProcess.ServiceControllerFactory.Exists(_loggingServiceName))
            {
                Install();
            }

            using (IServiceController controller = _system.ServiceProcess.ServiceControllerFactory.Get(_loggingServiceName))
            {
                // Only a Stopped service is started; a service that is running or pending is left
                // alone.
                if (controller != null && controller.Status == ServiceControllerStatus.Stopped)
                {
                    controller.Start();
                    controller.WaitForStatus(ServiceControllerStatus.Running, new TimeSpan(0, 0, ServiceTimeout));
                }
            }
        }

        public void Stop()
        {
            using (IServiceController controller = _system.ServiceProcess.ServiceControllerFactory.Get(_loggingServiceName))
            {
                // StartPending and ContinuePending count as running, so a service that is still
                // coming up is stopped as well.
                if (controller != null
                    && (controller.Status == ServiceControllerStatus.Running
                        || controller.Status == ServiceControllerStatus.StartPending
                        || controller.Status == ServiceControllerStatus.ContinuePending))
                {
                    controller.Stop();
                    controller.WaitForStatus(ServiceControllerStatus.Stopped, new TimeSpan(0, 0, ServiceTimeout));
                }
            }
        }

        private void Install()
        {
            RunServiceProcess("-a=LocalSystem -i");
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Need to alert the user to any error")]
        [SuppressMessage("Sage.Analysis.UIRules", "SAUI2002:TryCatchWrapWithWindowShowErrorDialog", Justification = "For new services we will not output status messages")]
        private void RunServiceProcess(string argument)
        {
            // The executable is in the shared directory. It runs hidden with its output redirected
            // and must exit with code 0.
            ProcessStartInfo psi = new ProcessStartInfo(Path.Combine(RegistryPaths.SharedDirectoryPath, _loggingServiceExe));
            psi.Arguments = argument;
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            psi.RedirectStandardError = true;
            psi.RedirectStandardOutput = true;
            psi.UseShellExecute = false;

            using (IProcess p = _system.Diagnostics.Process.Start(psi))
            {
                p.WaitForExit();
                int exitCode = p.ExitCode;

                // A non-zero exit becomes an InvalidOperationException whose message carries the
                // service name, the command and the exit code.
                if (exitCode != 0)
                {
                    throw new InvalidOperationException(string.Format(CultureInfo.CurrentCulture, Properties.Resources.Error_CreateServiceFailed, _loggingServiceName, _loggingServiceExe + psi.Arguments, exitCode));
                }
            }
        }
    }
}
