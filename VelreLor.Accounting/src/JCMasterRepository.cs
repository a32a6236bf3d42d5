using System;
using System.Collections;
using System.Data;
using Sage.Data.ELNETIA;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.Accounting
{
	/// <summary>The Job Cost controls record of Master.JCM (JC_COST_CONTROLS), one record; a file without it has the defaults.</summary>
	public class JCMasterRepository : DataFileRepository, IJCMasterRepository
	{
		private const string Controls = "JC_COST_CONTROLS";

		/// <summary>The commitment report designs and their types (2: a Crystal report).</summary>
		private const string DesignColumns = "SC_DESIGN_TYPE INTEGER, SC_DESIGN TEXT, PO_DESIGN_TYPE INTEGER, PO_DESIGN TEXT, "
			+ "SC_CO_DESIGN_TYPE INTEGER, SC_CO_DESIGN TEXT, PO_CO_DESIGN_TYPE INTEGER, PO_CO_DESIGN TEXT, CO_DESIGN_TYPE INTEGER, CO_DESIGN TEXT";

		protected override string[] Records
		{
			get { return new[] { Controls + " (AUTO_COMMIT INTEGER NOT NULL DEFAULT 0, DEFAULT_JOB TEXT, LAST_BATCH TEXT, " + DesignColumns + ")" }; }
		}

		public JobCostControls GetJobCostControls()
		{
			DataTable rows = Scan(Controls, "");
			if (rows.Rows.Count == 0)
			{
				return new JobCostControls { DefaultJob = "", LastBatch = "" };
			}
			DataRow row = rows.Rows[0];
			return new JobCostControls
			{
				AutoCommit = !(row["AUTO_COMMIT"] is DBNull) && Convert.ToInt32(row["AUTO_COMMIT"]) != 0,
				DefaultJob = Text(row, "DEFAULT_JOB"),
				LastBatch = Text(row, "LAST_BATCH"),
				SubcontractDesignType = Number(row, "SC_DESIGN_TYPE"),
				SubcontractDesign = Optional(row, "SC_DESIGN"),
				PurchaseOrderDesignType = Number(row, "PO_DESIGN_TYPE"),
				PurchaseOrderDesign = Optional(row, "PO_DESIGN"),
				SubcontractCommitmentCODesignType = Number(row, "SC_CO_DESIGN_TYPE"),
				SubcontractCommitmentCODesign = Optional(row, "SC_CO_DESIGN"),
				PurchaseOrderCommitmentCODesignType = Number(row, "PO_CO_DESIGN_TYPE"),
				PurchaseOrderCommitmentCODesign = Optional(row, "PO_CO_DESIGN"),
				ChangeOrderDesignType = Number(row, "CO_DESIGN_TYPE"),
				ChangeOrderDesign = Optional(row, "CO_DESIGN")
			};
		}

		/// <summary>A number field of the record; 0 when empty or when the file's table predates the field.</summary>
		private static int Number(DataRow row, string field)
		{
			return row.Table.Columns.Contains(field) && !(row[field] is DBNull) ? Convert.ToInt32(row[field]) : 0;
		}

		/// <summary>A text field of the record; empty when the file's table predates the field.</summary>
		private static string Optional(DataRow row, string field)
		{
			return row.Table.Columns.Contains(field) ? Text(row, field) : "";
		}

		public string IncrementAndReturnLastBatch()
		{
			string last = GetJobCostControls().LastBatch;
			int number;
			int.TryParse(last, out number);
			string batch = (number + 1).ToString();
			Hashtable values = new Hashtable();
			values["LAST_BATCH"] = batch;
			if (Write(Controls, QueryType.Update, values, "") == 0)
			{
				values["AUTO_COMMIT"] = 0;
				Write(Controls, QueryType.Insert, values, "");
			}
			return batch;
		}
	}
}
