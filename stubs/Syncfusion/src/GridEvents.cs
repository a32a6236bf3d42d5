// Stand-in for Syncfusion's Windows Forms controls: the grid's enumerations, ranges, event
// delegates and event arguments (Syncfusion.Windows.Forms.Grid).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public enum GridScrollbarMode { Automatic, Enabled, Disabled, Shared }
	public enum GridSortBehavior { None, SingleClick, DoubleClick, RetainSortstates = 4 }
	public enum GridShowCurrentCellBorder { AlwaysVisible, HideAlways, GrayWhenLostFocus, GridFocused, GlowShemaless = 4 }
	public enum GridWrapCellBehavior { None, WrapRow, WrapGrid, NextControlInForm, ResizeCell }

	[Flags]
	public enum GridSelectionFlags
	{
		None = 0,
		Row = 1,
		Column = 2,
		Table = 4,
		Cell = 8,
		Multiple = 16,
		Shift = 32,
		Keyboard = 64,
		MixRangeType = 128,
		AlphaBlend = 256,
		Any = Row | Column | Table | Cell | Multiple | Shift | Keyboard | MixRangeType
	}

	/// <summary>A block of grid rows; data rows start at 1.</summary>
	public class GridRangeInfo
	{
		private GridRangeInfo(int top, int bottom, bool isRows)
		{
			Top = top;
			Bottom = bottom;
			IsRows = isRows;
		}

		/// <summary>
		/// Only row spans exist in this stub, with no columns and no range type, whereas
		/// Syncfusion's GridRangeInfo also describes cells, columns and whole tables with column
		/// bounds.
		/// </summary>
		public int Top { get; private set; }
		public int Bottom { get; private set; }
		public bool IsRows { get; private set; }

		public static GridRangeInfo Row(int row)
		{
			return new GridRangeInfo(row, row, true);
		}

		public static GridRangeInfo Rows(int top, int bottom)
		{
			return new GridRangeInfo(top, bottom, true);
		}

		/// <summary>Every data row of the grid.</summary>
		public static GridRangeInfo Table()
		{
			// Syncfusion's Table() gives a range of type Table, but this stub gives rows 1 to
			// int.MaxValue, so code that reads Bottom here sees int.MaxValue and not the last row.
			return new GridRangeInfo(1, int.MaxValue, true);
		}

	}

	public delegate void GridCellClickEventHandler(object sender, GridCellClickEventArgs e);
	public delegate void GridCurrentCellMovedEventHandler(object sender, GridCurrentCellMovedEventArgs e);
	public delegate void GridCurrentCellActivatingEventHandler(object sender, GridCurrentCellActivatingEventArgs e);
	public delegate void GridPrepareViewStyleInfoEventHandler(object sender, GridPrepareViewStyleInfoEventArgs e);
	public delegate void GridDrawCellEventHandler(object sender, GridDrawCellEventArgs e);
	public delegate void GridRowRangeEventHandler(object sender, GridRowRangeEventArgs e);
	public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
	public delegate void GridSaveCellInfoEventHandler(object sender, GridSaveCellInfoEventArgs e);
	public delegate void GridRowColSizeEventHandler(object sender, GridRowColSizeEventArgs e);
	public delegate void GridRowColSizeChangedEventHandler(object sender, GridRowColSizeChangedEventArgs e);
	public delegate void GridRowColIndexChangedEventHandler(object sender, GridRowColIndexChangedEventArgs e);
	public delegate void GridRangeMovedEventHandler(object sender, GridRangeMovedEventArgs e);

	public class GridCellClickEventArgs : CancelEventArgs
	{
		public GridCellClickEventArgs(int rowIndex, int colIndex, MouseEventArgs mouse)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
			MouseEventArgs = mouse;
		}

		public int RowIndex { get; private set; }
		public int ColIndex { get; private set; }
		public MouseEventArgs MouseEventArgs { get; private set; }
	}

	public class GridCurrentCellMovedEventArgs : EventArgs
	{
	}

	public class GridCurrentCellActivatingEventArgs : CancelEventArgs
	{
		public GridCurrentCellActivatingEventArgs(int rowIndex, int colIndex)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
		}

		public int RowIndex { get; set; }
		public int ColIndex { get; set; }
	}

	public class GridPrepareViewStyleInfoEventArgs : CancelEventArgs
	{
		public GridPrepareViewStyleInfoEventArgs(int rowIndex, int colIndex, GridStyleInfo style)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
			Style = style;
		}

		public int RowIndex { get; private set; }
		public int ColIndex { get; private set; }
		public GridStyleInfo Style { get; private set; }
	}

	public class GridDrawCellEventArgs : CancelEventArgs
	{
		public GridDrawCellEventArgs(Graphics graphics, int rowIndex, int colIndex, Rectangle bounds, GridStyleInfo style)
		{
			Graphics = graphics;
			RowIndex = rowIndex;
			ColIndex = colIndex;
			Bounds = bounds;
			Style = style;
		}

		public Graphics Graphics { get; private set; }
		public int RowIndex { get; private set; }
		public int ColIndex { get; private set; }
		public Rectangle Bounds { get; private set; }
		public GridStyleInfo Style { get; private set; }
	}

	public class GridRowRangeEventArgs : CancelEventArgs
	{
		public GridRowRangeEventArgs(int from, int to)
		{
			From = from;
			To = to;
		}

		public int From { get; private set; }
		public int To { get; private set; }
	}

	public class GridSelectionChangedEventArgs : EventArgs
	{
		public GridSelectionChangedEventArgs(GridRangeInfo range)
		{
			Range = range;
		}

		public GridRangeInfo Range { get; private set; }
	}

	public class GridSaveCellInfoEventArgs : EventArgs
	{
		public GridSaveCellInfoEventArgs(int rowIndex, int colIndex)
		{
			RowIndex = rowIndex;
			ColIndex = colIndex;
		}

		public int RowIndex { get; private set; }
		public int ColIndex { get; private set; }
	}

	public class GridRowColSizeEventArgs : EventArgs
	{
		public GridRowColSizeEventArgs(int index, int size)
		{
			Index = index;
			Size = size;
		}

		public int Index { get; private set; }
		public int Size { get; set; }
		public bool Handled { get; set; }
	}

	public class GridRowColSizeChangedEventArgs : EventArgs
	{
	}

	public class GridRowColIndexChangedEventArgs : EventArgs
	{
	}

	public class GridRangeMovedEventArgs : EventArgs
	{
		public GridRangeMovedEventArgs(int from, int count, int target)
		{
			From = from;
			Count = count;
			Target = target;
		}

		public int From { get; private set; }
		public int Count { get; private set; }
		public int Target { get; private set; }
	}
}
