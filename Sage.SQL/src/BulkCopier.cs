using System;
using System.Data;
using System.Data.SqlClient;

namespace Sage.SQL
{
	/// <summary>
	/// Copies the rows of a reader into a table of the connection's database.
	/// </summary>
	public class BulkCopier : IDisposable
	{
		public BulkCopier(SqlBulkCopy bulkCopy)
		{
			SqlBulkCopier = bulkCopy;
			SqlBulkCopier.BulkCopyTimeout = 0;
		}

		/// <summary>The framework's bulk copy, for its progress events.</summary>
		public SqlBulkCopy SqlBulkCopier { get; private set; }

		public string DestinationTable
		{
			get { return SqlBulkCopier.DestinationTableName; }
			set { SqlBulkCopier.DestinationTableName = value; }
		}

		public void Copy(IDataReader reader)
		{
			SqlBulkCopier.WriteToServer(reader);
		}

		public void Dispose()
		{
			((IDisposable)SqlBulkCopier).Dispose();
		}
	}
}
