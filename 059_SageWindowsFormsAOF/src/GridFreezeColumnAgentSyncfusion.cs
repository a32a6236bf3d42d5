using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Freeze Columns on the grid's context menu: it keeps the clicked column and those left of it
	/// in place while the grid scrolls sideways; on the last frozen column it frees them again.
	/// </summary>
	public class GridFreezeColumnAgentSyncfusion : GridAgentBaseSyncfusion
	{
		protected override void OnActivate()
		{
			GridFacilitiesAgent facilities = Facilities;
			if (facilities == null)
				return;
			foreach (GridBoundColumn column in GridReference.Binder.InternalColumns)
			{
				string columnName = column.MappingName;
				facilities.AddToMenu(columnName, GridSelectionState.AnyRows, new MenuItem("Freeze Columns", (s, e) => Freeze(columnName)), true, null);
			}
		}

		private void Freeze(string columnName)
		{
			GridDataBoundGrid grid = GridReference;
			int colIndex = GridUtility.GetColumnIndex(grid, columnName);
			grid.Cols.FrozenCount = grid.Cols.FrozenCount == colIndex ? 0 : colIndex;
		}
	}
}
