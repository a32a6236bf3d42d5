/*
 * Tests the filter stored procedures against a company database holding the reference and filter
 * tables. One reference and two filters are inserted, and a select by the reference's name must
 * return only the filter tied to that reference, with its fields read back by column alias.
 */
using System.Data;
using NUnit.Framework;
using Sage.Data.ELNETIA;
using Sage.Data.ELNETIA.Tests;
using Sage.MINOVIO.Filter;

namespace Sage.MINOVIO.FilterStoredProcedures.Tests
{
	[TestFixture]
	public class FilterStoredProceduresTests
	{
		[Test]
		public void FiltersOfAReferenceAreSelectedByItsName()
		{
			tsDbConnection data = CompanyData.Open(
				"CREATE TABLE QYM_MASTER_FILTER_REFERENCE (FRID TEXT, FRNAME TEXT, FRDESC TEXT, FREDESC TEXT, FRAUF BOOLEAN, FRINSEL TEXT, FRPRSEL BOOLEAN)",
				"CREATE TABLE QYM_MASTER_FILTER (FID TEXT, FFRID TEXT, FDISNAM TEXT, FFILSRC INTEGER)");
			// Parameters follow the procedure as name-value pairs.
			CompanyData.Call(data, CompanyData.CallOf(typeof(StoredProcedures), "FilterReference_INSERT"),
				"@FilterReferenceId", "R1", "@Name", "Jobs", "@Description", "d", "@EntityDescription", "e", "@AllowUnfiltered", true, "@InitialSelection", "", "@PersistSelection", false);
			CompanyData.Call(data, CompanyData.CallOf(typeof(StoredProcedures), "Filter_INSERT"),
				"@FilterId", "F1", "@FilterReferenceId", "R1", "@DisplayName", "Open jobs", "@FilterSourceId", 2.0);
			// F2 points at R9, a reference that was never inserted, so it must not appear in the
			// result.
			CompanyData.Call(data, CompanyData.CallOf(typeof(StoredProcedures), "Filter_INSERT"),
				"@FilterId", "F2", "@FilterReferenceId", "R9", "@DisplayName", "Other", "@FilterSourceId", 1.0);

			DataTable filters = CompanyData.Call(data, CompanyData.CallOf(typeof(StoredProcedures), "Filter__SelectByFilterReferenceName"), "@Name", "Jobs").Tables[0];

			Assert.AreEqual(1, filters.Rows.Count);
			Assert.AreEqual("Open jobs", filters.Rows[0]["DisplayName"]);
			// FilterSourceId goes in as 2.0 but comes back from the INTEGER column as a 64-bit
			// integer.
			Assert.AreEqual(2L, filters.Rows[0]["FilterSourceId"]);
		}
	}
}
