/*
 * Shows a data view in a read-only grid where one whole row is selected at a time. The columns
 * come from an attribute list. SelectionChanged is raised with the current row each time the
 * grid's selection moves. Initialize builds the columns and binds the view. RefreshList binds a
 * new view and selects the changed row again. AddAndSelectRow adds a row to the bound view's table
 * and selects it. SelectRow matches rows either by reference or by the first primary-key column.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// The list of a setup dialog: a read-only grid of the view's rows, showing the columns that the
	/// attribute list names (name: column, value: header, the column name when empty).
	/// </summary>
	public class DataSetupListControl : UserControl, IDataList, IEditableList
	{
		private readonly DataGridView _grid = new DataGridView();
		/// <summary>
		/// The attribute list is kept so that Initialize(IDataManager) can rebuild the same columns
		/// over the manager's view; until the other Initialize runs it is empty, so that call shows
		/// no columns.
		/// </summary>
		private NameValueCollection _attributes = new NameValueCollection();

		public DataSetupListControl()
		{
			_grid.Dock = DockStyle.Fill;
			_grid.ReadOnly = true;
			_grid.AllowUserToAddRows = false;
			_grid.AllowUserToDeleteRows = false;
			// With automatic columns off, only the columns named in the attribute list are shown.
			_grid.AutoGenerateColumns = false;
			_grid.MultiSelect = false;
			_grid.RowHeadersVisible = false;
			_grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			_grid.SelectionChanged += delegate
			{
				if (SelectionChanged != null)
					SelectionChanged(this, new SelectionEventArgs(SelectedRow));
			};
			Controls.Add(_grid);
		}

		public event SelectionEventHandler SelectionChanged;

		public void Initialize(NameValueCollection attributeList, DataView view)
		{
			_attributes = attributeList;
			_grid.Columns.Clear();
			foreach (string column in attributeList.AllKeys)
			{
				_grid.Columns.Add(new DataGridViewTextBoxColumn
				{
					DataPropertyName = column,
					HeaderText = string.IsNullOrEmpty(attributeList[column]) ? column : attributeList[column]
				});
			}
			_grid.DataSource = view;
		}

		public void Initialize(IDataManager dataManager)
		{
			Initialize(_attributes, dataManager.ListDataView);
		}

		public long RowCount()
		{
			return _grid.Rows.Count;
		}

		/// <summary>Selects the row of the list that stands for <paramref name="row"/> (the same key, or the same row).</summary>
		public void SelectRow(DataRow row)
		{
			foreach (DataGridViewRow gridRow in _grid.Rows)
			{
				DataRow listed = ((DataRowView)gridRow.DataBoundItem).Row;
				// Only the first primary-key column is compared, and a table without a key matches
				// by reference only; a null row matches nothing, and with no match the selection
				// stays as it was.
				if (listed == row || (row != null && listed.Table.PrimaryKey.Length > 0 && Equals(listed[listed.Table.PrimaryKey[0].ColumnName], row[listed.Table.PrimaryKey[0].ColumnName])))
				{
					gridRow.Selected = true;
					// Setting CurrentCell moves CurrentRow, which SelectedRow reads.
					_grid.CurrentCell = gridRow.Cells[0];
					return;
				}
			}
		}

		public DataRow SelectedRow
		{
			get { return _grid.CurrentRow == null ? null : ((DataRowView)_grid.CurrentRow.DataBoundItem).Row; }
		}

		public void RefreshList(DataView view, DataChange dataChanged)
		{
			_grid.DataSource = view;
			// A deleted row is not in the new view, so nothing is selected for it.
			if (dataChanged != null && dataChanged.Type != DataChange.ChangeType.Deleted)
				SelectRow(dataChanged.RowChanged);
		}

		public void AddAndSelectRow(DataRow row)
		{
			DataView view = (DataView)_grid.DataSource;
			// Rows.Add throws for a row of another table or one already added, so the row must be
			// a new row of the bound view's table.
			view.Table.Rows.Add(row);
			SelectRow(row);
		}
	}
}
