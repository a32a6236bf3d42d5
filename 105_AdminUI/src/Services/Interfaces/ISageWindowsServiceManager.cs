namespace AdminUI.Services.Interfaces
{
    public interface ISageWindowsServiceManager
    {
        void RestartRemotePrintWithAccountInitialization();

        /// <summary>The product's services that can be started and stopped, by service name.</summary>
        System.Collections.Generic.IEnumerable<string> Names { get; }

        bool StartService(string serviceName);

        bool StopService(string serviceName);
    }
}
