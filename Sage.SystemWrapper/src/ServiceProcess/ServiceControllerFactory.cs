using System;
using System.Linq;
using System.ServiceProcess;

namespace Sage.SystemWrapper.ServiceProcess
{
    /// <summary>
    /// Finds the Windows services of this machine by service name.
    /// </summary>
    public class ServiceControllerFactory
    {
        public virtual bool Exists(string serviceName)
        {
            // Only Windows has a service manager; elsewhere no Windows service exists.
            if (System.Environment.OSVersion.Platform != PlatformID.Win32NT)
                return false;
            return ServiceController.GetServices().Any(s => s.ServiceName.Equals(serviceName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Null when no service has the name.
        /// </summary>
        public virtual IServiceController Get(string serviceName)
        {
            return Exists(serviceName) ? new ServiceControllerWrapper(new ServiceController(serviceName)) : null;
        }
    }
}
