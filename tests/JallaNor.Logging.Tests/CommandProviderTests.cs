/*
 * Checks that the ELNETIA_Log_DbCommands command set runs through a DataAccessor against a company
 * database seeded with one log row: a count, then a delete-all, then the count again.
 */
using System.Data;
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Tests;

namespace JallaNor.Logging.Tests
{
	[TestFixture]
	public class CommandProviderTests
	{
		[Test]
		public void LogCommandsRunTheLoggingProceduresThroughTheDataAccessor()
		{
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE QXM_MASTER_LOG (LLOGID TEXT, LMSG TEXT)",
				"INSERT INTO QXM_MASTER_LOG VALUES ('X1', 'old')");
			DataAccessor accessor = new DataAccessor(new ELNETIAPervasiveConnectionInfo(data.Database, "ann", "pw"));

			// The count arrives as a long in the first cell of the first row, so the expected
			// value is written 1L.
			Assert.AreEqual(1L, accessor.GetDataTable("ELNETIA_Log_DbCommands", "QXMCount", new WorkingSet()).Rows[0][0]);

			accessor.ExecuteNonQueryCommand("ELNETIA_Log_DbCommands", "QXMDeleteAll", new WorkingSet());

			Assert.AreEqual(0L, accessor.GetDataTable("ELNETIA_Log_DbCommands", "QXMCount", new WorkingSet()).Rows[0][0]);
			// A name the CommandProvider does not know yields an empty string, not an exception.
			Assert.AreEqual("", new CommandProvider().Command("NoSuchCommand"));
		}
	}
}
