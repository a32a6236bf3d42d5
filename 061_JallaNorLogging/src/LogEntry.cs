/*
 * Create writes one entry in this order: it makes a new id, writes the details file if there are
 * details, collects fifteen named values in a WorkingSet, and runs the stored procedure on the
 * core connection of the same session. The properties only hold what a caller sets, so a caller
 * fills them first and then calls Create. Each call makes a new id, so calling Create twice writes
 * two entries.
 */
using System;
using System.Diagnostics;
using System.IO;
using Sage.AOF;
using Sage.Configuration;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Logging.Internal.DetailsInformationSettings;

namespace Sage.Logging
{
	/// <summary>
	/// A log entry of the application log: Create writes it as a row of QLM_MASTER_LOG in the core
	/// data of the current session (the Log__Insert_CreateEntry procedure), and its details, if any,
	/// as the file "&lt;log id&gt;.eled" in the details folder.
	/// </summary>
	public class LogEntry : ILogEntry
	{
		private const string CreateEntryCall = "call tspath://shared/Sage.MINOVIO.LoggingStoredProcedures.dll;Sage.MINOVIO.Logging.StoredProcedures;Log__Insert_CreateEntry "
			+ "[!String:LLOGID:Default:@LLOGID], [!String:LLOGTYP:Default:@LLOGTYP], [!UInt16:LLTYPID:Default:@LLTYPID], [!String:LLOGSEV:Default:@LLOGSEV], "
			+ "[!UInt16:LLSEVID:Default:@LLSEVID], [!String:LTASK:Default:@LTASK], [!String:LMSG:Default:@LMSG], [!Boolean:LDTLS:Default:@LDTLS], "
			+ "[!String:LDTLSS:Default:@LDTLSS], [!String:LCOMPTR:Default:@LCOMPTR], [!String:LAPPL:Default:@LAPPL], [!String:LCR8USR:Default:@LCR8USR], "
			+ "[!String:LWINUSR:Default:@LWINUSR], [!UInt32:LPID:Default:@LPID], [!String:LDBID:Default:@LDBID]";

		// The first name of each severity; the enum's other spellings share these values.
		private static readonly string[] SeverityNames = { "Information", "Success", "Warning", "Error", "Critical" };

		/// <summary>
		/// Defaults: an entry whose type and severity are never set is logged as Local (0) and
		/// Information (0).
		/// </summary>
		private LogType _logType;
		private LogSeverity _severity;
		/// <summary>
		/// Task, message and details start empty, so an entry with only a message sends empty
		/// strings for the others.
		/// </summary>
		private string _task = "";
		private string _message = "";
		private string _details = "";

		public LogType LogType
		{
			get { return _logType; }
			set { _logType = value; }
		}

		public LogSeverity Severity
		{
			get { return _severity; }
			set { _severity = value; }
		}

		public string Task
		{
			get { return _task; }
			set { _task = value; }
		}

		public string Message
		{
			get { return _message; }
			set { _message = value; }
		}

		public string Details
		{
			get { return _details; }
			set { _details = value; }
		}

		public void Create()
		{
			ELNETIASession session = ELNETIASessionFactory.GetELNETIASession();
			// Format "N" gives 32 hex digits without hyphens, upper-cased here; the same id names
			// the details file and the row.
			string logId = Guid.NewGuid().ToString("N").ToUpperInvariant();
			// Null or empty details mean no file is written and LDTLS is false.
			bool hasDetails = !string.IsNullOrEmpty(_details);
			if (hasDetails)
			{
				// CreateDirectory does nothing when the resolved folder already exists.
				string folder = PathRegistrar.ResolveUrl(DetailsInformation.DetailsFolder);
				Directory.CreateDirectory(folder);
				File.WriteAllText(Path.Combine(folder, logId + ".eled"), _details);
			}

			WorkingSet values = new WorkingSet();
			values.SetValue("@LLOGID", logId);
			// LogType has no aliases, so ToString gives the member name, e.g. ELNETIA_LOG, sent
			// with the number 8 below.
			values.SetValue("@LLOGTYP", _logType.ToString());
			values.SetValue("@LLTYPID", (ushort)_logType);
			// Severity is named by its number and not by ToString, because aliases such as info
			// and ERROR share values with Information and Error; ERROR (3) is sent as "Error". A
			// number outside 0 to 4 throws here.
			values.SetValue("@LLOGSEV", SeverityNames[(int)_severity]);
			values.SetValue("@LLSEVID", (ushort)_severity);
			// The setters accept null, so null is sent as an empty string.
			values.SetValue("@LTASK", _task ?? "");
			values.SetValue("@LMSG", _message ?? "");
			values.SetValue("@LDTLS", hasDetails);
			// Always empty; the details are in the file, not in the row.
			values.SetValue("@LDTLSS", "");
			values.SetValue("@LCOMPTR", Environment.MachineName);
			values.SetValue("@LAPPL", session.ApplicationName);
			values.SetValue("@LCR8USR", session.UserName);
			values.SetValue("@LWINUSR", Environment.UserName);
			values.SetValue("@LPID", (uint)Process.GetCurrentProcess().Id);
			values.SetValue("@LDBID", session.CompanyDataFolderId);
			new DataAccessor(session.CoreConnection).ExecuteNonQueryCommand(null, CreateEntryCall, values);
		}
	}
}
