/*
 * Tests the logging stored procedures against in-memory company tables. The first test inserts one
 * entry into the main log table and reads it back through the grid count and select procedures.
 * The second fills the archive table with two rows, then checks the old-log count before and after
 * clearing it.
 */
using System;
using NUnit.Framework;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Tests;
using Sage.MINOVIO.Logging;

namespace Sage.MINOVIO.LoggingStoredProcedures.Tests
{
	[TestFixture]
	public class LoggingStoredProceduresTests
	{
		/// <summary>
		/// Column list shared by both tables, so the archive table QXM has the same layout as QLM.
		/// </summary>
		private const string Columns = "(LLOGID TEXT, LLOGTYP TEXT, LLTYPID INTEGER, LLOGSEV TEXT, LLSEVID INTEGER, LTASK TEXT, LMSG TEXT, LDTLS BOOLEAN, LDTLSS TEXT, LARCHIV BOOLEAN, LCOMPTR TEXT, LAPPL TEXT, LCR8USR TEXT, LWINUSR TEXT, LPID INTEGER, LDBID TEXT, LCR8DT DATETIME, LCR8TM DATETIME)";

		private static string Call(string procedure)
		{
			// Looks up the named procedure among StoredProcedures through CallOf.
			return CompanyData.CallOf(typeof(StoredProcedures), procedure);
		}

		[Test]
		public void InsertedEntryIsCountedAndListed()
		{
			tsDbConnection data = CompanyData.Open("CREATE TABLE QLM_MASTER_LOG " + Columns);

			CompanyData.Call(data, Call("Log__Insert_CreateEntry"),
				"@LLOGID", "L1", "@LLOGTYP", "ELNETIA", "@LLTYPID", 1, "@LLOGSEV", "Error", "@LLSEVID", 3, "@LTASK", "Post", "@LMSG", "Batch failed",
				"@LDTLS", false, "@LDTLSS", "", "@LCOMPTR", "pc", "@LAPPL", "GL", "@LCR8USR", "ann", "@LWINUSR", "ann", "@LPID", 42, "@LDBID", "F42");

			// An empty where clause counts every row; the count comes back as a 64-bit integer in
			// the first cell.
			Assert.AreEqual(1L, CompanyData.Call(data, Call("Log__Count_AllRowsForGrid"), "@WhereClause", "").Tables[0].Rows[0][0]);
			Assert.AreEqual("Batch failed", CompanyData.Call(data, Call("Log__Select_AllRowsForGrid"), "@WhereClause", "").Tables[0].Rows[0]["LMSG"]);
		}

		[Test]
		public void OldArchiveLogsAreCountedAndCleared()
		{
			// Rows fill only the id and the message, and every other column stays null.
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE QXM_MASTER_LOG " + Columns,
				"INSERT INTO QXM_MASTER_LOG (LLOGID, LMSG) VALUES ('X1', 'old')",
				"INSERT INTO QXM_MASTER_LOG (LLOGID, LMSG) VALUES ('X2', 'older')");

			// Both rows count as old.
			Assert.AreEqual(2L, CompanyData.Call(data, Call("spGetCountAllOldQXMLogs")).Tables[0].Rows[0][0]);

			CompanyData.Call(data, Call("spDeleteAllQXMLogs"));

			// After the delete, none remain.
			Assert.AreEqual(0L, CompanyData.Call(data, Call("spGetCountAllOldQXMLogs")).Tables[0].Rows[0][0]);
		}
	}
}
