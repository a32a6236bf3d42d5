/*
 * Reads and adds the batch records of a CM transaction file's BATCH table, where a batch is found
 * by its batch, application of origin and source together. Get looks one up by that three-part key
 * and rebuilds it from the key plus the stored descriptions; Add inserts one row.
 */
using System.Collections;
using System.Data;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Entities;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The batches of a CM transaction file.</summary>
	public class CMTBatchRepository : DataFileRepository
	{
		protected override string[] Records
		{
			get { return new[] { "BATCH (BATCH TEXT, APPLICATION TEXT, SOURCE INTEGER, SOURCE_DESCRIPTION TEXT, DESCRIPTION TEXT)" }; }
		}

		/// <summary>The batch; null when there is none.</summary>
		public CMTBatch Get(CMTBatchKey key)
		{
			// The source enum is cast to int to match the INTEGER SOURCE column, and all three key
			// parts must match.
			DataTable rows = Scan("BATCH", "BATCH = __batch AND APPLICATION = __application AND SOURCE = __source",
				"__batch", key.Batch, "__application", key.ApplicationofOrigin, "__source", (int)key.BatchSource);
			if (rows.Rows.Count == 0)
			{
				return null;
			}
			// Only the first matching row is read; the batch and application come from the key,
			// not from the row.
			return new CMTBatch
			{
				Batch = key.Batch,
				ApplicationofOrigin = key.ApplicationofOrigin,
				SourceDescription = Text(rows.Rows[0], "SOURCE_DESCRIPTION"),
				BatchDescription = Text(rows.Rows[0], "DESCRIPTION")
			};
		}

		public void Add(CMTBatch batch)
		{
			Hashtable values = new Hashtable();
			values["BATCH"] = batch.Batch;
			values["APPLICATION"] = batch.ApplicationofOrigin ?? "";
			// Every batch is written with the Cash Management source, whatever the batch object
			// holds.
			values["SOURCE"] = (int)CMTBatch.Source.CashManagement;
			values["SOURCE_DESCRIPTION"] = batch.SourceDescription ?? "";
			values["DESCRIPTION"] = batch.BatchDescription ?? "";
			Write("BATCH", QueryType.Insert, values, "");
		}
	}
}
