using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage.Messaging;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// The grid's basic facilities. On activation it registers itself in the working set under
	/// Constants.GridConfiguration formatted with the grid's name, hides the columns listed under
	/// the ControlColumns key, sizes the row headers, and lets Ctrl+A select every row when
	/// SelectAll is set. A right click shows the context menu entries added for the selection
	/// state (no rows, one row, several rows, or any rows) and for the clicked column. It takes a
	/// default column layout (GridState) from the "SetDefaultConfiguration" message.
	/// </summary>
	public class GridFacilitiesAgent : GridAgentBaseSyncfusion
	{
		private readonly List<MenuEntry> _entries = new List<MenuEntry>();
		private readonly ContextMenu _contextMenu = new ContextMenu();
		private MessageTargetDispatcher _dispatcher;

		public GridFacilitiesAgent()
		{
			RowHeaderWidth = -1;
		}

		/// <summary>A column that fills the space left to the right of the others.</summary>
		public string BufferColumn { get; set; }

		/// <summary>The working-set key of the columns the program controls; they stay hidden.</summary>
		public string ControlColumns { get; set; }

		/// <summary>The working-set key of the columns the user may not hide.</summary>
		public string RequiredColumns { get; set; }

		/// <summary>The working-set key of the grid's help topic.</summary>
		public string GridHelp { get; set; }

		public bool FillLastColumn { get; set; }
		public int RowHeaderWidth { get; set; }
		public bool SelectAll { get; set; }

		/// <summary>The entries the last right click offered.</summary>
		public ContextMenu ContextMenu
		{
			get { return _contextMenu; }
		}

		public void AddToMenu(GridSelectionState displayContext, MenuItem item, bool addSeparator)
		{
			AddToMenu(null, displayContext, item, addSeparator, null);
		}

		public void AddToMenu(GridSelectionState displayContext, MenuItem item, bool addSeparator, string parentGroup)
		{
			AddToMenu(null, displayContext, item, addSeparator, parentGroup);
		}

		/// <summary>
		/// Offers item for one column (null: every column) in a selection state. An entry of the same
		/// text already there for that column and state is replaced.
		/// </summary>
		public void AddToMenu(string columnName, GridSelectionState displayContext, MenuItem item, bool addSeparator, string parentGroup)
		{
			_entries.RemoveAll(e => e.Column == columnName && e.State == displayContext && e.Item.Text == item.Text);
			_entries.Add(new MenuEntry { Column = columnName, State = displayContext, Item = item, Separator = addSeparator, ParentGroup = parentGroup, Enabled = true });
		}

		/// <summary>Enables or disables the entries of that text offered for every column in a state.</summary>
		public void SetEnabledState(string displayText, bool enabled, GridSelectionState displayContext)
		{
			SetEnabledState(null, displayText, enabled, displayContext);
		}

		/// <summary>Enables or disables the entries of that text for a column; AnyRows reaches every state.</summary>
		public void SetEnabledState(string columnName, string displayText, bool enabled, GridSelectionState displayContext)
		{
			foreach (MenuEntry entry in _entries)
			{
				if (entry.Column == columnName && entry.Item.Text == displayText
					&& (displayContext == GridSelectionState.AnyRows || entry.State == displayContext))
					entry.Enabled = enabled;
			}
		}

		/// <summary>Fills the context menu with the entries for a selection state and a column.</summary>
		public void BuildContextMenu(GridSelectionState state, string columnName)
		{
			_contextMenu.MenuItems.Clear();
			foreach (MenuEntry entry in _entries)
			{
				bool stateMatches = entry.State == state || (entry.State == GridSelectionState.AnyRows && state != GridSelectionState.Default);
				if (!stateMatches || (entry.Column != null && entry.Column != columnName))
					continue;
				Menu.MenuItemCollection items = _contextMenu.MenuItems;
				if (!string.IsNullOrEmpty(entry.ParentGroup))
				{
					MenuItem group = items.Cast<MenuItem>().FirstOrDefault(m => m.Text == entry.ParentGroup);
					if (group == null)
						group = items.Add(entry.ParentGroup);
					items = group.MenuItems;
				}
				if (entry.Separator && items.Count > 0)
					items.Add("-");
				entry.Item.Enabled = entry.Enabled;
				items.Add(entry.Item);
			}
		}

		/// <summary>The selection state of the grid: no rows, one row or several.</summary>
		public GridSelectionState SelectionState
		{
			get
			{
				int count = GridUtility.GetRowNumbersForAnySelection(GridReference).Count;
				return count == 0 ? GridSelectionState.Default : count == 1 ? GridSelectionState.SingleRow : GridSelectionState.MultipleRows;
			}
		}

		protected override void OnActivate()
		{
			GridDataBoundGrid grid = GridReference;
			workingSet.SetValue(string.Format(Constants.GridConfiguration, grid.Name), this);

			StringCollection controlled = string.IsNullOrEmpty(ControlColumns) ? null : workingSet.GetValue(ControlColumns) as StringCollection;
			if (controlled != null)
			{
				foreach (string column in controlled)
				{
					int colIndex = grid.NameToColIndex(column);
					if (colIndex > 0)
						grid.Cols.Hidden[colIndex] = true;
				}
			}
			if (RowHeaderWidth > 0)
				grid.Model.ColWidths[0] = RowHeaderWidth;

			grid.CellClick += OnCellClick;
			grid.KeyDown += OnKeyDown;
			_dispatcher = new MessageTargetDispatcher(workingSet.MessageBoard());
			_dispatcher.RegisterMessageTargetDelegate(Constants.SetDefaultConfiguration, this, "OnSetDefaultConfiguration");
		}

		/// <summary>Applies a default layout: the columns' order, widths and hidden state.</summary>
		private string OnSetDefaultConfiguration(string messageTypeDescriptor, object argument)
		{
			GridState state = argument as GridState;
			if (GridReference != null)
				GridUtility.ApplyGridState(GridReference, state);
			return null;
		}

		private void OnCellClick(object sender, GridCellClickEventArgs e)
		{
			if (e.MouseEventArgs.Button != MouseButtons.Right || e.RowIndex < 1)
				return;
			GridDataBoundGrid grid = GridReference;
			if (!GridUtility.GetRowNumbersForAnySelection(grid).Contains(e.RowIndex))
				GridUtility.SelectSingleRow(grid, e.RowIndex);
			BuildContextMenu(SelectionState, GridUtility.GetColumnName(grid, e.ColIndex));
			if (_contextMenu.MenuItems.Count > 0)
				_contextMenu.Show(grid, grid.PointToClient(Control.MousePosition));
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (SelectAll && e.KeyCode == Keys.A && e.Modifiers == Keys.Control)
			{
				GridUtility.SelectAllRows(GridReference);
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (GridReference != null)
				{
					GridReference.CellClick -= OnCellClick;
					GridReference.KeyDown -= OnKeyDown;
				}
				if (_dispatcher != null)
				{
					_dispatcher.UnRegisterAll();
					_dispatcher = null;
				}
				_contextMenu.Dispose();
			}
			base.Dispose(disposing);
		}

		private sealed class MenuEntry
		{
			public string Column;
			public GridSelectionState State;
			public MenuItem Item;
			public bool Separator;
			public string ParentGroup;
			public bool Enabled;
		}
	}
}
