// Stand-in for Syncfusion's Windows Forms controls: the grid (Syncfusion.Windows.Forms.Grid),
// built on a Windows Forms DataGridView that fills the control. Grid coordinates are
// Syncfusion's: row 0 is the column headers and column 0 the row headers, so data cells run
// from [1, 1]; columns count in their displayed order.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Grid
{
	public abstract class GridControlBase : UserControl, ISupportInitialize
	{
		private readonly DataGridView _view = new GridView();
		private readonly GridModel _model;
		private readonly GridProperties _properties;
		private readonly GridRowCollection _rows;
		private readonly GridColCollection _cols;
		private readonly GridSelections _selections;
		private int _leftColIndex = -1;

		protected GridControlBase()
		{
			_view.Dock = DockStyle.Fill;
			_view.AllowUserToResizeRows = false;
			_view.SelectionMode = DataGridViewSelectionMode.RowHeaderSelect;
			_view.BackgroundColor = SystemColors.Window;
			_model = new GridModel(this);
			_properties = new GridProperties(_view);
			_rows = new GridRowCollection(this);
			_cols = new GridColCollection(this);
			_selections = new GridSelections(this);
			Controls.Add(_view);
			_view.CellFormatting += OnCellFormatting;
			_view.CellPainting += OnCellPainting;
			_view.CellMouseClick += (s, e) => OnCellMouse(e, CellClick);
			_view.CellMouseDoubleClick += (s, e) => OnCellMouse(e, CellDoubleClick);
			_view.CurrentCellChanged += (s, e) => { if (CurrentCellMoved != null) CurrentCellMoved(this, new GridCurrentCellMovedEventArgs()); };
			_view.CellBeginEdit += OnCellBeginEdit;
			_view.CellValueChanged += (s, e) => { if (e.RowIndex >= 0 && e.ColumnIndex >= 0) _model.OnSaveCellInfo(e.RowIndex + 1, ColIndexOf(_view.Columns[e.ColumnIndex])); };
			_view.ColumnWidthChanged += (s, e) => _model.OnColWidthsChanged();
			_view.ColumnDisplayIndexChanged += (s, e) => _model.OnColsMoved(e.Column.DisplayIndex + 1);
			_view.SelectionChanged += (s, e) => _model.OnSelectionChanged();
			_view.UserDeletingRow += OnUserDeletingRow;
			_view.Scroll += OnScroll;
			_view.KeyDown += (s, e) => OnKeyDown(e);
			// A click gives the grid the keyboard focus, as Syncfusion's grid takes it. (Mono's view takes it
			// only while its window holds the focus, which it loses when a focused grid is replaced.)
			_view.MouseDown += (s, e) => { if (!_view.Focused) _view.Focus(); };
			_view.MouseMove += (s, e) => OnMouseMove(e);
			_view.MouseDoubleClick += (s, e) => OnMouseDoubleClick(e);
			_view.DragOver += (s, e) => OnDragOver(e);
			_view.DragDrop += (s, e) => OnDragDrop(e);
		}

		public new event GridCellClickEventHandler CellClick;
		public event GridCellClickEventHandler CellDoubleClick;
		public event GridCurrentCellMovedEventHandler CurrentCellMoved;
		public event GridCurrentCellActivatingEventHandler CurrentCellActivating;
		public event GridPrepareViewStyleInfoEventHandler PrepareViewStyleInfo;
		public event GridDrawCellEventHandler CellDrawn;
		public event GridRowRangeEventHandler RowsDeleting;
		public event GridRowColIndexChangedEventHandler LeftColChanged;

		/// <summary>The DataGridView that shows the grid.</summary>
		internal DataGridView View { get { return _view; } }

		public GridModel Model { get { return _model; } }
		public GridProperties Properties { get { return _properties; } }
		public GridRowCollection Rows { get { return _rows; } }
		public GridColCollection Cols { get { return _cols; } }
		public GridSelections Selections { get { return _selections; } }

		public GridStyleInfo TableStyle
		{
			get { return _model.TableStyle; }
			set { _model.TableStyle = value; }
		}

		public GridStyleInfo this[int rowIndex, int colIndex]
		{
			get { return _model[rowIndex, colIndex]; }
		}

		public virtual int RowCount
		{
			get { return _model.RowCount; }
			set { _view.RowCount = value; }
		}

		public virtual int ColCount
		{
			get { return _model.ColCount; }
			set { _view.ColumnCount = value; }
		}

		public int DefaultRowHeight
		{
			get { return _view.RowTemplate.Height; }
			set
			{
				_view.RowTemplate.Height = value;
				_view.ColumnHeadersHeight = Math.Max(value, 4);
				foreach (DataGridViewRow row in _view.Rows)
				{
					row.Height = value;
				}
			}
		}

		/// <summary>The area of the control that the grid takes.</summary>
		public Rectangle GridBounds
		{
			get { return _view.Bounds; }
			set
			{
				_view.Dock = DockStyle.None;
				_view.Bounds = value;
			}
		}

		public void ResetGridBounds()
		{
			_view.Dock = DockStyle.Fill;
		}

		public int LeftColIndex
		{
			get
			{
				int first = _view.FirstDisplayedScrollingColumnIndex;
				return first < 0 ? 1 : _view.Columns[first].DisplayIndex + 1;
			}
			set
			{
				DataGridViewColumn column = ColumnAt(value);
				if (column != null && column.Visible)
				{
					_view.FirstDisplayedScrollingColumnIndex = column.Index;
				}
			}
		}

		public GridScrollbarMode HScrollBehavior
		{
			get { return (_view.ScrollBars & ScrollBars.Horizontal) != 0 ? GridScrollbarMode.Automatic : GridScrollbarMode.Disabled; }
			set { SetScrollBar(ScrollBars.Horizontal, value != GridScrollbarMode.Disabled); }
		}

		public GridScrollbarMode VScrollBehavior
		{
			get { return (_view.ScrollBars & ScrollBars.Vertical) != 0 ? GridScrollbarMode.Automatic : GridScrollbarMode.Disabled; }
			set { SetScrollBar(ScrollBars.Vertical, value != GridScrollbarMode.Disabled); }
		}

		public GridSelectionFlags AllowSelection
		{
			get { return _view.MultiSelect ? GridSelectionFlags.Any : GridSelectionFlags.Row; }
			set
			{
				_view.MultiSelect = (value & (GridSelectionFlags.Multiple | GridSelectionFlags.Shift)) != 0;
				if ((value & GridSelectionFlags.Cell) == 0 && (value & GridSelectionFlags.Row) != 0)
				{
					_view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
				}
			}
		}

		public new BorderStyle BorderStyle
		{
			get { return _view.BorderStyle; }
			set { _view.BorderStyle = value; }
		}

		public GridShowCurrentCellBorder ShowCurrentCellBorderBehavior { get; set; }
		public bool SmartSizeBox { get; set; }
		public bool ThemesEnabled { get; set; }
		public bool OptimizeInsertRemoveCells { get; set; }
		public bool UseListChangedEvent { get; set; }

		/// <summary>The styles that columns and cells name as their base style.</summary>
		public List<GridBaseStyle> BaseStylesMap { get; } = new List<GridBaseStyle>();

		public void BeginUpdate()
		{
			_view.SuspendLayout();
		}

		public void EndUpdate()
		{
			_view.ResumeLayout();
			_view.Invalidate();
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		/// <summary>The grid cell under a point of the control; false outside the cells.</summary>
		public bool PointToRowCol(Point pt, out int rowIndex, out int colIndex)
		{
			DataGridView.HitTestInfo hit = _view.HitTest(pt.X - _view.Left, pt.Y - _view.Top);
			rowIndex = hit.RowIndex + 1;
			colIndex = hit.ColumnIndex < 0 ? 0 : _view.Columns[hit.ColumnIndex].DisplayIndex + 1;
			return hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader || hit.Type == DataGridViewHitTestType.ColumnHeader;
		}

		public override void Refresh()
		{
			_model.ApplyColWidths();
			base.Refresh();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			_model.ApplyColWidths();
		}

		/// <summary>The column at a grid column index (1 and up, in display order), or null.</summary>
		/// <summary>The grid column index of the column that shows the data column of that name.</summary>
		internal int ColIndexOf(string name)
		{
			List<DataGridViewColumn> order = _view.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToList();
			int index = order.FindIndex(c => c.DataPropertyName == name || c.Name == name);
			if (index < 0)
				throw new ArgumentException(name, "name");
			return index + 1;
		}

		internal DataGridViewColumn ColumnAt(int colIndex)
		{
			if (colIndex < 1 || colIndex > _view.Columns.Count)
			{
				return null;
			}
			return _view.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ElementAt(colIndex - 1);
		}

		internal int ColIndexOf(DataGridViewColumn column)
		{
			return column.DisplayIndex + 1;
		}

		/// <summary>The settings that the whole column shows with, if the grid has any.</summary>
		internal virtual GridStyleInfo ColumnStyle(int colIndex)
		{
			return null;
		}

		private void SetScrollBar(ScrollBars bar, bool on)
		{
			_view.ScrollBars = on ? (_view.ScrollBars | bar) : (_view.ScrollBars & ~bar);
		}

		private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex < 0 || e.ColumnIndex < 0)
			{
				return;
			}
			int colIndex = ColIndexOf(_view.Columns[e.ColumnIndex]);
			GridStyleInfo style = _model.ViewStyle(e.RowIndex + 1, colIndex);
			if (PrepareViewStyleInfo != null)
			{
				PrepareViewStyleInfo(this, new GridPrepareViewStyleInfoEventArgs(e.RowIndex + 1, colIndex, style));
			}
			style.ApplyTo(e.CellStyle);
			if (style.Store.Text != null)
			{
				e.Value = style.Text;
				e.FormattingApplied = true;
			}
			else if (!string.IsNullOrEmpty(style.Format) && e.Value is IFormattable)
			{
				e.Value = ((IFormattable)e.Value).ToString(style.Format, null);
				e.FormattingApplied = true;
			}
		}

		private void OnCellPainting(object sender, DataGridViewCellPaintingEventArgs e)
		{
			if (CellDrawn == null)
			{
				return;
			}
			e.Paint(e.CellBounds, DataGridViewPaintParts.All);
			e.Handled = true;
			int colIndex = e.ColumnIndex < 0 ? 0 : ColIndexOf(_view.Columns[e.ColumnIndex]);
			CellDrawn(this, new GridDrawCellEventArgs(e.Graphics, e.RowIndex + 1, colIndex, e.CellBounds, _model[e.RowIndex + 1, colIndex]));
		}

		private void OnCellMouse(DataGridViewCellMouseEventArgs e, GridCellClickEventHandler handler)
		{
			if (handler != null)
			{
				int colIndex = e.ColumnIndex < 0 ? 0 : ColIndexOf(_view.Columns[e.ColumnIndex]);
				handler(this, new GridCellClickEventArgs(e.RowIndex + 1, colIndex, new MouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta)));
			}
		}

		private void OnCellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
		{
			int colIndex = ColIndexOf(_view.Columns[e.ColumnIndex]);
			GridStyleInfo style = _model.ViewStyle(e.RowIndex + 1, colIndex);
			if (style.ReadOnly || !style.Enabled)
			{
				e.Cancel = true;
				return;
			}
			if (CurrentCellActivating != null)
			{
				GridCurrentCellActivatingEventArgs args = new GridCurrentCellActivatingEventArgs(e.RowIndex + 1, colIndex);
				CurrentCellActivating(this, args);
				e.Cancel = args.Cancel;
			}
		}

		private void OnUserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
		{
			if (RowsDeleting != null)
			{
				GridRowRangeEventArgs args = new GridRowRangeEventArgs(e.Row.Index + 1, e.Row.Index + 1);
				RowsDeleting(this, args);
				e.Cancel = args.Cancel;
			}
		}

		private void OnScroll(object sender, ScrollEventArgs e)
		{
			if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll && LeftColIndex != _leftColIndex)
			{
				_leftColIndex = LeftColIndex;
				if (LeftColChanged != null)
				{
					LeftColChanged(this, new GridRowColIndexChangedEventArgs());
				}
			}
		}

		/// <summary>
		/// The grid's view: only a key pressed without Ctrl or Alt starts an edit of the current cell. (Mono's
		/// view starts one on any key message, a key's release and an action's accelerator too, and leaves
		/// it open on the row that the action deleted.)
		/// </summary>
		private sealed class GridView : DataGridView
		{
			private bool _noEdit;

			public override bool BeginEdit(bool selectAll)
			{
				return !_noEdit && base.BeginEdit(selectAll);
			}

			protected override bool ProcessKeyEventArgs(ref Message m)
			{
				_noEdit = m.Msg != 0x100 || (ModifierKeys & (Keys.Control | Keys.Alt)) != 0;
				try
				{
					return base.ProcessKeyEventArgs(ref m);
				}
				finally
				{
					_noEdit = false;
				}
			}
		}
	}

	/// <summary>Grid-wide display settings.</summary>
	public class GridProperties
	{
		private readonly DataGridView _view;

		internal GridProperties(DataGridView view)
		{
			_view = view;
		}

		public bool RowHeaders
		{
			get { return _view.RowHeadersVisible; }
			set { _view.RowHeadersVisible = value; }
		}

		public Color BackgroundColor
		{
			get { return _view.BackgroundColor; }
			set { _view.BackgroundColor = value; }
		}
	}

	/// <summary>Rows of the grid; row 0 is the column headers.</summary>
	public class GridRowCollection
	{
		private readonly GridControlBase _grid;

		internal GridRowCollection(GridControlBase grid)
		{
			_grid = grid;
			Hidden = new GridHiddenRows(grid);
		}

		public GridHiddenRows Hidden { get; private set; }

		public int Count
		{
			get { return _grid.Model.RowCount; }
		}
	}

	public class GridHiddenRows
	{
		private readonly GridControlBase _grid;

		internal GridHiddenRows(GridControlBase grid)
		{
			_grid = grid;
		}

		public bool this[int rowIndex]
		{
			get { return rowIndex == 0 ? !_grid.View.ColumnHeadersVisible : !_grid.View.Rows[rowIndex - 1].Visible; }
			set
			{
				if (rowIndex == 0)
					_grid.View.ColumnHeadersVisible = !value;
				else
					_grid.View.Rows[rowIndex - 1].Visible = !value;
			}
		}
	}

	/// <summary>Columns of the grid; column 0 is the row headers.</summary>
	public class GridColCollection
	{
		private readonly GridControlBase _grid;

		internal GridColCollection(GridControlBase grid)
		{
			_grid = grid;
			Hidden = new GridHiddenCols(grid);
		}

		public GridHiddenCols Hidden { get; private set; }

		/// <summary>How many columns, from the left in display order, stay in place when the grid scrolls.</summary>
		public int FrozenCount
		{
			get { return _grid.View.Columns.Cast<DataGridViewColumn>().Count(c => c.Frozen); }
			set
			{
				foreach (DataGridViewColumn column in _grid.View.Columns)
				{
					column.Frozen = column.DisplayIndex < value;
				}
			}
		}

		/// <summary>Moves <paramref name="count"/> columns from <paramref name="from"/> to <paramref name="target"/>.</summary>
		public void MoveRange(int from, int count, int target)
		{
			List<DataGridViewColumn> order = _grid.View.Columns.Cast<DataGridViewColumn>().OrderBy(c => c.DisplayIndex).ToList();
			List<DataGridViewColumn> moved = order.GetRange(from - 1, count);
			order.RemoveRange(from - 1, count);
			order.InsertRange(Math.Min(target - 1, order.Count), moved);
			// Each column in turn goes to the end. Past the last place Mono's DataGridView meets no
			// tie (it breaks ties by collection index); .NET's refuses that and takes the last place.
			foreach (DataGridViewColumn column in order)
			{
				try
				{
					column.DisplayIndex = order.Count;
				}
				catch (ArgumentOutOfRangeException)
				{
					column.DisplayIndex = order.Count - 1;
				}
			}
		}
	}

	public class GridHiddenCols
	{
		private readonly GridControlBase _grid;

		internal GridHiddenCols(GridControlBase grid)
		{
			_grid = grid;
		}

		/// <summary>Whether the column that shows the data column of that name is hidden.</summary>
		public bool this[string name]
		{
			get { return this[_grid.ColIndexOf(name)]; }
			set { this[_grid.ColIndexOf(name)] = value; }
		}


		public bool this[int colIndex]
		{
			get
			{
				// A column the grid does not show yet (no data bound) is not hidden.
				if (colIndex == 0)
					return !_grid.View.RowHeadersVisible;
				DataGridViewColumn column = _grid.ColumnAt(colIndex);
				return column != null && !column.Visible;
			}
			set
			{
				if (colIndex == 0)
					_grid.View.RowHeadersVisible = !value;
				else
					_grid.ColumnAt(colIndex).Visible = !value;
			}
		}
	}

	/// <summary>The selected rows of the grid.</summary>
	public class GridSelections
	{
		private readonly GridControlBase _grid;

		internal GridSelections(GridControlBase grid)
		{
			_grid = grid;
		}

		public void Clear()
		{
			_grid.View.ClearSelection();
		}

		/// <summary>
		/// The selected rows, one range a row, in grid order. With rangeRowsOnly only whole selected
		/// rows count, else any row with a selected cell; considerCurrentCell adds the current
		/// cell's row when nothing else is selected.
		/// </summary>
		public GridRangeInfoList GetSelectedRows(bool rangeRowsOnly, bool considerCurrentCell)
		{
			SortedSet<int> rows = new SortedSet<int>();
			foreach (DataGridViewRow row in _grid.View.SelectedRows)
			{
				rows.Add(row.Index + 1);
			}
			if (!rangeRowsOnly)
			{
				foreach (DataGridViewCell cell in _grid.View.SelectedCells)
				{
					rows.Add(cell.RowIndex + 1);
				}
			}
			if (rows.Count == 0 && considerCurrentCell && _grid.View.CurrentCell != null)
			{
				rows.Add(_grid.View.CurrentCell.RowIndex + 1);
			}
			GridRangeInfoList ranges = new GridRangeInfoList();
			foreach (int r in rows)
			{
				if (r <= _grid.Model.RowCount)
				{
					ranges.Add(GridRangeInfo.Row(r));
				}
			}
			return ranges;
		}

		public void SelectRange(GridRangeInfo range, bool select)
		{
			int bottom = Math.Min(range.Bottom, _grid.View.Rows.Count);
			for (int r = Math.Max(range.Top, 1); r <= bottom; r++)
			{
				_grid.View.Rows[r - 1].Selected = select;
			}
		}
	}

	public class GridRangeInfoList : List<GridRangeInfo>
	{
	}

	/// <summary>Grid-wide behaviour options.</summary>
	public class GridModelOptions
	{
		public GridWrapCellBehavior WrapCellBehavior { get; set; }
	}
}
