using System.Configuration.Install;
using System.ServiceProcess;

namespace RemotePrintWindowsService
{
    /// <summary>
    /// Starts the service under the service control manager; running the executable directly does
    /// not call OnStart.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;
            ServicesToRun = new ServiceBase[]
            {
                new SageRemotePrint()
            };
            ServiceBase.Run(ServicesToRun);
        }
    }
}
