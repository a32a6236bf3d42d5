/*
 * Runs the file-location procedures through a call string. The string is the "call" word, the
 * tspath of the library and the class, then the procedure with typed placeholders, each bound by
 * name to a command parameter. The table is created in a new company database made through
 * CompanyData.
 */
using NUnit.Framework;
using Sage.Data.ELNETIA.Tests;

namespace Sage.Data.ELNETIA.Shared.DataStoredProcedures.Tests
{
	[TestFixture]
	public class StoredProceduresTests
	{
		private const string Dll = "call tspath://shared/Sage.Data.ELNETIA.Shared.DataStoredProcedures.dll;Sage.Data.ELNETIA.Shared.StoredProcedures;";

		[Test]
		public void FileIsNamedCountsAskedFilesAndEnableNamedFileChangesIt()
		{
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, FILECOD INTEGER, ASKNAME BOOLEAN, DATAPTH TEXT)",
				"INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('AP', 1, 1, '')",
				"INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('GL', 2, 0, '')");
			// Each placeholder gives the type, the argument name and Default, followed by the
			// command parameter that supplies the value.
			string fileIsNamed = Dll + "spFileIsNamed [!String:fileAbbreviation:Default:@fileAbbreviation]";

			// AP has ASKNAME 1 and GL has 0, so the counts are 1 and 0, and after
			// spEnableNamedFile sets GL the count for GL becomes 1.
			Assert.AreEqual(1, CompanyData.Call(data, fileIsNamed, "@fileAbbreviation", "AP").Tables[0].Rows[0]["COUNT_RESULTS"]);
			Assert.AreEqual(0, CompanyData.Call(data, fileIsNamed, "@fileAbbreviation", "GL").Tables[0].Rows[0]["COUNT_RESULTS"]);

			CompanyData.Call(data, Dll + "spEnableNamedFile [!String:fileAbbreviation:Default:@fileAbbreviation], [!Boolean:enable:Default:@enable]", "@fileAbbreviation", "GL", "@enable", true);

			Assert.AreEqual(1, CompanyData.Call(data, fileIsNamed, "@fileAbbreviation", "GL").Tables[0].Rows[0]["COUNT_RESULTS"]);
		}
	}
}
