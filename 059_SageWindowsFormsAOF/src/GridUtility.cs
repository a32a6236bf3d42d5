using System.Data;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Helpers that translate between a data-bound grid's columns and rows and its data source.
	/// Grid indexes are the grid's own: row 0 and column 0 are the headers.
	/// </summary>
	public static class GridUtility
	{
		/// <summary>The grid column index of the column mapped to mappingName, or -1.</summary>
		public static int GetColumnIndex(GridDataBoundGrid grid, string mappingName)
		{
			return grid.NameToColIndex(mappingName);
		}

		/// <summary>The mapping name of the bound column at a grid column index, or null.</summary>
		public static string GetColumnName(GridDataBoundGrid grid, int colIndex)
		{
			foreach (GridBoundColumn col in grid.Binder.InternalColumns)
			{
				if (grid.NameToColIndex(col.MappingName) == colIndex)
					return col.MappingName;
			}
			return null;
		}

		/// <summary>The table behind the grid's data source: a DataTable, a DataView or a DataSet's first table.</summary>
		public static DataTable GetDataTableFromDataSource(GridDataBoundGrid grid)
		{
			object source = grid.DataSource;
			if (source is DataView)
				return ((DataView)source).Table;
			if (source is DataSet)
			{
				DataSet ds = (DataSet)source;
				return string.IsNullOrEmpty(grid.DataMember) ? ds.Tables[0] : ds.Tables[grid.DataMember];
			}
			return source as DataTable;
		}
	}
}
