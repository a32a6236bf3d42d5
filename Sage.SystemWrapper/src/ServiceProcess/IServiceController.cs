/*
 * Lists the Windows service calls that callers use; ServiceControllerWrapper supplies them for a
 * real service.
 */
using System;
using System.ServiceProcess;

namespace Sage.SystemWrapper.ServiceProcess
{
    public interface IServiceController : IDisposable
    {
        ServiceControllerStatus Status { get; }
        void Start();
        void Stop();
        void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout);
    }
}
