// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: posting a batch of job cost transactions, which moves the batch's rows from the new transaction
// file to the current one (file X.JCT is table JCT_X__TRANSACTION) in the data folder of the active data connection.
using System;
using System.Data.Common;
using System.IO;
using System.Runtime.InteropServices;
using Sage.Data.ELNETIA;

namespace Interop.JCCOMBusinessLayer
{
	[Guid("3E0C2B8D-6F41-4A7B-9D25-8C1E4F7A2B01")]
	public interface IJCPostFromDesktop
	{
		void Post(string applicationId, string batchId, short clean, string currentFileName, string newFileName);

		bool PostSucceeded { get; }
	}

	[Guid("3E0C2B8D-6F41-4A7B-9D25-8C1E4F7A2B02")]
	[ClassInterface(ClassInterfaceType.None)]
	public class JCPostFromDesktopClass : IJCPostFromDesktop
	{
		public bool PostSucceeded { get; private set; }

		public void Post(string applicationId, string batchId, short clean, string currentFileName, string newFileName)
		{
			PostSucceeded = false;
			string current = Table(currentFileName);
			string fresh = Table(newFileName);
			using (tsDbConnection connection = CommitmentStore.Open())
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = "CREATE TABLE IF NOT EXISTS " + current + " AS SELECT * FROM " + fresh + " WHERE 0";
				command.ExecuteNonQuery();
				DbParameter batch = command.CreateParameter();
				batch.ParameterName = "@BATCH";
				batch.Value = batchId;
				command.Parameters.Add(batch);
				command.CommandText = "INSERT INTO " + current + " SELECT * FROM " + fresh + " WHERE BATCH = @BATCH";
				command.ExecuteNonQuery();
				command.CommandText = "DELETE FROM " + fresh + " WHERE BATCH = @BATCH";
				command.ExecuteNonQuery();
			}
			PostSucceeded = true;
		}

		private static string Table(string fileName)
		{
			return "JCT_" + Path.GetFileNameWithoutExtension(fileName).ToUpperInvariant() + "__TRANSACTION";
		}
	}
}
