// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Grid.GridModel, the
// grid's cells and sizes, read from and written to its DataGridView.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public class GridModel
	{
		private readonly GridControlBase _grid;
		private readonly Dictionary<long, GridStyleInfoStore> _cellStores = new Dictionary<long, GridStyleInfoStore>();
		private GridStyleInfo _tableStyle = new GridStyleInfo();

		internal GridModel(GridControlBase grid)
		{
			_grid = grid;
			Options = new GridModelOptions();
			ColWidths = new GridColWidths(grid);
		}

		public event GridRowColSizeEventHandler QueryColWidth;
		public event GridSaveCellInfoEventHandler SaveCellInfo;
		public event GridRowColSizeChangedEventHandler ColWidthsChanged;
		public event GridRangeMovedEventHandler ColsMoved;
		public event GridSelectionChangedEventHandler SelectionChanged;

		public GridModelOptions Options { get; private set; }

		public GridColCollection Cols
		{
			get { return _grid.Cols; }
		}
		public GridColWidths ColWidths { get; private set; }

		public GridStyleInfo TableStyle
		{
			get { return _tableStyle; }
			set { _tableStyle = value ?? new GridStyleInfo(); }
		}

		/// <summary>The number of data rows, not counting the header row.</summary>
		public int RowCount
		{
			// Only a getter here, counted from the DataGridView, whereas Syncfusion's
			// GridModel.RowCount can also be set to resize the grid.
			get
			{
				DataGridView view = _grid.View;
				return view.Rows.Count - (view.AllowUserToAddRows && view.Rows.Count > 0 ? 1 : 0);
			}
		}

		/// <summary>The number of data columns, not counting the row header column.</summary>
		public int ColCount
		{
			// Also get-only here, unlike Syncfusion's ColCount, which can be set.
			get { return _grid.View.Columns.Count; }
		}

		/// <summary>The style of a cell; its text and value are the cell's own.</summary>
		public GridStyleInfo this[int rowIndex, int colIndex]
		{
			get { return new GridStyleInfo(CellStore(rowIndex, colIndex), new GridCellBinding(_grid, rowIndex, colIndex), _grid.ColumnStyle(colIndex)); }
		}

		public GridGraphicsProvider GetGraphicsProvider()
		{
			return new GridGraphicsProvider(_grid.View);
		}

		/// <summary>The style a cell shows with: the table's, the column's, then the cell's own.</summary>
		internal GridStyleInfo ViewStyle(int rowIndex, int colIndex)
		{
			GridStyleInfo style = new GridStyleInfo((GridStyleInfoStore)_tableStyle.Store.Clone(), new GridCellBinding(_grid, rowIndex, colIndex));
			GridStyleInfo column = _grid.ColumnStyle(colIndex);
			if (column != null)
			{
				style.ModifyStyle(column, Syncfusion.Styles.StyleModifyType.Override);
			}
			style.ModifyStyle(new GridStyleInfo(CellStore(rowIndex, colIndex)), Syncfusion.Styles.StyleModifyType.Override);
			return style;
		}

		internal void OnSaveCellInfo(int rowIndex, int colIndex)
		{
			if (SaveCellInfo != null)
			{
				SaveCellInfo(_grid, new GridSaveCellInfoEventArgs(rowIndex, colIndex));
			}
		}

		internal void OnColWidthsChanged()
		{
			if (ColWidthsChanged != null)
			{
				ColWidthsChanged(_grid, new GridRowColSizeChangedEventArgs());
			}
		}

		internal void OnColsMoved(int target)
		{
			if (ColsMoved != null)
			{
				ColsMoved(_grid, new GridRangeMovedEventArgs(target, 1, target));
			}
		}

		internal void OnSelectionChanged()
		{
			if (SelectionChanged != null)
			{
				DataGridViewRow row = _grid.View.CurrentRow;
				SelectionChanged(_grid, new GridSelectionChangedEventArgs(GridRangeInfo.Row(row == null ? 0 : row.Index + 1)));
			}
		}

		/// <summary>Asks QueryColWidth for each column's width and applies the answers.</summary>
		internal void ApplyColWidths()
		{
			if (QueryColWidth == null)
			{
				return;
			}
			for (int c = 0; c <= ColCount; c++)
			{
				GridRowColSizeEventArgs args = new GridRowColSizeEventArgs(c, ColWidths[c]);
				QueryColWidth(_grid, args);
				if (args.Handled && args.Size != ColWidths[c])
				{
					ColWidths[c] = args.Size;
				}
			}
		}

		private GridStyleInfoStore CellStore(int rowIndex, int colIndex)
		{
			long key = ((long)rowIndex << 32) | (uint)colIndex;
			GridStyleInfoStore store;
			if (!_cellStores.TryGetValue(key, out store))
			{
				store = new GridStyleInfoStore();
				_cellStores[key] = store;
			}
			return store;
		}
	}

	/// <summary>Column widths by grid column index; 0 is the row header column.</summary>
	public class GridColWidths
	{
		private readonly GridControlBase _grid;

		internal GridColWidths(GridControlBase grid)
		{
			_grid = grid;
		}

		public int this[string name]
		{
			get { return this[_grid.ColIndexOf(name)]; }
			set { this[_grid.ColIndexOf(name)] = value; }
		}

		public int this[int colIndex]
		{
			get { return colIndex == 0 ? (_grid.View.RowHeadersVisible ? _grid.View.RowHeadersWidth : 0) : _grid.ColumnAt(colIndex).Width; }
			set
			{
				if (colIndex == 0)
					_grid.View.RowHeadersWidth = Math.Max(value, 4);
				else
					_grid.ColumnAt(colIndex).Width = Math.Max(value, 2);
			}
		}
	}

	/// <summary>Gives a Graphics for measuring text as the grid draws it.</summary>
	public class GridGraphicsProvider
	{
		private readonly Control _control;

		internal GridGraphicsProvider(Control control)
		{
			_control = control;
		}

		public Graphics Graphics
		{
			get { return _control.CreateGraphics(); }
		}
	}

	/// <summary>One cell of the grid's DataGridView, by grid row and column.</summary>
	internal class GridCellBinding
	{
		private readonly GridControlBase _grid;
		private readonly int _rowIndex;
		private readonly int _colIndex;

		public GridCellBinding(GridControlBase grid, int rowIndex, int colIndex)
		{
			_grid = grid;
			_rowIndex = rowIndex;
			_colIndex = colIndex;
		}

		public bool CanWrite
		{
			get { return _rowIndex >= 1 && _colIndex >= 1 && _rowIndex <= _grid.View.Rows.Count && _colIndex <= _grid.View.Columns.Count; }
		}

		public object Value
		{
			get
			{
				if (_colIndex < 1 || _colIndex > _grid.View.Columns.Count)
				{
					return null;
				}
				DataGridViewColumn column = _grid.ColumnAt(_colIndex);
				if (_rowIndex == 0)
				{
					return column.HeaderText;
				}
				if (_rowIndex > _grid.View.Rows.Count)
				{
					return null;
				}
				return _grid.View.Rows[_rowIndex - 1].Cells[column.Index].Value;
			}
			set
			{
				DataGridViewColumn column = _grid.ColumnAt(_colIndex);
				DataGridViewCell cell = _grid.View.Rows[_rowIndex - 1].Cells[column.Index];
				object converted = value;
				if (value is string && cell.ValueType != null && cell.ValueType != typeof(string) && cell.ValueType != typeof(object))
				{
					converted = ((string)value).Length == 0 ? (object)DBNull.Value : Convert.ChangeType(value, Nullable.GetUnderlyingType(cell.ValueType) ?? cell.ValueType);
				}
				cell.Value = converted;
			}
		}
	}
}
