namespace Sage.SQL
{
	/// <summary>
	/// Facts about a database's tables read from its schema views.
	/// </summary>
	public static class BasicSchemaISExtensions
	{
		/// <summary>The number of rows in a table, from the partition statistics (no scan).</summary>
		public static long GetRowCount(this Database database, string schema, string table)
		{
			object count = database.Scalar(
				"SELECT SUM(p.rows) FROM sys.partitions p WHERE p.object_id = OBJECT_ID(QUOTENAME(@a) + N'.' + QUOTENAME(@b)) AND p.index_id IN (0, 1);",
				schema, table, null);
			return count == null || count == System.DBNull.Value ? 0 : System.Convert.ToInt64(count);
		}
	}
}
