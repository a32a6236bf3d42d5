using System;
using System.Diagnostics;
using System.Threading;

namespace Sage.Threading
{
    /// <summary>
    /// A named manual-reset event that one process signals and others wait on, such as the
    /// service host's "ready" event. Under Mono a named event is seen inside its own process only.
    /// </summary>
    public class InterProcessEvent
    {
        private const int RetryInterval = 100;
        private EventWaitHandle _event;

        /// <summary>
        /// Creates (or opens) the named event and signals it. The event is kept open, so it lives
        /// as long as this object. Creating it is retried for up to the timeout, in milliseconds.
        /// </summary>
        /// <returns>false when the event could not be created within the timeout.</returns>
        public bool Set(string name, int timeout)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            while (_event == null)
            {
                try
                {
                    _event = new EventWaitHandle(false, EventResetMode.ManualReset, name);
                }
                catch (Exception ex) when (ex is UnauthorizedAccessException || ex is WaitHandleCannotBeOpenedException)
                {
                    if (elapsed.ElapsedMilliseconds >= timeout)
                        return false;
                    Thread.Sleep(RetryInterval);
                }
            }
            return _event.Set();
        }

        /// <summary>
        /// Unsignals the event that <see cref="Set"/> signalled.
        /// </summary>
        public void Reset()
        {
            if (_event != null)
                _event.Reset();
        }

        /// <summary>
        /// Waits up to the timeout, in milliseconds, for the named event to exist and be signalled.
        /// </summary>
        /// <returns>true when the event was signalled within the timeout.</returns>
        public bool Wait(string name, int timeout)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            while (true)
            {
                EventWaitHandle handle;
                if (EventWaitHandle.TryOpenExisting(name, out handle))
                {
                    using (handle)
                        return handle.WaitOne(Math.Max(0, timeout - (int)elapsed.ElapsedMilliseconds));
                }
                if (elapsed.ElapsedMilliseconds >= timeout)
                    return false;
                Thread.Sleep(RetryInterval);
            }
        }
    }
}
