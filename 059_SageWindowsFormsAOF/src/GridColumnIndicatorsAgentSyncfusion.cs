using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Marks the grid's column headers: a bar in HiddenIndicatorColor at the left edge of a header
	/// where the user has hidden the column before it (the columns the program controls, listed
	/// under the ControlColumns key, are not marked), and a bar in LockIndicatorColor under the
	/// header of a read-only column. With DisplayTip the header's tool tip says what the marks mean.
	/// </summary>
	public class GridColumnIndicatorsAgentSyncfusion : GridAgentBaseSyncfusion
	{
		private const int BarWidth = 3;
		private readonly ToolTip _toolTip = new ToolTip();
		private StringCollection _controlColumns;
		private string _tip = string.Empty;

		/// <summary>Working-set key of the columns the program controls.</summary>
		public string ControlColumns { get; set; }

		public bool DisplayHiddenColumnIndicator { get; set; }
		public bool DisplayLockColumnIndicator { get; set; }
		public bool DisplayTip { get; set; }
		public Color HiddenIndicatorColor { get; set; }
		public Color LockIndicatorColor { get; set; }

		protected override void OnActivate()
		{
			_controlColumns = string.IsNullOrEmpty(ControlColumns) ? null : workingSet.GetValue(ControlColumns) as StringCollection;
			GridReference.CellDrawn += OnCellDrawn;
			GridReference.MouseMove += OnMouseMove;
			RefreshGrid();
		}

		private bool FollowsHiddenColumn(int colIndex)
		{
			if (!DisplayHiddenColumnIndicator || colIndex < 2 || !GridReference.Cols.Hidden[colIndex - 1])
				return false;
			string before = GridUtility.GetColumnName(GridReference, colIndex - 1);
			return _controlColumns == null || !_controlColumns.Contains(before);
		}

		private bool IsLocked(int colIndex)
		{
			if (!DisplayLockColumnIndicator)
				return false;
			string name = GridUtility.GetColumnName(GridReference, colIndex);
			GridBoundColumn column = GridReference.Binder.InternalColumns.FirstOrDefault(c => c.MappingName == name);
			return column != null && (column.ReadOnly || column.StyleInfo.ReadOnly);
		}

		private void OnCellDrawn(object sender, GridDrawCellEventArgs e)
		{
			if (e.RowIndex != 0 || e.ColIndex < 1)
				return;
			Rectangle bounds = e.Bounds;
			if (FollowsHiddenColumn(e.ColIndex))
			{
				using (Brush brush = new SolidBrush(HiddenIndicatorColor))
					e.Graphics.FillRectangle(brush, bounds.Left, bounds.Top, BarWidth, bounds.Height);
			}
			if (IsLocked(e.ColIndex))
			{
				using (Brush brush = new SolidBrush(LockIndicatorColor))
					e.Graphics.FillRectangle(brush, bounds.Left, bounds.Bottom - BarWidth, bounds.Width, BarWidth);
			}
		}

		private void OnMouseMove(object sender, MouseEventArgs e)
		{
			if (!DisplayTip)
				return;
			int rowIndex, colIndex;
			string tip = string.Empty;
			if (GridReference.PointToRowCol(e.Location, out rowIndex, out colIndex) && rowIndex == 0 && colIndex > 0)
			{
				if (FollowsHiddenColumn(colIndex))
					tip = "Hidden columns stand before this column.";
				if (IsLocked(colIndex))
					tip = (tip + " This column can't be changed.").Trim();
			}
			if (tip != _tip)
			{
				_tip = tip;
				_toolTip.SetToolTip(GridReference, tip);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (GridReference != null)
				{
					GridReference.CellDrawn -= OnCellDrawn;
					GridReference.MouseMove -= OnMouseMove;
				}
				_toolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
