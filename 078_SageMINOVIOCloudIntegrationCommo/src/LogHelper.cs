/*
 * Writes error-severity local log entries through Sage.Logging. The two-argument overload forwards
 * to the three-argument one, passing no exception.
 */
using System;
using Sage.Logging;

namespace Sage.MINOVIO.CloudIntegration.Common
{
    public static class LogHelper
    {
        public static void CreateEntry(string task, string message)
        {
            CreateEntry(task, message, null);
        }

        public static void CreateEntry(string task, string message, Exception ex)
        {
            var entry = new LogEntry();
            entry.LogType = LogType.Local;
            entry.Severity = LogSeverity.Error;
            entry.Task = task;
            entry.Message = message;
            // When an exception is given, its message and stack trace are joined by a newline into
            // Details; without one, Details is not assigned.
            if (ex != null)
            {
                entry.Details = ex.Message + Environment.NewLine + ex.StackTrace;
            }
            entry.Create();
        }
    }
}
