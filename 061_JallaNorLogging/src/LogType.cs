namespace Sage.Logging
{
	/// <summary>
	/// The kind of a log entry; its name and number go into the entry's LLOGTYP and LLTYPID. One
	/// enum serves every caller: the members are the names the callers use.
	/// </summary>
	public enum LogType
	{
		Local = 0,
		Database,
		Transaction,
		TRACE,
		Error,
		EventLog,
		File,
		iCalc,
		ELNETIA_LOG,
		SolvinorApplicationLog,
		Windows,
	}
}
