/*
 * Gets a named command text from CommandProvider and runs it with DataAccessor against a company
 * database made by CompanyData, connecting through the database path, user and password. An
 * unknown command name gives an empty string, not an error.
 */
using NUnit.Framework;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.ELNETIA.Tests;

namespace Sage.Data.ELNETIA.Shared.Tests
{
	[TestFixture]
	public class CommandProviderTests
	{
		[Test]
		public void FileIsNamedCommandCountsTheNamedFile()
		{
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, FILECOD INTEGER, ASKNAME BOOLEAN, DATAPTH TEXT)",
				"INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('AP', 1, 1, '')");
			WorkingSet parameters = new WorkingSet();
			parameters.AddValue("@fileAbbreviation", "AP");

			string command = new CommandProvider().Command("FileIsNamed");

			Assert.AreEqual(1, new DataAccessor(new ELNETIAPervasiveConnectionInfo(data.Database, "ann", "pw")).GetDataTable(command, parameters).Rows[0]["COUNT_RESULTS"]);
			Assert.AreEqual("", new CommandProvider().Command("NoSuchCommand"));
		}
	}
}
