using System;
using System.Diagnostics;

namespace Sage.Diagnostics
{
  /// <summary>
  /// Writes messages to the Application event log under the caller's source name. Errors,
  /// exceptions and alerts become error entries, warnings warning entries, the rest information.
  /// Under Mono the event log is kept in files when MONO_EVENTLOG_TYPE=local:&lt;folder&gt; is set.
  /// </summary>
  public class EventLogger : IEventLogger
  {
    public static void WriteMessage(string source, string message, MessageType messageType)
    {
      EventLog.WriteEntry(source, message, ToEntryType(messageType));
    }

    public static void LogException(Exception exception)
    {
      WriteMessage(exception.Source ?? AppDomain.CurrentDomain.FriendlyName, exception.ToString(), MessageType.Exception);
    }

    void IEventLogger.WriteMessage(string source, string message, MessageType messageType)
    {
      WriteMessage(source, message, messageType);
    }

    private static EventLogEntryType ToEntryType(MessageType messageType)
    {
      switch (messageType)
      {
        case MessageType.Error:
        case MessageType.Exception:
        case MessageType.Alert:
          return EventLogEntryType.Error;

        case MessageType.Warning:
          return EventLogEntryType.Warning;

        default:
          return EventLogEntryType.Information;
      }
    }
  }
}
