/*
 * Web-side settings and service control: the Worker Engine and File Expiration services' names,
 * install, state and restart, plus an IIS reset.
 */
namespace AdminUI.Services.Interfaces
{
    public interface IWebConfigService
    {
        string FileExpirationServiceName { get; }

        string WorkerEngineServiceName { get; }

        int SetWebConfig(string desiredInstanceName);

        bool IsServiceInstalled(string serviceName);

        bool IsServiceRunning(string serviceName);

        bool RestartService(string serviceName);

        void InstallWorkerEngine();

        void InstallFileExpirationService();

        void ResetIIS();
    }
}
