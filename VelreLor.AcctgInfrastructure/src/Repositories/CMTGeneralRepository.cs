using System;
using System.Collections;
using System.Data;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The general record of a CM transaction file: its last transaction and cash detail runs.</summary>
	public class CMTGeneralRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "GENERAL (LAST_RUN INTEGER NOT NULL DEFAULT 0, LAST_CASH_DETAIL_RUN INTEGER NOT NULL DEFAULT 0)" }; }
		}

		/// <summary>Takes the next run of that field (LAST_RUN or LAST_CASH_DETAIL_RUN) and returns it.</summary>
		public uint GetAndIncrement(string field)
		{
			DataTable rows = Scan("GENERAL", "");
			uint run = rows.Rows.Count == 0 ? 1 : Convert.ToUInt32(rows.Rows[0][field]) + 1;
			Hashtable values = new Hashtable();
			values[field] = (long)run;
			Write("GENERAL", rows.Rows.Count == 0 ? QueryType.Insert : QueryType.Update, values, "");
			return run;
		}
	}
}
