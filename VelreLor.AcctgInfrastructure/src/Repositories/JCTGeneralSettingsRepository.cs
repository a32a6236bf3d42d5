/*
 * Uses the GENERAL_SETTINGS row's IN_USE_BY field as a holder mark. Reserve claims it when it is
 * empty or already the caller's, and Release clears it only when that holder has it.
 */
using System.Collections;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The general settings record of a Job Cost transaction file: who holds it for writing.</summary>
	public class JCTGeneralSettingsRepository : DataFileRepository, IJCTGeneralSettingsRepository
	{
		protected override string[] Records
		{
			get { return new[] { "GENERAL_SETTINGS (IN_USE_BY TEXT NOT NULL DEFAULT '')" }; }
		}

		public bool Reserve(string holder)
		{
			Hashtable values = new Hashtable();
			values["IN_USE_BY"] = holder;
			// When there is no row yet, the first caller creates it and holds the file without any
			// check.
			if (Scan("GENERAL_SETTINGS", "").Rows.Count == 0)
			{
				Write("GENERAL_SETTINGS", QueryType.Insert, values, "");
				return true;
			}
			// Reserve succeeds only when Write reports a changed row, so a row held by someone
			// else yields false.
			return Write("GENERAL_SETTINGS", QueryType.Update, values, "IN_USE_BY = '' OR IN_USE_BY = __holder", "__holder", holder) > 0;
		}

		public void Release(string holder)
		{
			Hashtable values = new Hashtable();
			values["IN_USE_BY"] = "";
			Write("GENERAL_SETTINGS", QueryType.Update, values, "IN_USE_BY = __holder", "__holder", holder);
		}
	}
}
