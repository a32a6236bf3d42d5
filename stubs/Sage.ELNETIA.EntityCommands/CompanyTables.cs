// Stand-in for the accounting modules' entity services, which are not available here: how their commands read and
// write the company's tables (<EXT>_<FILE>__<RECORD>, such as APM_MASTER__VENDOR) through the data accessor of the
// entity service's connection, the company database of the Pervasive stand-in.
using System;
using System.Data;
using Sage.AOF;
using Sage.Data.AOF;

namespace Sage.ELNETIA.EntityCommands
{
	internal static class CompanyTables
	{
		public static DataAccessor Accessor(WorkingSet workingSet)
		{
			return (DataAccessor)workingSet.GetValue("DataAccessor");
		}

		/// <summary>
		/// The rows of <paramref name="select"/> (its "@name" parameters from the working set) as the
		/// table <paramref name="tableName"/> of a new data set, which the working set then holds under
		/// <paramref name="dataSetName"/>. Columns named in <paramref name="columnTypes"/> (name, type,
		/// ...) take the type that the module's data file gives them.
		/// </summary>
		public static DataTable Read(WorkingSet workingSet, string dataSetName, string tableName, string select, params object[] columnTypes)
		{
			DataTable read = Accessor(workingSet).GetDataTable(select, workingSet);
			DataTable table = read.Clone();
			table.TableName = tableName;
			for (int i = 0; i < columnTypes.Length; i += 2)
			{
				table.Columns[(string)columnTypes[i]].DataType = (Type)columnTypes[i + 1];
			}
			foreach (DataColumn column in table.Columns)
			{
				column.ReadOnly = false;
			}
			foreach (DataRow row in read.Rows)
			{
				table.ImportRow(row);
			}
			DataSet data = new DataSet(dataSetName);
			data.Tables.Add(table);
			workingSet.SetValue(dataSetName, data);
			return table;
		}

		/// <summary>The table of the data set that the caller handed in under <paramref name="dataSetName"/>.</summary>
		public static DataTable Given(WorkingSet workingSet, string dataSetName, string tableName)
		{
			DataSet data = (DataSet)workingSet.GetValue(dataSetName);
			if (data == null || !data.Tables.Contains(tableName))
				throw new ArgumentException(string.Format("No table {0} in {1}.", tableName, dataSetName), dataSetName);
			return data.Tables[tableName];
		}

		/// <summary>The first column of the first row of <paramref name="select"/>.</summary>
		public static object Scalar(WorkingSet workingSet, string select)
		{
			DataTable table = Accessor(workingSet).GetDataTable(select, workingSet);
			return table.Rows.Count == 0 ? null : table.Rows[0][0];
		}
	}
}
