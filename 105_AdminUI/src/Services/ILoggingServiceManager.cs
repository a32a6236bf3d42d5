/*
 * Starts and stops the logging service; neither call returns a result.
 */
namespace AdminUI.Services
{
    public interface ILoggingServiceManager
    {
        void Start();

        void Stop();
    }
}
