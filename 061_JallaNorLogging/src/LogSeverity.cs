namespace Sage.Logging
{
	/// <summary>
	/// The severity of a log entry; its name and number go into the entry's LLOGSEV and LLSEVID.
	/// Callers spell the same severity in several casings (Information, Info, info, INFORMATION;
	/// Error, error, ERROR), so those names share one value.
	/// </summary>
	public enum LogSeverity
	{
		Information = 0,
		Success = 1,
		Warning = 2,
		Error = 3,
		Critical = 4,
		Info = Information,
		info = Information,
		INFORMATION = Information,
		error = Error,
		ERROR = Error,
	}
}
