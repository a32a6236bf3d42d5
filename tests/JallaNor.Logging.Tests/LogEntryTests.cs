/*
 * Checks that a log entry created by component name from the shared folder writes one row to the
 * core log table. Its message, task, type, severity and creating user go in the row. The details
 * text goes into a separate file named after the row's log id, and the row only flags that details
 * exist.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Sage.Activation;
using Sage.AOF;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Tests;
using Sage.Logging;

namespace JallaNor.Logging.Tests
{
	[TestFixture]
	public class LogEntryTests
	{
		[Test]
		public void EntryLoadedByNameIsWrittenToTheCoreLog_WithItsDetailsFile()
		{
			tsDbConnection core = CompanyData.Open("CREATE TABLE QLM_MASTER_LOG (LLOGID TEXT, LLOGTYP TEXT, LLTYPID INTEGER, LLOGSEV TEXT, LLSEVID INTEGER, LTASK TEXT, LMSG TEXT, "
				+ "LDTLS BOOLEAN, LDTLSS TEXT, LCOMPTR TEXT, LAPPL TEXT, LCR8USR TEXT, LWINUSR TEXT, LPID INTEGER, LDBID TEXT)");
			// Set before the session, the core connection and the entry are created; the details
			// file is expected below this same folder.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", core.Database);
			ELNETIASession session = new ELNETIASession(core.Database, "ann", "pw");
			ConnectionProvider.EstablishCoreConnection(session);
			// The session is registered in the management scope, and the creating-user column
			// asserted below matches the session's user name.
			new WorkingSet().AddValue(Constants.Session, session, WorkingSetScope.Management);

			// As the API parts log: the entry is created by name from the shared folder.
			ILogEntry entry = ComponentFactory.CreateComponent<ILogEntry>(new ComponentActivationInfo("JallaNor.Logging.dll", "Sage.Logging.LogEntry", PathRegistrar.ResolveUrl("tspath://shared")));
			entry.LogType = LogType.TRACE;
			entry.Severity = LogSeverity.INFORMATION;
			entry.Message = "added item";
			entry.Details = "item 7 of contract 2";
			entry.Task = "VelreLor.CN_API";
			entry.Create();

			DataRow row = CompanyData.Call(core, "SELECT * FROM QLM_MASTER_LOG").Tables[0].Rows[0];
			Assert.AreEqual(new object[] { "TRACE", "Information", "added item", "VelreLor.CN_API", "ann" },
				new[] { row["LLOGTYP"], row["LLOGSEV"], row["LMSG"], row["LTASK"], row["LCR8USR"] });
			// LDTLS is true because Details was set; the text itself is read from the file named
			// LLOGID plus ".eled" under pvdata/master_qlm/details.
			Assert.AreEqual(true, row["LDTLS"]);
			string details = Path.Combine(core.Database, "pvdata", "master_qlm", "details", row["LLOGID"] + ".eled");
			Assert.AreEqual("item 7 of contract 2", File.ReadAllText(details));
		}
	}
}
