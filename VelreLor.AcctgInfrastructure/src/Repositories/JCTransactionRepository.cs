/*
 * Stores Job Cost transactions as loose column-to-value tables. Add inserts the caller's table
 * unchanged, GetBatch reads every row of a batch back as one table per row keyed by column name,
 * and DeleteBatch removes every row of a batch. No field is checked or defaulted here.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The transactions of a Job Cost transaction file (new.JCT, current.JCT or one the user named).</summary>
	public class JCTransactionRepository : DataFileRepository, IJCTransactionRepository
	{
		protected override string[] Records
		{
			get
			{
				return new[]
				{
					"TRANSACTION (BATCH TEXT, LINE INTEGER, JOB TEXT, EXTRA TEXT, PHASE TEXT, CATEGORY TEXT, TRANSACTION_TYPE INTEGER, DATE TEXT, DESCRIPTION TEXT, " +
					"UNITS REAL, UNIT_COST REAL, AMOUNT REAL, CONTRACT TEXT, CONTRACT_ITEM TEXT, PRICE_TYPE INTEGER, CM_REF1 TEXT, CM_REF2 TEXT, CM_URL TEXT, POSTED INTEGER NOT NULL DEFAULT 0)"
				};
			}
		}

		public void Add(Hashtable transaction)
		{
			Write("TRANSACTION", QueryType.Insert, transaction, "");
		}

		public List<Hashtable> GetBatch(string batch)
		{
			List<Hashtable> transactions = new List<Hashtable>();
			DataTable rows = Scan("TRANSACTION", "BATCH = __batch", "__batch", batch);
			foreach (DataRow row in rows.Rows)
			{
				Hashtable transaction = new Hashtable();
				foreach (DataColumn column in rows.Columns)
				{
					// Null columns come back as DBNull.Value, as DataRow holds them, not as null.
					transaction[column.ColumnName] = row[column];
				}
				transactions.Add(transaction);
			}
			return transactions;
		}

		public void DeleteBatch(string batch)
		{
			// A delete needs no values; only the batch condition picks the rows.
			Write("TRANSACTION", QueryType.Delete, null, "BATCH = __batch", "__batch", batch);
		}
	}
}
