using System.Diagnostics;

namespace Sage.SystemWrapper.Diagnostics
{
    /// <summary>
    /// Starts and finds processes.
    /// </summary>
    public class ProcessFactory
    {
        /// <summary>
        /// Null when no new process was started (as Process.Start gives for a reused one).
        /// </summary>
        public virtual IProcess Start(ProcessStartInfo startInfo)
        {
            Process process = System.Diagnostics.Process.Start(startInfo);
            return process == null ? null : new ProcessWrapper(process);
        }

        /// <summary>
        /// Throws ArgumentException when no process has the id.
        /// </summary>
        public virtual IProcess GetProcessById(int processId)
        {
            return new ProcessWrapper(System.Diagnostics.Process.GetProcessById(processId));
        }
    }
}
