using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.MINOVIO
{
	/// <summary>
	/// Styles the grid's cells by the StyleFilters held in the working set under StyleCriteria (a
	/// list): a cell of a filter's columns in a row that meets its criteria shows with its style,
	/// and can't be edited when that style is read-only. Which rows meet the criteria is worked out
	/// again whenever the table changes.
	/// </summary>
	public class GridDynamicStyleSetupAgent : GridAgentBaseSyncfusion
	{
		private readonly Dictionary<StyleFilter, HashSet<DataRow>> _matches = new Dictionary<StyleFilter, HashSet<DataRow>>();
		private DataTable _table;

		/// <summary>Working-set key of the grid, when no one hands it over.</summary>
		public string Grid { get; set; }

		/// <summary>Working-set key of the list of StyleFilters.</summary>
		public string StyleCriteria { get; set; }

		protected override void OnActivate()
		{
			if (GridReference == null)
				GridReference = workingSet.GetValue(Grid) as GridDataBoundGrid;
			IEnumerable filters = workingSet.GetValue(StyleCriteria) as IEnumerable;
			_table = GridUtility.GetDataTableFromDataSource(GridReference);
			if (filters == null || _table == null)
				return;
			foreach (StyleFilter filter in filters.OfType<StyleFilter>())
				_matches[filter] = new HashSet<DataRow>();
			Match(null, EventArgs.Empty);
			_table.RowChanged += Match;
			_table.RowDeleted += Match;
			_table.TableNewRow += Match;
			GridReference.PrepareViewStyleInfo += OnPrepareViewStyleInfo;
			GridReference.CurrentCellActivating += OnCurrentCellActivating;
			RefreshGrid();
		}

		private void Match(object sender, EventArgs e)
		{
			foreach (KeyValuePair<StyleFilter, HashSet<DataRow>> match in _matches)
			{
				match.Value.Clear();
				match.Value.UnionWith(_table.Select(match.Key.Criteria));
			}
		}

		private IEnumerable<StyleFilter> Filters(int rowIndex, int colIndex)
		{
			DataRow row = GridUtility.GetDataRowFromRowIndex(GridReference, rowIndex);
			string column = GridUtility.GetColumnName(GridReference, colIndex);
			if (row == null || column == null)
				return Enumerable.Empty<StyleFilter>();
			return _matches.Where(m => (m.Key.ColumnSet.Count == 0 || m.Key.ColumnSet.Contains(column)) && m.Value.Contains(row)).Select(m => m.Key);
		}

		private void OnPrepareViewStyleInfo(object sender, GridPrepareViewStyleInfoEventArgs e)
		{
			foreach (StyleFilter filter in Filters(e.RowIndex, e.ColIndex))
				e.Style.ModifyStyle(filter.Style, Syncfusion.Styles.StyleModifyType.Override);
		}

		private void OnCurrentCellActivating(object sender, GridCurrentCellActivatingEventArgs e)
		{
			if (Filters(e.RowIndex, e.ColIndex).Any(f => f.Style.ReadOnly))
				e.Cancel = true;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _table != null)
			{
				_table.RowChanged -= Match;
				_table.RowDeleted -= Match;
				_table.TableNewRow -= Match;
				GridReference.PrepareViewStyleInfo -= OnPrepareViewStyleInfo;
				GridReference.CurrentCellActivating -= OnCurrentCellActivating;
			}
			base.Dispose(disposing);
		}
	}
}
