namespace Sage.Logging
{
	/// <summary>
	/// Writes a log entry in one call, by log type and severity number, and tells whether a log type is logged.
	/// </summary>
	public interface IQuickLogEntry
	{
		/// <summary>Writes the entry; gives its id.</summary>
		string Log(string task, string message, string details, int logTypeId, int logSeverityId, string styleSheet);

		bool LogTypeSelected(int logTypeId);
	}
}
