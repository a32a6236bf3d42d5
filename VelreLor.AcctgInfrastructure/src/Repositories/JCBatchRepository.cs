/*
 * Inserts the batch records of a Job Cost transaction file, one row per batch with its source,
 * operator and creation time.
 */
using System;
using System.Collections;
using Sage.Data.ELNETIA;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Interfaces;

namespace VelreLor.AcctgInfrastructure.Repositories
{
	/// <summary>The batches of a Job Cost transaction file: who made each, when, from where.</summary>
	public class JCBatchRepository : DataFileRepository, IJCBatchRepository
	{
		protected override string[] Records
		{
			get { return new[] { "BATCH (BATCH TEXT, SOURCE TEXT, OPERATOR TEXT, CREATED TEXT)" }; }
		}

		public void Add(string batch, string source, string operatorName)
		{
			Hashtable values = new Hashtable();
			values["BATCH"] = batch;
			values["SOURCE"] = source;
			values["OPERATOR"] = operatorName ?? "";
			// The creation time comes from the local clock, written as sortable yyyy-MM-dd
			// HH:mm:ss text in 24-hour form.
			values["CREATED"] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			Write("BATCH", QueryType.Insert, values, "");
		}
	}
}
