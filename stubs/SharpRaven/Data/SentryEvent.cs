// Stand-in for SharpRaven's SentryEvent: an exception to report, with its id and time.
using System;

namespace SharpRaven.Data
{
    public class SentryEvent
    {
        public SentryEvent(Exception exception)
        {
            Exception = exception;
        }

        public Guid EventId { get; } = Guid.NewGuid();

        public DateTime TimeStamp { get; } = DateTime.UtcNow;

        public Exception Exception { get; }
    }
}
