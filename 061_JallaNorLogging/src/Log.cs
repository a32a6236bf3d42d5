namespace Sage.Logging
{
	/// <summary>
	/// Writes an entry to the application log in one call.
	/// </summary>
	public static class Log
	{
		public static void CreateEntry(string message, LogType logType, LogSeverity severity)
		{
			LogEntry entry = new LogEntry();
			entry.Message = message;
			entry.LogType = logType;
			entry.Severity = severity;
			entry.Create();
		}
	}
}
