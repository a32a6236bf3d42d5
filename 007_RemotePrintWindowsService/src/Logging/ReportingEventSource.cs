/*
 * Publishes the service's logging as Event Tracing events through one shared EventSource instance
 * reached via Log. Each of the four public methods writes one event. The event's ID, level,
 * keyword and message come from the nested constant classes. The payload is the caller's class
 * name, method name and text, and Performance also adds a millisecond figure.
 */
using System;
using System.Diagnostics.Tracing;

namespace RemotePrintWindowsService.Logging
{
    public class ReportingEventSource : EventSource
    {
        /// <summary>
        /// Lazy delays construction until Log is first read, and its default mode creates exactly
        /// one instance even when several threads read Log at once.
        /// </summary>
        private static readonly Lazy<ReportingEventSource> log =
            new Lazy<ReportingEventSource>(() =>
                new ReportingEventSource());

        public static ReportingEventSource Log
        {
            get { return log.Value; }
        }

        /// <summary>
        /// Private, so Log is the only way to reach the source.
        /// </summary>
        private ReportingEventSource() { }

        #region Event Definitions

        /// <summary>
        /// Each keyword is a single bit, so a listener can enable a combination; for example
        /// Diagnostic | Error gives mask 5.
        /// </summary>
        public static class Keywords
        {
            public const EventKeywords Diagnostic = (EventKeywords)1;
            public const EventKeywords Performance = (EventKeywords)2;
            public const EventKeywords Error = (EventKeywords)4;
            public const EventKeywords Warning = (EventKeywords)8;
        }

        public static class Tasks
        {
            public const EventTask AdditionalInfoTask = (EventTask)0x1;
        }

        /// <summary>
        /// IDs run from 100 to 103. Each method's WriteEvent ID must equal the ID in its Event
        /// attribute, because EventSource pairs a method with its metadata by that ID.
        /// </summary>
        private static class EventId
        {
            private const int Base = 100;
            public const int Error = Base + 0;
            public const int Diagnostic = Base + 1;
            public const int Performance = Base + 2;
            public const int Warning = Base + 3;
        }

        /// <summary>
        /// These templates have no placeholders, so the event message is just the category name and
        /// the details stay in the payload fields.
        /// </summary>
        private static class Messages
        {
            public const string Error = "Error";
            public const string Diagnostic = "Diagnostic";
            public const string Performance = "Performance";
            public const string Warning = "Warning";
        }

        [Event(EventId.Error, Message = Messages.Error, Level = EventLevel.Error, Keywords = Keywords.Error)]
        public void Error(string className, string methodName, string message)
        {
            WriteEvent(EventId.Error, className, methodName, message);
        }

        [Event(EventId.Diagnostic, Message = Messages.Diagnostic, Level = EventLevel.Informational, Keywords = Keywords.Diagnostic)]
        public void Informational(string className, string methodName, string message)
        {
            WriteEvent(EventId.Diagnostic, className, methodName, message);
        }

        /// <summary>
        /// The double goes through the params object[] WriteEvent overload, since no typed overload
        /// takes three strings and a double.
        /// </summary>
        [Event(EventId.Performance, Message = Messages.Performance, Level = EventLevel.Informational, Keywords = Keywords.Performance)]
        public void Performance(string className, string methodName, string message, double milliseconds)
        {
            WriteEvent(EventId.Performance, className, methodName, message, milliseconds);
        }

        [Event(EventId.Warning, Message = Messages.Warning, Level = EventLevel.Warning, Keywords = Keywords.Diagnostic)]
        public void Warning(string className, string methodName, string message)
        {
            WriteEvent(EventId.Warning, className, methodName, message);
        }

        #endregion
    }
}
