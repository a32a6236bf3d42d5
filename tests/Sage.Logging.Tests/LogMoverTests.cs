/*
 * Tests moving log rows from the QXM master log table into the QLM one, with the attached-files
 * folder following them. The test builds one database holding both tables, makes it the data
 * folder and the session's core data, and stores the session in the working set. It then calls
 * LogMover and checks the rows, the duplicate handling and the folders.
 */
using System;
using System.Data;
using System.IO;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Tests;

namespace Sage.Logging.Tests
{
	[TestFixture]
	public class LogMoverTests
	{
		/// <summary>
		/// Both tables share this column list so rows can move between them unchanged. LLOGID is
		/// the primary key.
		/// </summary>
		private const string Columns = "(LLOGID TEXT PRIMARY KEY, LLOGTYP TEXT, LLTYPID INTEGER, LLOGSEV TEXT, LLSEVID INTEGER, LTASK TEXT, LMSG TEXT, LDTLS BOOLEAN, LDTLSS TEXT, LARCHIV BOOLEAN, "
			+ "LCOMPTR TEXT, LAPPL TEXT, LCR8USR TEXT, LWINUSR TEXT, LPID INTEGER, LDBID TEXT, LCR8DT DATETIME, LCR8TM DATETIME)";

		private static string Row(string table, string id, string message)
		{
			// Only the id and message vary between rows. B is inserted into both tables with
			// different messages to test duplicates.
			return "INSERT INTO " + table + " VALUES ('" + id + "', 'Database', 1, 'Error', 3, 'Task', '" + message + "', 0, '', 0, 'PC', 'App', 'ann', 'ann', 7, 'DB', '2020-01-02 00:00:00', '2020-01-02 10:00:00')";
		}

		[Test, Timeout(60000)]
		public void OldLogMovesIntoTheCurrentLog_WithoutDuplicates_AndItsAttachedFilesFollow()
		{
			// The core data of the session is the application data folder: both logs live there.
			tsDbConnection core = CompanyData.Open(
				"CREATE TABLE QXM_MASTER_LOG " + Columns, "CREATE TABLE QLM_MASTER_LOG " + Columns,
				Row("QXM_MASTER_LOG", "A", "old a"), Row("QXM_MASTER_LOG", "B", "old b"),
				Row("QXM_MASTER_LOG", "C", "old c"), Row("QLM_MASTER_LOG", "B", "current b"));
			// The data folder variable and the session both point at the same database folder, so
			// the tables and the pvdata folders are found in one place.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", core.Database);
			ELNETIASession session = new ELNETIASession(core.Database, "ann", "pw");
			ConnectionProvider.EstablishCoreConnection(session);
			new WorkingSet().AddValue(Constants.Session, session, WorkingSetScope.Management);
			// The old log's attached files sit under master_qxm. After the move they are expected
			// under master_qlm, with the old folder gone.
			string attached = Path.Combine(core.Database, "pvdata", "master_qxm", "attachedfiles");
			Directory.CreateDirectory(attached);
			File.WriteAllText(Path.Combine(attached, "note.txt"), "n");

			Assert.IsTrue(LogMover.AreThereQXMLogRecords());
			string error;
			LogMover.MoveLogFromQxmToQlm(out error);

			// On success the error comes back as an empty string, not null.
			Assert.AreEqual("", error);
			DataTable current = CompanyData.Call(core, "SELECT LLOGID, LMSG FROM QLM_MASTER_LOG ORDER BY LLOGID").Tables[0];
			// A and C are added. B keeps its current message, so the old row is dropped instead of
			// overwriting it, and the QXM table ends up empty.
			Assert.AreEqual(new[] { "A", "B", "C" }, new[] { current.Rows[0][0], current.Rows[1][0], current.Rows[2][0] });
			Assert.AreEqual("current b", current.Rows[1][1]);
			Assert.IsFalse(LogMover.AreThereQXMLogRecords());
			Assert.IsFalse(Directory.Exists(attached));
			Assert.IsTrue(File.Exists(Path.Combine(core.Database, "pvdata", "master_qlm", "attachedfiles", "note.txt")));
		}
	}
}
