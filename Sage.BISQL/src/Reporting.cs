using System.Collections.Generic;
using System.Data.SqlClient;

namespace Sage.BISQL
{
	/// <summary>
	/// Reads the accounting data replicated to SQL Server for reports.
	/// </summary>
	public static class Reporting
	{
		/// <summary>
		/// Adds one list of the given fields' values for each row of a data file's table, the table being named
		/// after the file, its extension and the table id (NAME_EXT_ID).
		/// </summary>
		public static void ReadTableRowData(string connectionString, string odbcDataSource, string filename, string extension, short tableId, List<string> fieldNames, List<List<string>> rows)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			{
				connection.Open();
				SqlCommandBuilder builder = new SqlCommandBuilder();
				List<string> columns = fieldNames.ConvertAll(name => builder.QuoteIdentifier(name));
				string table = builder.QuoteIdentifier(filename + "_" + extension + "_" + tableId);
				using (SqlCommand command = new SqlCommand("SELECT " + string.Join(", ", columns) + " FROM " + table, connection))
				using (SqlDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						List<string> row = new List<string>();
						for (int i = 0; i < fieldNames.Count; i++)
						{
							row.Add(reader.IsDBNull(i) ? "" : reader.GetValue(i).ToString().Trim());
						}
						rows.Add(row);
					}
				}
			}
		}
	}
}
