/*
 * Tests the threading helpers. A ThreadManager subclass builds a thread over a Worker that checks
 * the manager's cancel flag between 5 ms steps. The test starts it with Invoke, asks it to stop
 * with Cancel, and waits up to five seconds for ThreadRunning to turn false. The second test uses
 * two InterProcessEvent instances over one unique name to show that a wait succeeds only while the
 * event is set.
 */
using System;
using System.Threading;
using NUnit.Framework;
using Sage.Threading;

namespace Sage.Threading.Tests
{
    [TestFixture]
    public class ThreadingTests
    {
        private class Worker
        {
            /// <summary>
            /// Must be set before the thread starts, since Run reads it on its first pass.
            /// </summary>
            public ICancelableThread Thread;
            public int Steps;

            public void Run()
            {
                // Like the move service: check for a cancel between steps.
                while (!Thread.HasThreadBeenAskedToCancel())
                {
                    Steps++;
                    System.Threading.Thread.Sleep(5);
                }
            }
        }

        private class WorkerThread : ThreadManager
        {
            public WorkerThread(object worker) : base(worker)
            {
            }

            protected override void CreateThread(object worker)
            {
                // Stores in _thread a thread that runs Worker.Run; the cast fails for any other
                // object type.
                _thread = new Thread(new ThreadStart(((Worker)worker).Run));
            }
        }

        [Test]
        public void TheThreadRunsUntilItIsCancelled()
        {
            Worker worker = new Worker();
            WorkerThread thread = new WorkerThread(worker);
            // Wired before Invoke so the worker's loop can see the cancel flag.
            worker.Thread = thread;
            Assert.That(thread.ThreadRunning(), Is.False);

            thread.Invoke();
            Assert.That(thread.ThreadRunning(), Is.True);

            thread.Cancel();
            Assert.That(thread.HasThreadBeenAskedToCancel(), Is.True);
            // Cancel only raises the flag, so the loop may still be in its sleep; the deadline
            // bounds the wait.
            DateTime deadline = DateTime.Now.AddSeconds(5);
            while (thread.ThreadRunning() && DateTime.Now < deadline)
                Thread.Sleep(10);
            Assert.That(thread.ThreadRunning(), Is.False);
        }

        [Test]
        public void AWaiterSeesTheEventOnlyWhileItIsSet()
        {
            string name = "SageThreadingTests_" + Guid.NewGuid().ToString("N");
            InterProcessEvent host = new InterProcessEvent();
            InterProcessEvent checker = new InterProcessEvent();

            // Nothing has set the event yet, so the 200 ms wait times out.
            Assert.That(checker.Wait(name, 200), Is.False);
            Assert.That(host.Set(name, 0), Is.True);
            Assert.That(checker.Wait(name, 200), Is.True);
            // After Reset, a new wait times out again.
            host.Reset();
            Assert.That(checker.Wait(name, 200), Is.False);
        }
    }
}
