/*
 * Runs the CTLFileLocations stored procedures over a tsDbConnection on a fresh table. One insert
 * is followed by a read that must show the row, then a delete keyed on the original values that
 * leaves the table empty.
 */
using System.Data;
using NUnit.Framework;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Tests;

namespace Sage.Business.ELNETIA.AppDataStoredProcedures.Tests
{
	[TestFixture]
	public class AppDataStoredProceduresTests
	{
		/// <summary>
		/// Call prefix naming the procedure assembly and namespace; each call appends the procedure
		/// name and its bracketed, typed parameter list.
		/// </summary>
		private const string Dll = "call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProcedures;";

		[Test]
		public void FileLocationIsInsertedReadAndDeleted()
		{
			tsDbConnection data = CompanyData.Open("CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, FILECOD INTEGER, ASKNAME BOOLEAN, DATAPTH TEXT)");

			CompanyData.Call(data, Dll + "CTLFileLocations_INSERT [!String:FILEABR:Default:@FILEABR], [!UInt16:FILECOD:Default:@FILECOD], [!Boolean:ASKNAME:Default:@ASKNAME], [!String:DATAPTH:Default:@DATAPTH]",
				"@FILEABR", "AP", "@FILECOD", 7, "@ASKNAME", true, "@DATAPTH", "/data/ap");
			DataTable rows = CompanyData.Call(data, Dll + "CTLFileLocations").Tables[0];

			Assert.AreEqual(1, rows.Rows.Count);
			Assert.AreEqual("/data/ap", rows.Rows[0]["DATAPTH"]);

			// The delete matches on all four original column values, so each must equal what was
			// inserted.
			CompanyData.Call(data, Dll + "CTLFileLocations_DELETE [!String:FILEABR:Original:@Original_FILEABR], [!UInt16:FILECOD:Original:@Original_FILECOD], [!Boolean:ASKNAME:Original:@Original_ASKNAME], [!String:DATAPTH:Original:@Original_DATAPTH]",
				"@Original_FILEABR", "AP", "@Original_FILECOD", 7, "@Original_ASKNAME", true, "@Original_DATAPTH", "/data/ap");

			Assert.AreEqual(0, CompanyData.Call(data, Dll + "CTLFileLocations").Tables[0].Rows.Count);
		}
	}
}
