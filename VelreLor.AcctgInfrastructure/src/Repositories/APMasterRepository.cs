/*
 * Reads the compliance settings record through the base repository's Scan and copies its four lien
 * waiver format fields into an APComplianceSettings object. Records gives the base class that
 * table's layout.
 */
using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>Accounts Payable's compliance settings record of Master.APM (COMPLIANCE_SETTINGS): the lien waiver designs.</summary>
	public class APMasterRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "COMPLIANCE_SETTINGS (CONDITIONAL_FINAL_FORMAT TEXT, CONDITIONAL_PARTIAL_FORMAT TEXT, UNCONDITIONAL_FINAL_FORMAT TEXT, UNCONDITIONAL_PARTIAL_FORMAT TEXT)" }; }
		}

		/// <summary>The compliance settings; null when the file has none.</summary>
		public IAPComplianceSettings GetAPComplianceSettings()
		{
			DataTable rows = Scan("COMPLIANCE_SETTINGS", "");
			// An empty table returns null, not an object with blank formats, so callers must check
			// for null.
			if (rows.Rows.Count == 0)
				return null;
			// Only the first row is read, and any further rows are ignored.
			DataRow row = rows.Rows[0];
			return new APComplianceSettings
			{
				ConditionalFinalFormat = Text(row, "CONDITIONAL_FINAL_FORMAT"),
				ConditionalPartialFormat = Text(row, "CONDITIONAL_PARTIAL_FORMAT"),
				UnconditionalFinalFormat = Text(row, "UNCONDITIONAL_FINAL_FORMAT"),
				UnconditionalPartialFormat = Text(row, "UNCONDITIONAL_PARTIAL_FORMAT")
			};
		}
	}
}
