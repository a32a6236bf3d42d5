using System.Collections.Specialized;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Lets the user show and hide the grid's columns: the grid's context menu gets a Columns group
	/// with an entry for each column, checked while the column shows; choosing it hides or shows
	/// the column. The columns listed under the RequiredColumns key can't be hidden, and those
	/// under the ControlColumns key, which the program controls, are not offered.
	/// </summary>
	public class GridShowHideColumnAgent : GridAgentBaseSyncfusion
	{
		private const string Group = "Columns";

		/// <summary>Working-set key of the columns the program controls.</summary>
		public string ControlColumns { get; set; }

		/// <summary>Working-set key of the columns the user may not hide.</summary>
		public string RequiredColumns { get; set; }

		protected override void OnActivate()
		{
			GridFacilitiesAgent facilities = Facilities;
			if (facilities == null)
				return;
			StringCollection controlled = Columns(ControlColumns);
			StringCollection required = Columns(RequiredColumns);
			foreach (GridBoundColumn column in GridReference.Binder.InternalColumns)
			{
				string columnName = column.MappingName;
				if (controlled.Contains(columnName))
					continue;
				MenuItem item = new MenuItem(string.IsNullOrEmpty(column.HeaderText) ? columnName : column.HeaderText);
				item.Checked = !GridReference.Cols.Hidden[GridUtility.GetColumnIndex(GridReference, columnName)];
				item.Click += (s, e) => Toggle(item, columnName);
				facilities.AddToMenu(GridSelectionState.AnyRows, item, false, Group);
				if (required.Contains(columnName))
					facilities.SetEnabledState(item.Text, false, GridSelectionState.AnyRows);
			}
		}

		private StringCollection Columns(string key)
		{
			StringCollection columns = string.IsNullOrEmpty(key) ? null : workingSet.GetValue(key) as StringCollection;
			return columns ?? new StringCollection();
		}

		private void Toggle(MenuItem item, string columnName)
		{
			int colIndex = GridUtility.GetColumnIndex(GridReference, columnName);
			bool hide = !GridReference.Cols.Hidden[colIndex];
			GridReference.Cols.Hidden[colIndex] = hide;
			item.Checked = !hide;
		}
	}
}
