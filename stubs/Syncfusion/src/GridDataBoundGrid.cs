// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Grid.GridDataBoundGrid,
// a grid that shows a data source through its bound columns (or all of the source's columns
// when it has none), on a DataGridView bound to the source.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Grid
{
	public class GridDataBoundGrid : GridControlBase
	{
		private readonly GridBoundColumnsCollection _boundColumns = new GridBoundColumnsCollection();
		private readonly GridModelDataBinder _binder;
		private readonly GridCurrentCell _currentCell;
		private GridSortBehavior _sortBehavior = GridSortBehavior.SingleClick;

		public GridDataBoundGrid()
		{
			_binder = new GridModelDataBinder(this);
			_currentCell = new GridCurrentCell(View);
			View.AutoGenerateColumns = true;
			View.AllowUserToAddRows = false;
			View.AllowUserToDeleteRows = false;
			View.DataBindingComplete += (s, e) => ApplyColumnSettings();
			_boundColumns.Changed += (s, e) => BuildColumns();
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GridBoundColumnsCollection GridBoundColumns
		{
			get { return _boundColumns; }
			set
			{
				List<GridBoundColumn> columns = value == null ? new List<GridBoundColumn>() : new List<GridBoundColumn>(value);
				_boundColumns.Clear();
				_boundColumns.AddRange(columns);
			}
		}

		public GridModelDataBinder Binder { get { return _binder; } }
		public GridCurrentCell CurrentCell { get { return _currentCell; } }

		public object DataSource
		{
			get { return View.DataSource; }
			set
			{
				View.DataSource = value;
				BuildColumns();
			}
		}

		public string DataMember
		{
			get { return View.DataMember; }
			set { View.DataMember = value; }
		}

		public bool EnableAddNew
		{
			get { return View.AllowUserToAddRows; }
			set { View.AllowUserToAddRows = value; }
		}

		public bool EnableRemove
		{
			get { return View.AllowUserToDeleteRows; }
			set { View.AllowUserToDeleteRows = value; }
		}

		public bool AllowDragSelectedCols
		{
			get { return View.AllowUserToOrderColumns; }
			set { View.AllowUserToOrderColumns = value; }
		}

		public GridSortBehavior SortBehavior
		{
			get { return _sortBehavior; }
			set
			{
				_sortBehavior = value;
				ApplyColumnSettings();
			}
		}

		/// <summary>The grid column index of the column mapped to <paramref name="name"/>, or -1.</summary>
		public int NameToColIndex(string name)
		{
			foreach (DataGridViewColumn column in View.Columns)
			{
				if (string.Equals(column.DataPropertyName, name, System.StringComparison.OrdinalIgnoreCase) || column.Name == name)
				{
					return ColIndexOf(column);
				}
			}
			return -1;
		}

		internal override GridStyleInfo ColumnStyle(int colIndex)
		{
			DataGridViewColumn column = ColumnAt(colIndex);
			GridBoundColumn bound = column == null ? null : column.Tag as GridBoundColumn;
			return bound == null ? null : bound.StyleInfo;
		}

		/// <summary>The columns the grid shows, in the data source's order.</summary>
		internal IList<GridBoundColumn> InternalColumns
		{
			get
			{
				List<GridBoundColumn> columns = new List<GridBoundColumn>();
				foreach (DataGridViewColumn column in View.Columns)
				{
					GridBoundColumn bound = column.Tag as GridBoundColumn;
					if (bound == null)
					{
						bound = new GridBoundColumn { MappingName = column.DataPropertyName, HeaderText = column.HeaderText };
						column.Tag = bound;
					}
					columns.Add(bound);
				}
				return columns;
			}
		}

		/// <summary>Shows the bound columns, or lets the view make one per data column.</summary>
		private void BuildColumns()
		{
			if (_boundColumns.Count == 0)
			{
				View.AutoGenerateColumns = true;
				return;
			}
			View.AutoGenerateColumns = false;
			View.Columns.Clear();
			foreach (GridBoundColumn bound in _boundColumns)
			{
				DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
				column.DataPropertyName = bound.MappingName;
				column.Name = bound.MappingName;
				column.HeaderText = string.IsNullOrEmpty(bound.HeaderText) ? bound.MappingName : bound.HeaderText;
				column.Tag = bound;
				View.Columns.Add(column);
			}
			ApplyColumnSettings();
		}

		private void ApplyColumnSettings()
		{
			foreach (DataGridViewColumn column in View.Columns)
			{
				GridBoundColumn bound = column.Tag as GridBoundColumn;
				column.ReadOnly = bound != null && (bound.ReadOnly || bound.StyleInfo.ReadOnly);
				// Every behaviour but None gives Automatic, so the view sorts on a single header
				// click even when DoubleClick is set, unlike Syncfusion's grid, which waits for a
				// double click.
				column.SortMode = _sortBehavior == GridSortBehavior.None ? DataGridViewColumnSortMode.NotSortable : DataGridViewColumnSortMode.Automatic;
			}
		}
	}

	/// <summary>Links grid rows to positions in the data source.</summary>
	public class GridModelDataBinder
	{
		private readonly GridDataBoundGrid _grid;

		internal GridModelDataBinder(GridDataBoundGrid grid)
		{
			_grid = grid;
		}

		public GridBoundColumnsCollection InternalColumns
		{
			get
			{
				GridBoundColumnsCollection columns = new GridBoundColumnsCollection();
				columns.AddRange(_grid.InternalColumns);
				return columns;
			}
		}

		/// <summary>The data source position of the current row.</summary>
		public int CurrentPosition
		{
			get { return _grid.View.CurrentRow == null ? -1 : _grid.View.CurrentRow.Index; }
			set
			{
				if (value >= 0 && value < _grid.View.Rows.Count)
				{
					DataGridViewCell first = _grid.View.Rows[value].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
					if (first != null)
					{
						_grid.View.CurrentCell = first;
					}
				}
			}
		}

		public int RowIndexToPosition(int rowIndex)
		{
			return rowIndex - 1;
		}

		public int PositionToRowIndex(int position)
		{
			return position + 1;
		}

		/// <summary>The source's items in the order the grid shows them (a DataView gives DataRowViews).</summary>
		public System.Collections.IList List
		{
			get
			{
				// Each get builds a new ArrayList in display order, so adding to it or removing
				// from it leaves the data source unchanged; Syncfusion's binder gives the bound
				// list itself.
				System.Collections.ArrayList items = new System.Collections.ArrayList();
				foreach (DataGridViewRow row in _grid.View.Rows)
				{
					if (!row.IsNewRow)
					{
						items.Add(row.DataBoundItem);
					}
				}
				return items;
			}
		}
	}

	/// <summary>The cell that has the focus, by grid row and column.</summary>
	public class GridCurrentCell
	{
		private readonly DataGridView _view;

		internal GridCurrentCell(DataGridView view)
		{
			_view = view;
		}

		public int RowIndex
		{
			get { return _view.CurrentCell == null ? -1 : _view.CurrentCell.RowIndex + 1; }
		}

		public int ColIndex
		{
			get { return _view.CurrentCell == null ? -1 : _view.Columns[_view.CurrentCell.ColumnIndex].DisplayIndex + 1; }
		}
	}
}
