using System.Diagnostics.Tracing;

namespace AdminUI.Logging
{
    /// <summary>
    /// The System Administrator's events (source "SystemAdministratorEventSource"), for the suite's
    /// logging service: the class, the method and the message of each.
    /// </summary>
    [EventSource(Name = "SystemAdministratorEventSource")]
    public sealed class SystemAdministratorEventSource : EventSource
    {
        public static readonly SystemAdministratorEventSource Log = new SystemAdministratorEventSource();

        [Event(1, Level = EventLevel.Error)]
        public void Error(string className, string methodName, string message)
        {
            WriteEvent(1, className, methodName, message);
        }

        [Event(2, Level = EventLevel.Warning)]
        public void Warning(string className, string methodName, string message)
        {
            WriteEvent(2, className, methodName, message);
        }

        [Event(3, Level = EventLevel.Informational)]
        public void Informational(string className, string methodName, string message)
        {
            WriteEvent(3, className, methodName, message);
        }
    }
}
