/*
 * Gives one shared ServiceControllerFactory for finding services by name.
 */
namespace Sage.SystemWrapper.ServiceProcess
{
    public class ServiceProcessContainer
    {
        public ServiceControllerFactory ServiceControllerFactory { get; } = new ServiceControllerFactory();
    }
}
