/*
 * Row checker for tests that fails the transform for one specific CNAME value and lets every other
 * row through.
 */
using System;
using System.Data;

namespace Sage.Business.Transportation.NUnit
{
	public class TestRowChecker : IRowChecker
	{
		public void CheckRow(DataRow row, DataTable targetTable, ITransformInformation information)
		{
			// Check
			if (targetTable.Columns.Contains("CNAME") &&
					row["CNAME"].ToString() == "Redfield Wiring")
			{
				// The check is skipped entirely when targetTable has no CNAME column.
				throw new TransformerException("Failing on purpose - but just this row", null, TransformerExceptionRollback.Exception);
			}
		}
	}
}
