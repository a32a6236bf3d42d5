/*
 * Reads the first cash management settings row, or a default CMMSettings when there is none.
 */
using System;
using System.Data;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The Cash Management settings record of master.CMM; a file without it has the defaults.</summary>
	public class CMMSettingsRepository : DataFileRepository, ICMMSettingsRepository
	{
		protected override string[] Records
		{
			get { return new[] { "CM_SETTINGS (JOURNAL_DEPOSITS INTEGER NOT NULL DEFAULT 0, VERIFY_DUP_DEPOSIT_HIST INTEGER NOT NULL DEFAULT 0, VERIFY_DUP_CHECKS_HIST INTEGER NOT NULL DEFAULT 0)" }; }
		}

		public CMMSettings Get()
		{
			DataTable rows = Scan("CM_SETTINGS", "");
			if (rows.Rows.Count == 0)
			{
				// The defaults are whatever the CMMSettings constructor gives.
				return new CMMSettings();
			}
			DataRow row = rows.Rows[0];
			// JOURNAL_DEPOSITS stays a number, while the two verify columns become booleans with
			// non-zero meaning true.
			return new CMMSettings
			{
				Journal__Deposits = Convert.ToInt16(row["JOURNAL_DEPOSITS"]),
				Verify_Dup_Deposit_Hist = Convert.ToInt32(row["VERIFY_DUP_DEPOSIT_HIST"]) != 0,
				Verify_Dup_Checks_Hist = Convert.ToInt32(row["VERIFY_DUP_CHECKS_HIST"]) != 0
			};
		}
	}
}
