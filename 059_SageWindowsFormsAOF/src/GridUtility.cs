using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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

		/// <summary>The grid row indexes of the wholly selected rows, in grid order.</summary>
		public static List<int> GetSelectedRows(GridDataBoundGrid grid)
		{
			return RowIndexes(grid.Selections.GetSelectedRows(true, false));
		}

		/// <summary>The grid row indexes of every row that holds a selection of any kind, in grid order.</summary>
		public static List<int> GetRowNumbersForAnySelection(GridDataBoundGrid grid)
		{
			return RowIndexes(grid.Selections.GetSelectedRows(false, false));
		}

		/// <summary>The first selected row's grid index, or -1 when no row is selected.</summary>
		public static int GetSelectedRow(GridDataBoundGrid grid)
		{
			List<int> rows = GetRowNumbersForAnySelection(grid);
			return rows.Count == 0 ? -1 : rows[0];
		}

		/// <summary>The data rows behind the selected rows.</summary>
		public static List<DataRow> GetSelectedDataRowCollection(GridDataBoundGrid grid)
		{
			List<DataRow> rows = new List<DataRow>();
			foreach (int rowIndex in GetRowNumbersForAnySelection(grid))
			{
				DataRow row = GetDataRowFromRowIndex(grid, rowIndex);
				if (row != null)
					rows.Add(row);
			}
			return rows;
		}

		/// <summary>The data row and column behind a grid cell; either is null where the cell has none.</summary>
		public static SelectedDataInfo GetSelectedDataRowInfo(GridDataBoundGrid grid, int rowIndex, int colIndex)
		{
			DataRow row = GetDataRowFromRowIndex(grid, rowIndex);
			string columnName = GetColumnName(grid, colIndex);
			DataColumn column = row != null && columnName != null && row.Table.Columns.Contains(columnName) ? row.Table.Columns[columnName] : null;
			return new SelectedDataInfo(row, column);
		}

		/// <summary>The data row shown at a grid row index, or null outside the data rows.</summary>
		public static DataRow GetDataRowFromRowIndex(GridDataBoundGrid grid, int rowIndex)
		{
			int position = grid.Binder.RowIndexToPosition(rowIndex);
			System.Collections.IList list = grid.Binder.List;
			if (position < 0 || position >= list.Count)
				return null;
			DataRowView view = list[position] as DataRowView;
			return view != null ? view.Row : list[position] as DataRow;
		}

		/// <summary>The grid row index that shows a data row, or -1 when the grid does not show it.</summary>
		public static int GetRowIndexFromDataRow(GridDataBoundGrid grid, DataRow dataRow)
		{
			if (dataRow == null)
				return -1;
			System.Collections.IList list = grid.Binder.List;
			for (int position = 0; position < list.Count; position++)
			{
				DataRowView view = list[position] as DataRowView;
				if ((view != null ? view.Row : list[position]) == dataRow)
					return grid.Binder.PositionToRowIndex(position);
			}
			return -1;
		}

		/// <summary>Makes a grid row the current and only selected row.</summary>
		public static void SelectSingleRow(GridDataBoundGrid grid, int rowIndex)
		{
			grid.Binder.CurrentPosition = grid.Binder.RowIndexToPosition(rowIndex);
			grid.Selections.Clear();
			grid.Selections.SelectRange(GridRangeInfo.Row(rowIndex), true);
		}

		public static void SelectAllRows(GridDataBoundGrid grid)
		{
			grid.Selections.SelectRange(GridRangeInfo.Table(), true);
		}

		public static void UnselectAllRows(GridDataBoundGrid grid)
		{
			grid.Selections.Clear();
		}

		/// <summary>Puts the grid's columns in a GridState's order and gives them its widths and hidden state.</summary>
		internal static void ApplyGridState(GridDataBoundGrid grid, GridState state)
		{
			if (state == null || state.Columns == null)
				return;
			int target = 1;
			foreach (ColState column in state.Columns.OrderBy(c => c.Location))
			{
				int colIndex = grid.NameToColIndex(column.DataName);
				if (colIndex < 1)
					continue;
				if (colIndex != target)
					grid.Cols.MoveRange(colIndex, 1, target);
				if (column.Width > 0)
					grid.Model.ColWidths[target] = column.Width;
				grid.Cols.Hidden[target] = column.Hidden;
				target++;
			}
		}

		/// <summary>The grid's columns as they stand: order, widths and hidden state.</summary>
		internal static GridState GetGridState(GridDataBoundGrid grid)
		{
			GridState state = new GridState { Columns = new Collection<ColState>() };
			for (int colIndex = 1; colIndex <= grid.Model.ColCount; colIndex++)
				state.Columns.Add(new ColState { DataName = GetColumnName(grid, colIndex), Location = colIndex, Width = grid.Model.ColWidths[colIndex], Hidden = grid.Cols.Hidden[colIndex] });
			return state;
		}

		private static List<int> RowIndexes(GridRangeInfoList ranges)
		{
			List<int> rows = new List<int>();
			foreach (GridRangeInfo range in ranges)
			{
				for (int r = range.Top; r <= range.Bottom; r++)
					rows.Add(r);
			}
			return rows;
		}
	}
}
