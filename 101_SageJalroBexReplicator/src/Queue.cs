/*
 * Keeps a queue of T objects as a Redis list whose key is the queue name: Enqueue serializes an
 * entry and pushes it onto the right end, and Receive pops from the left, so entries come out
 * first-in first-out. Count, Delete and Purge act on that same list key. Each call runs inside a
 * ScopeLogger scope named "Trace". The Redis database is taken on first use from the shared
 * RedisMultiplexer client and cached for later calls. A second class, SqlQueue, exposes the same
 * IQueue members, a queue name and the same disposal pattern.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;
using Sage.Diagnostics;
using StackExchange.Redis;

namespace Sage.JalroBex.Replicator
{
    class RedisQueue<T> : IQueue<T>
       where T : class
    {
        public string Name { get; private set; }
        /// <summary>
        /// Static in a generic class, so each closed type such as RedisQueue&lt;Foo&gt; caches its
        /// own database object, shared by all its instances.
        /// </summary>
        private static IDatabase _database = null;
        public IDatabase Database {
            get
            {
                if (_database == null)
                {
                    using (new ScopeLogger("Trace"))
                    {
                        // instead of creating our own connection 
                        // reuse the shared one
                        _database = RedisMultiplexer.Client.GetDatabase();
                    }
                }

                return _database;
            }
        } 

        protected bool _disposed = false;
        protected SafeHandle _handle = new SafeFileHandle(IntPtr.Zero, true);

        public RedisQueue(string queueName)
        {
            using (new ScopeLogger("Trace"))
            {
                Name = queueName;
            }
        }

        public int Count()
        {
            using (new ScopeLogger("Trace"))
            {
                // Redis reports a missing key as an empty list, so this returns 0 after Delete or
                // Purge.
                return (int)Database.ListLength(Name);
            }
        }

        public void Delete()
        {
            using (new ScopeLogger("Trace"))
            {
                Database.KeyDelete(Name);
            }
        }
        
        public void Purge()
        {
            using (new ScopeLogger("Trace"))
            {
                // Removing the key empties the queue; a later Enqueue recreates the list.
                Delete();
            }
        }

        public bool Enqueue(T entry)
        {
            using (new ScopeLogger("Trace"))
            {
                // ListRightPush returns the list length after the push, which is at least 1 once
                // the entry is stored, so a successful push gives true.
                return Database.ListRightPush(Name, QueueSerializer.Serialize(entry)) > 0;
            }
        }

        public T Receive()
        {
            using (new ScopeLogger("Trace"))
            {
                return Receive(TimeSpan.MaxValue);
            }
        }

        public T Receive(TimeSpan timeout)
        {
            using (new ScopeLogger("Trace"))
            {
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                // The do-while checks the list at least once, even for a zero timeout.
                do
                {
                    if (Database.ListLength(Name) > 0)
                    {
                        // Another consumer can pop between the length check and this pop, leaving
                        // a null value; the loop then sleeps and tries again.
                        RedisValue redisValue = Database.ListLeftPop(Name);
                        if (! redisValue.IsNullOrEmpty)
                        {
                            return QueueSerializer.Deserialize<T>((string)redisValue);
                        }
                    }

                    // Polls once per second; with a 3-second timeout the list is checked near 0, 1
                    // and 2 seconds before null is returned.
                    Thread.Sleep(1000);
                } while (stopwatch.Elapsed < timeout);

                return null;
            }
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Protected implementation of Dispose pattern.
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls do nothing after the first.
            if (_disposed)
                return;

            if (disposing)
            {
                // Managed members are released only on the Dispose path, not from a finalizer.
                _handle.Dispose();
            }
            _disposed = true;
        }
    }

    class SqlQueue<T> : IQueue<T>
    {
        public string Name { get; private set; }

        protected bool _disposed = false;
        protected SafeHandle _handle = new SafeFileHandle(IntPtr.Zero, true);

        public SqlQueue(string queueName)
        {
            // The queue name is stored, but no queue operation in this class reads it.
            Name = queueName;
        }

        public int Count()
        {
            throw new NotImplementedException();
        }

        public void Delete()
        {
            throw new NotImplementedException();
        }

        public void Purge()
        {
            throw new NotImplementedException();
        }

        public bool Enqueue(T entry)
        {
            throw new NotImplementedException();
        }

        public T Receive()
        {
            throw new NotImplementedException();
        }

        public T Receive(TimeSpan timeout)
        {
            throw new NotImplementedException();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // As in RedisQueue, only the first Dispose call releases the handle.
            if (_disposed)
                return;

            if (disposing)
            {
                _handle.Dispose();
            }

            _disposed = true;
        }
    }
}
