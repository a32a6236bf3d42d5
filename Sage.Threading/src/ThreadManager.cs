using System;
using System.Threading;

namespace Sage.Threading
{
    /// <summary>
    /// Runs one piece of work on its own thread. A subclass builds the thread in
    /// <see cref="CreateThread"/> from the object it was constructed with; <see cref="Invoke"/>
    /// starts it, and <see cref="Cancel"/> asks the work to stop, which the work sees through
    /// <see cref="HasThreadBeenAskedToCancel"/>.
    /// </summary>
    public abstract class ThreadManager : ICancelableThread, IDisposable
    {
        /// <summary>The thread that <see cref="CreateThread"/> builds.</summary>
        protected Thread _thread;

        private volatile bool _cancelRequested;

        protected ThreadManager(object threadObject)
        {
            CreateThread(threadObject);
        }

        /// <summary>
        /// Sets <see cref="_thread"/> to a new, unstarted thread that runs the work of the object.
        /// </summary>
        protected abstract void CreateThread(object threadObject);

        /// <summary>Starts the thread.</summary>
        public void Invoke()
        {
            _thread.Start();
        }

        /// <summary>Whether the thread has been started and has not yet finished.</summary>
        public bool ThreadRunning()
        {
            return _thread != null && _thread.IsAlive;
        }

        /// <summary>
        /// Asks the work to stop. It stops at its next check, so callers wait on
        /// <see cref="ThreadRunning"/> for the end.
        /// </summary>
        public void Cancel()
        {
            _cancelRequested = true;
        }

        public bool HasThreadBeenAskedToCancel()
        {
            return _cancelRequested;
        }

        /// <summary>
        /// Asks a thread that is still running to stop; the manager is not used again.
        /// </summary>
        public void Dispose()
        {
            Cancel();
        }
    }
}
