/*
 * Lists the process calls that callers use, so that a test can supply its own; ProcessWrapper
 * passes each one to a real process.
 */
using System;
using System.Diagnostics;

namespace Sage.SystemWrapper.Diagnostics
{
    public interface IProcess : IDisposable
    {
        event DataReceivedEventHandler OutputDataReceived;
        string ProcessName { get; }
        bool HasExited { get; }
        int ExitCode { get; }
        void BeginOutputReadLine();
        void WaitForExit();
        void Kill();
    }
}
