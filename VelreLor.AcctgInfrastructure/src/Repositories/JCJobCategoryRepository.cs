/*
 * Looks up and adds job categories keyed by job, extra, cost code and category, with the cost code
 * kept in the PHASE column. It also reads a STANDARD_CATEGORY table of descriptions keyed by
 * category alone. Get rebuilds a category from its key plus the stored description and bought-out
 * flag. GetStandardDescription returns null when no standard category matches.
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
	/// <summary>The categories of the jobs' cost codes of Master.JCM, and its standard categories.</summary>
	public class JCJobCategoryRepository : DataFileRepository, IJCJobCategoryRepository
	{
		protected override string[] Records
		{
			get
			{
				return new[]
				{
					"CATEGORY (JOB TEXT, EXTRA TEXT, PHASE TEXT, CATEGORY TEXT, DESCRIPTION TEXT, BOUGHT_OUT INTEGER NOT NULL DEFAULT 0)",
					"STANDARD_CATEGORY (CATEGORY TEXT PRIMARY KEY, DESCRIPTION TEXT)"
				};
			}
		}

		public JCJobCategory Get(JCJobCategoryKey key)
		{
			// The key's extra is passed as the key holds it, while Add stores a null extra as
			// empty text.
			DataTable rows = Scan("CATEGORY", "JOB = __job AND EXTRA = __extra AND PHASE = __phase AND CATEGORY = __category",
				"__job", key.Job, "__extra", key.Extra, "__phase", key.CostCode, "__category", key.Category);
			if (rows.Rows.Count == 0)
			{
				return null;
			}
			DataRow row = rows.Rows[0];
			return new JCJobCategory
			{
				Job = key.Job,
				Extra = key.Extra ?? "",
				CostCode = key.CostCode,
				Category = key.Category,
				Description = Text(row, "DESCRIPTION"),
				BoughtOut = Convert.ToInt32(row["BOUGHT_OUT"]) != 0
			};
		}

		public void Add(JCJobCategory category)
		{
			Hashtable values = new Hashtable();
			values["JOB"] = category.Job;
			values["EXTRA"] = category.Extra ?? "";
			values["PHASE"] = category.CostCode;
			values["CATEGORY"] = category.Category;
			values["DESCRIPTION"] = category.Description ?? "";
			// BOUGHT_OUT is stored as 0 or 1, and Get reads any non-zero value as true.
			values["BOUGHT_OUT"] = category.BoughtOut ? 1 : 0;
			Write("CATEGORY", QueryType.Insert, values, "");
		}

		public string GetStandardDescription(string category)
		{
			DataTable rows = Scan("STANDARD_CATEGORY", "CATEGORY = __category", "__category", category);
			return rows.Rows.Count == 0 ? null : Text(rows.Rows[0], "DESCRIPTION");
		}
	}
}
