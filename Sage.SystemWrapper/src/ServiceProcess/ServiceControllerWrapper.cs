/*
 * Passes service calls to one ServiceController; only Status does more than forward, because it
 * refreshes the controller first.
 */
using System;
using System.ServiceProcess;

namespace Sage.SystemWrapper.ServiceProcess
{
    internal class ServiceControllerWrapper : IServiceController
    {
        private readonly ServiceController _controller;

        internal ServiceControllerWrapper(ServiceController controller)
        {
            _controller = controller;
        }

        public ServiceControllerStatus Status
        {
            get
            {
                // ServiceController caches the status, so without Refresh a service started or
                // stopped since the last read would still show its old state.
                _controller.Refresh();
                return _controller.Status;
            }
        }

        public void Start() { _controller.Start(); }
        public void Stop() { _controller.Stop(); }
        /// <summary>
        /// Throws System.ServiceProcess.TimeoutException when the timeout passes before the status
        /// is reached.
        /// </summary>
        public void WaitForStatus(ServiceControllerStatus desiredStatus, TimeSpan timeout) { _controller.WaitForStatus(desiredStatus, timeout); }
        public void Dispose() { _controller.Dispose(); }
    }
}
