// Stand-in for SharpRaven's RavenClient (the Sentry error-reporting client). There is no Sentry
// server here: the client keeps, per DSN, the events it is sent.
using System;
using System.Collections.Generic;
using SharpRaven.Data;

namespace SharpRaven
{
    public class RavenClient
    {
        private static readonly Dictionary<string, List<SentryEvent>> Sent = new Dictionary<string, List<SentryEvent>>();

        public RavenClient(string dsn)
        {
            Dsn = dsn;
        }

        public string Dsn { get; }

        /// <summary>Keeps the event and returns its id.</summary>
        public string Capture(SentryEvent sentryEvent)
        {
            lock (Sent)
            {
                List<SentryEvent> events;
                if (!Sent.TryGetValue(Dsn, out events))
                    Sent.Add(Dsn, events = new List<SentryEvent>());
                events.Add(sentryEvent);
            }
            return sentryEvent.EventId.ToString("N");
        }
    }
}
