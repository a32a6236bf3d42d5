/*
 * Looks up and adds job cost codes keyed by job, extra and cost code, with the cost code kept in
 * the PHASE column. It also reads default descriptions from STANDARD_COST_CODE, keyed by cost code
 * alone. Get rebuilds a cost code from its key plus the stored description and bought-out flag.
 * GetStandardDescription returns null when no standard cost code matches.
 */
using System;
using System.Collections;
using System.Data;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The cost codes of the jobs (and extras) of Master.JCM, and its standard cost codes.</summary>
	public class JCJobCostCodeRepository : DataFileRepository, IJCJobCostCodeRepository
	{
		protected override string[] Records
		{
			get
			{
				return new[]
				{
					"COST_CODE (JOB TEXT, EXTRA TEXT, PHASE TEXT, DESCRIPTION TEXT, BOUGHT_OUT INTEGER NOT NULL DEFAULT 0)",
					"STANDARD_COST_CODE (PHASE TEXT PRIMARY KEY, DESCRIPTION TEXT)"
				};
			}
		}

		public JCJobCostCode Get(JCJobCostCodeKey key)
		{
			// Only the first matching row is used; the key's extra is sent as given, though Add
			// stores a null extra as empty text.
			DataTable rows = Scan("COST_CODE", "JOB = __job AND EXTRA = __extra AND PHASE = __phase", "__job", key.Job, "__extra", key.Extra, "__phase", key.CostCode);
			if (rows.Rows.Count == 0)
			{
				return null;
			}
			DataRow row = rows.Rows[0];
			return new JCJobCostCode
			{
				Job = key.Job,
				Extra = key.Extra ?? "",
				CostCode = key.CostCode,
				Description = Text(row, "DESCRIPTION"),
				BoughtOut = Convert.ToInt32(row["BOUGHT_OUT"]) != 0
			};
		}

		public void Add(JCJobCostCode costCode)
		{
			Hashtable values = new Hashtable();
			values["JOB"] = costCode.Job;
			values["EXTRA"] = costCode.Extra ?? "";
			values["PHASE"] = costCode.CostCode;
			values["DESCRIPTION"] = costCode.Description ?? "";
			// Stored as 0 or 1, and Get reads any non-zero value back as true.
			values["BOUGHT_OUT"] = costCode.BoughtOut ? 1 : 0;
			Write("COST_CODE", QueryType.Insert, values, "");
		}

		public string GetStandardDescription(string costCode)
		{
			DataTable rows = Scan("STANDARD_COST_CODE", "PHASE = __phase", "__phase", costCode);
			return rows.Rows.Count == 0 ? null : Text(rows.Rows[0], "DESCRIPTION");
		}
	}
}
