/*
 * Copies rows into a DataSet and removes them again, matching rows by the primary-key column names
 * that a TableMetaData lists. AddRowToDataSet looks up the target table by name. When no such
 * table exists, it creates one as a schema clone of the incoming row's table with that key set, so
 * FindRowInDataSet and RemoveRowFromDataSet can later use Rows.Find on it. Removal deletes the
 * matched row. The deletion is committed only for rows not in the Added state, since Delete alone
 * already drops an Added row from its table.
 */
namespace Sage.Business.ELNETIA
{
	using System.Data;

	internal class DataSetHelper
	{
		// Methods
		public static void AddRowToDataSet(TableMetaData tableData, DataRow row, DataSet dataSet, bool rowStateShouldBeAdded)
		{
			// Reuses the existing table of that name, or creates and registers one keyed on the
			// metadata's primary key.
			DataTable table = GetDataTable(tableData, dataSet, row);

			DataRow newRow = table.NewRow();
			// Values are copied by position through ItemArray, so the target table's column order
			// must match the source row's table; the clone made in GetDataTable keeps them matched
			// when the table is created here.
			newRow.ItemArray = row.ItemArray;
			table.Rows.Add(newRow);

			// Without AcceptChanges the copy stays in the Added state, so a later change pass
			// still treats it as an insert; committing turns it Unchanged.
			if (!rowStateShouldBeAdded)
			{
				newRow.AcceptChanges();
			}
		}

		public static void RemoveRowFromDataSet(TableMetaData tableData, DataRow row, DataSet dataSet)
		{
			DataRow foundRow = null;

			if (FindRowInDataSet(tableData, row, dataSet, out foundRow))
			{
				// if the row is in the Added state, do not call AcceptChanges() otherwise it can not
				// give us the original row to inserted into the destination.
				if (foundRow.RowState == DataRowState.Added)
				{
					foundRow.Delete();
				}
				else
				{
					// For an existing row, Delete only marks it Deleted; AcceptChanges then
					// removes it from the table.
					foundRow.Delete();
					foundRow.AcceptChanges();
				}
			}
		}

		public static void RemoveRowFromDataTable(TableMetaData tableData, DataRow row, DataTable table)
		{
			DataRow foundRow = null;

			if (FindRowInDataTable(tableData, table, row, out foundRow))
			{
				// if the row is in the Added state, do not call AcceptChanges() otherwise it can not
				// give us the original row to inserted into the destination.
				if (foundRow.RowState == DataRowState.Added)
				{
					foundRow.Delete();
				}
				else
				{
					foundRow.Delete();
					foundRow.AcceptChanges();
				}
			}
		}

		public static bool FindRowInDataSet(TableMetaData tableData, DataRow row, DataSet dataSet, out DataRow foundRow)
		{
			foundRow = null;

			DataTable table = null;
			bool tableFound = FindTableInDataSet(tableData.TableName, dataSet, out table);
			if (tableFound)
			{
				return FindRowInDataTable(tableData, table, row, out foundRow);
			}
			else
				return false;
		}

		public static bool FindTableInDataSet(string tableName, DataSet dataSet, out DataTable table)
		{
			// assume table is not found
			table = null;

			int tableCount = dataSet.Tables.Count;
			bool tableFound = false;
			int x = 0;
			// Matching is by exact string equality on TableName, and the loop stops with x at the
			// first match.
			for (x = 0; x < tableCount; x++)
			{
				if (dataSet.Tables[x].TableName == tableName)
				{
					tableFound = true;
					break;
				}
			}
			if (tableFound)
			{
				table = dataSet.Tables[x];
			}
			return tableFound;
		}

		public static DataColumn[] PrimaryKey(TableMetaData tableData, DataTable table)
		{
			string[] primaryKeyColumns = tableData.PrimaryKeyColumns;
			// One column per key name, in the metadata's order, which is the same order
			// FindRowInDataTable builds its key values in.
			DataColumn[] columns = new DataColumn[primaryKeyColumns.Length];
			for (int c = 0; c < primaryKeyColumns.Length; c++)
			{
				string colName = primaryKeyColumns.GetValue(c).ToString();
				columns[c] = table.Columns[colName];
			}

			return columns;
		}

		// Helper methods
		private static DataTable GetDataTable(TableMetaData tableData, DataSet dataSet, DataRow row)
		{
			DataTable table = null;
			bool tableFound = FindTableInDataSet(tableData.TableName, dataSet, out table);

			if (!tableFound)
			{
				// create a datatable since it does not exist
				table = row.Table.Clone();
				table.TableName = tableData.TableName;
				table.PrimaryKey = PrimaryKey(tableData, table);
				// Setting PrimaryKey turns AllowDBNull off for the key columns, so it is switched
				// back on here to accept rows with null key values.
				foreach (DataColumn col in table.PrimaryKey)
				{
					col.AllowDBNull = true;
				}

				dataSet.Tables.Add(table);
			}
			return table;
		}

		private static bool FindRowInDataTable(TableMetaData tableData, DataTable table, DataRow row, out DataRow foundRow)
		{
			string[] primaryKeyColumns = tableData.PrimaryKeyColumns;
			// Key values come from the incoming row by column name in metadata order, matching the
			// key set on the table; for key columns A and B and a row with A=1, B=2, Find is
			// called with {1, 2}.
			object[] keyValues = new object[primaryKeyColumns.Length];
			for (int c = 0; c < primaryKeyColumns.Length; c++)
			{
				string colName = primaryKeyColumns.GetValue(c).ToString();
				object newValue = row[colName];
				keyValues[c] = newValue;
			}

			foundRow = table.Rows.Find(keyValues);
			if (foundRow != null)
			{
				return true;
			}
			return false;
		}
	}
}
