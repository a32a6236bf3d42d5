/*
 * Chooses the queue implementation: the constructor sets ActiveQueueService to the default, Redis,
 * and CreateQueue<T> switches on it to build a RedisQueue<T> for the given queue name.
 */
using System;
using System.Management.Instrumentation;

namespace Sage.JalroBex.Replicator
{
    public class QueueFactory
    {
        public const QueueService DefaultQueueService = QueueService.Redis;

        public enum QueueService
        {
            Redis,
        }

        public QueueService ActiveQueueService { get; private set; }

        public QueueFactory()
        {
            ActiveQueueService = DefaultQueueService;
        }

        public IQueue<T> CreateQueue<T>(string queueName) where T : class
        {
            // Redis is the enum's only member and only the constructor sets the property, so every
            // call returns a RedisQueue<T>.
            switch (this.ActiveQueueService)
            {
                case QueueService.Redis:
                    return new RedisQueue<T>(queueName);
                default:
                    throw new ArgumentException("Invalid Queue Type");
            }
        }
    }
}
