/*
 * Passes each IProcess member straight to the wrapped System.Diagnostics.Process and keeps no
 * state of its own; disposing the wrapper disposes that process.
 */
using System.Diagnostics;

namespace Sage.SystemWrapper.Diagnostics
{
    internal class ProcessWrapper : IProcess
    {
        private readonly Process _process;

        internal ProcessWrapper(Process process)
        {
            _process = process;
        }

        /// <summary>
        /// Handlers are attached to the wrapped process itself, so lines arrive only after
        /// BeginOutputReadLine and only if the process was started with its output redirected.
        /// </summary>
        public event DataReceivedEventHandler OutputDataReceived
        {
            add { _process.OutputDataReceived += value; }
            remove { _process.OutputDataReceived -= value; }
        }

        public string ProcessName { get { return _process.ProcessName; } }
        public bool HasExited { get { return _process.HasExited; } }
        public int ExitCode { get { return _process.ExitCode; } }

        public void BeginOutputReadLine() { _process.BeginOutputReadLine(); }
        public void WaitForExit() { _process.WaitForExit(); }
        public void Kill() { _process.Kill(); }
        public void Dispose() { _process.Dispose(); }
    }
}
