namespace Sage.Logging
{
	/// <summary>
	/// A log entry that a caller fills and then writes with Create. Callers that load
	/// "Sage.Logging.LogEntry" from JallaNor.Logging.dll by name use it through this interface.
	/// </summary>
	public interface ILogEntry
	{
		LogType LogType { get; set; }

		LogSeverity Severity { get; set; }

		string Task { get; set; }

		string Message { get; set; }

		string Details { get; set; }

		/// <summary>Writes the entry to the log.</summary>
		void Create();
	}
}
