/*
 * Starts and stops a fixed set of Windows services by name through ServiceController, and logs
 * each step to SystemAdministratorEventSource. A dictionary maps each name to a factory, so every
 * public call builds a fresh Service wrapper. Each wrapper opens and disposes its own controller
 * per operation. A start request is sent only from Stopped. A stop is sent only from Running, and
 * then the status is polled for up to 15 seconds. The remote print restart runs a stop and then a
 * start with an argument on the same wrapper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.ServiceProcess;
using System.Threading;
using AdminUI.Logging;
using AdminUI.Properties;
using AdminUI.Services.Interfaces;
using Sage.Environment;

namespace AdminUI.Services
{
    /// <inheritdoc />
    public class SageWindowsServiceManager : ISageWindowsServiceManager
    {
        /// <summary>
        /// The wrapper holds only the service name, so each operation reads the current status from
        /// a new ServiceController instead of a cached one.
        /// </summary>
        private class Service
        {
            private readonly string _serviceName;

            public Service(string serviceName)
            {
                _serviceName = serviceName;
            }

            /// <summary>
            /// Any exception is logged and reported as false, so a service that cannot be queried
            /// looks the same to callers as one that is not running.
            /// </summary>
            public bool IsServiceRunning()
            {
                try
                {
                    SystemAdministratorEventSource.Log.Informational("Service", "StartService",
                        string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStatusCheck, _serviceName));
                    using (var svc = new ServiceController(_serviceName))
                    {
                        SystemAdministratorEventSource.Log.Informational("Service", "IsServiceRunning",
                            string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStatus, _serviceName, svc.Status));
                        return (svc.Status == ServiceControllerStatus.Running);
                    }
                }
                catch (Exception ex)
                {
                    SystemAdministratorEventSource.Log.Error("Service", "IsServiceRunning",
                        string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStatusError, _serviceName, ex));
                    return false;
                }
            }

            public bool StartService(string[] args)
            {
                SystemAdministratorEventSource.Log.Informational("Service", "StartService",
                    string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStarting, _serviceName));
                using (var svc = new ServiceController(_serviceName))
                {
                    // Only a service that is Stopped gets a start request. The method returns
                    // right after the request and does not wait for Running.
                    if (svc.Status == ServiceControllerStatus.Stopped)
                    {
                        // A null args value means a plain Start. Otherwise the array is passed to
                        // the service as start parameters.
                        if (args == null)
                        {
                            svc.Start();
                            SystemAdministratorEventSource.Log.Informational("Service", "StartService",
                                string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStarted,
                                    _serviceName));
                        }
                        else
                        {
                            svc.Start(args);
                            SystemAdministratorEventSource.Log.Informational("Service", "StartService",
                                string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStartedWithArgs,
                                    _serviceName, args));
                        }
                        // True means only that a start request was sent. The service may still be
                        // StartPending.
                        return true;
                    }
                    SystemAdministratorEventSource.Log.Informational("Service", "StartService",
                        string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStartedAlready,
                            _serviceName));
                    // Every status other than Stopped ends here, including Running, StartPending,
                    // StopPending and Paused.
                    return false;
                }
            }

            public bool StopService()
            {
                SystemAdministratorEventSource.Log.Informational("Service", "StartService",
                    string.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStopping, _serviceName));
                using (var svc = new ServiceController(_serviceName))
                {
                    // Only a Running service gets a stop request. Every other status, including
                    // StopPending, returns false without waiting.
                    if (svc.Status == ServiceControllerStatus.Running)
                    {
                        svc.Stop();
                        var start = DateTime.Now;
                        do
                        {
                            // ServiceController caches Status, so Refresh is needed on each pass.
                            // Without it the loop would never see the change to Stopped and would
                            // always run the full 15 seconds.
                            svc.Refresh();

                            if (svc.Status == ServiceControllerStatus.Stopped)
                            {
                                break;
                            }
                            // Polling every 250 ms allows about 60 checks within the 15-second
                            // window.
                            Thread.Sleep(250);

                        } while (   (DateTime.Now - start).TotalSeconds < 15.0);

                        SystemAdministratorEventSource.Log.Informational("Service", "StartService", String.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStopped, _serviceName));
                        // True is returned once the window ends or Stopped is seen, whichever
                        // comes first. It does not confirm that the service stopped.
                        return true;
                    }
                    SystemAdministratorEventSource.Log.Informational("Service", "StartService", String.Format(CultureInfo.InvariantCulture, Resources.WindowsServiceStoppedAlready, _serviceName));
                    return false;
                }
            }
        }

        /// <summary>
        /// These constants equal the dictionary keys below, so they can be used as lookup names.
        /// </summary>
        public static class ServiceNames
        {
            public const string RemotePrint = "Sage Remote Print";
            public const string WorkerEngine = "Sage Worker Engine";
            public const string Ls1ServiceHost = "JallaNor.ServiceHost";
            public const string PervasiveLicenseService = "Sage.ELNETIA.PervasiveLicenseServiceV2";
            public const string HostingFrameworkService = "VelreLor.HostingFramework.Service.1.0";
            public const string FileExpirationService = "SageFileExpirationService";
        }

        /// <summary>
        /// The values are factories, not shared instances, so no state carries over between calls.
        /// Lookup uses the default case-sensitive string comparer.
        /// </summary>
        private readonly IDictionary<string, Func<Service>> _services = new Dictionary<string, Func<Service>>
        {
            { "Sage Remote Print", () => new Service("Sage Remote Print") },
            { "Sage Worker Engine", () => new Service("Sage Worker Engine") },
            { "JallaNor.ServiceHost", () => new Service("JallaNor.ServiceHost") },
            { "Sage.ELNETIA.PervasiveLicenseServiceV2", () => new Service("Sage.ELNETIA.PervasiveLicenseServiceV2") },
            { "VelreLor.HostingFramework.Service.1.0", () => new Service("VelreLor.HostingFramework.Service.1.0") },
            { "SageFileExpirationService", () => new Service("SageFileExpirationService") },
        };

        /// <summary>
        /// These keys are the only names StartService and StopService accept. The Dictionary
        /// indexer throws KeyNotFoundException for any other name.
        /// </summary>
        public IEnumerable<string> Names => _services.Keys;

        /// <summary>True when a start was asked of a service that wasn't running.</summary>
        public bool StartService(string serviceName)
        {
            return _services[serviceName]().StartService(null);
        }

        /// <summary>True when a running service was asked to stop.</summary>
        public bool StopService(string serviceName)
        {
            return _services[serviceName]().StopService();
        }

        public void RestartRemotePrintWithAccountInitialization()
        {
            // One wrapper serves both steps, and its two return values are ignored.
            var remotePrintService = _services[ServiceNames.RemotePrint]();
            remotePrintService.StopService();
            // StartService sends the request only if the service is Stopped. If the stop has not
            // completed within 15 seconds, no start is sent and the "-i" argument is never
            // delivered.
            remotePrintService.StartService(new[] { "-i" });
        }
    }
}
