// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: where the stand-in keeps commitments, the records COMMITMENT, COMMITMENT_ITEM,
// COMMITMENT_CHANGE_ORDER and COMMITMENT_CO_ITEM of the company's Master.JCM (tables JCM_MASTER__...), in the data
// folder of the active data connection (Interop.tsGoldDataConnection).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using Interop.tsGoldDataConnection;
using Sage.Data.ELNETIA;

namespace Interop.JCCOMBusinessLayer
{
	public static class CommitmentStore
	{
		public const string Commitments = "JCM_MASTER__COMMITMENT";
		public const string Items = "JCM_MASTER__COMMITMENT_ITEM";
		public const string ChangeOrders = "JCM_MASTER__COMMITMENT_CHANGE_ORDER";
		public const string ChangeOrderItems = "JCM_MASTER__COMMITMENT_CO_ITEM";

		private static readonly string[] Schema =
		{
			Commitments + " (COMMITMENT_ID TEXT PRIMARY KEY, COMMITMENT_TYPE INTEGER, VENDOR TEXT, DESCRIPTION TEXT, DATE TEXT, COMMITTED_TO_JC INTEGER, CLOSED INTEGER, RETAINAGE_PERCENT REAL, BATCH TEXT)",
			Items + " (COMMITMENT_ID TEXT, ITEM_NUMBER INTEGER, JOB TEXT, EXTRA TEXT, PHASE TEXT, CATEGORY TEXT, DESCRIPTION TEXT, UNITS REAL, UNIT_COST REAL, AMOUNT REAL, RETAINAGE_PERCENT REAL)",
			ChangeOrders + " (COMMITMENT_ID TEXT, CHANGE_ORDER_ID TEXT, CHANGE_ORDER TEXT, DESCRIPTION TEXT, JOB TEXT, EXTRA TEXT, STATUS INTEGER, DATE TEXT)",
			ChangeOrderItems + " (COMMITMENT_ID TEXT, CHANGE_ORDER_ID TEXT, ITEM_NUMBER INTEGER, DESCRIPTION TEXT, UNITS REAL, TAX REAL, AMOUNT REAL)"
		};

		/// <summary>A connection to the company data of the active data connection, with the commitment records.</summary>
		public static tsDbConnection Open()
		{
			if (DataConnectionClass.Active == null)
			{
				throw new COMException("There is no active data connection.");
			}
			tsDbConnection connection = new tsDbConnection("dbq=" + DataConnectionClass.Active.ConnectionString);
			connection.Open();
			foreach (string record in Schema)
			{
				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandText = "CREATE TABLE IF NOT EXISTS " + record;
					command.ExecuteNonQuery();
				}
			}
			return connection;
		}

		public static DataTable Scan(tsDbConnection connection, string table, string commitmentId)
		{
			Hashtable parameters = new Hashtable();
			parameters["__id"] = commitmentId ?? "";
			return connection.Transactional.ExecuteScan(table, "COMMITMENT_ID = __id", parameters, null, new StringCollection(), null, LockAction.None, "");
		}

		public static void Insert(tsDbConnection connection, string table, Hashtable values)
		{
			int affected;
			connection.Transactional.ExecuteNonQuery(table, "", null, values, QueryType.Insert, out affected);
		}

		/// <summary>Fills the commitment from its record and gives its items.</summary>
		internal static List<IJCCommitmentItem> Load(IJCCommitment commitment)
		{
			using (tsDbConnection connection = Open())
			{
				DataTable rows = Scan(connection, Commitments, commitment.CommitmentID);
				if (rows.Rows.Count == 0)
				{
					throw new COMException("The commitment " + commitment.CommitmentID + " does not exist.");
				}
				DataRow row = rows.Rows[0];
				commitment.CommitmentType = (CommitmentTypeEnum)Convert.ToInt32(row["COMMITMENT_TYPE"]);
				commitment.Vendor = Convert.ToString(row["VENDOR"]);
				commitment.Description = Convert.ToString(row["DESCRIPTION"]);
				commitment.CommittedToJC = Convert.ToInt32(row["COMMITTED_TO_JC"]) != 0;
				commitment.Closed = Convert.ToInt32(row["CLOSED"]) != 0;
				commitment.RetainagePercent = Convert.ToDouble(row["RETAINAGE_PERCENT"]);

				List<IJCCommitmentItem> items = new List<IJCCommitmentItem>();
				foreach (DataRow itemRow in Scan(connection, Items, commitment.CommitmentID).Rows)
				{
					items.Add(new JCCommitmentItemClass
					{
						CommitmentID = commitment.CommitmentID,
						ItemNumber = Convert.ToInt16(itemRow["ITEM_NUMBER"]),
						Job = Convert.ToString(itemRow["JOB"]),
						Extra = Convert.ToString(itemRow["EXTRA"]),
						CostCode = Convert.ToString(itemRow["PHASE"]),
						Category = Convert.ToString(itemRow["CATEGORY"]),
						Description = Convert.ToString(itemRow["DESCRIPTION"]),
						Units = Convert.ToDouble(itemRow["UNITS"]),
						UnitCost = Convert.ToDouble(itemRow["UNIT_COST"]),
						Amount = Convert.ToDouble(itemRow["AMOUNT"]),
						RetainagePercent = Convert.ToDouble(itemRow["RETAINAGE_PERCENT"])
					});
				}
				return items;
			}
		}
	}
}
