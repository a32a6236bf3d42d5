using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Lets the user take back the changes made to the grid's cells. Every change of a value in
	/// the table behind the grid is recorded; Ctrl+Z (or Undo on the grid's context menu) puts the
	/// last changed cell back to its former value, and Ctrl+Y (Redo) makes the change again. A new
	/// change clears what could be redone.
	/// </summary>
	public class GridUndoAgent : GridAgentBaseSyncfusion
	{
		private readonly Stack<CellChange> _undo = new Stack<CellChange>();
		private readonly Stack<CellChange> _redo = new Stack<CellChange>();
		private DataTable _table;
		private bool _replaying;

		public bool EnableUndo { get; set; }
		public bool EnableRedo { get; set; }

		protected override void OnActivate()
		{
			_table = GridUtility.GetDataTableFromDataSource(GridReference);
			if (_table != null)
				_table.ColumnChanging += OnColumnChanging;
			GridReference.KeyDown += OnKeyDown;
			GridFacilitiesAgent facilities = Facilities;
			if (facilities != null)
			{
				if (EnableUndo)
					facilities.AddToMenu(GridSelectionState.AnyRows, new MenuItem("Undo", (s, e) => Undo()), true);
				if (EnableRedo)
					facilities.AddToMenu(GridSelectionState.AnyRows, new MenuItem("Redo", (s, e) => Redo()), false);
			}
		}

		private void OnColumnChanging(object sender, DataColumnChangeEventArgs e)
		{
			object old = e.Row.HasVersion(DataRowVersion.Current) ? e.Row[e.Column] : null;
			if (_replaying || Equals(old, e.ProposedValue))
				return;
			_undo.Push(new CellChange { Row = e.Row, Column = e.Column, OldValue = old, NewValue = e.ProposedValue });
			_redo.Clear();
		}

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Z)
				e.Handled = Undo();
			else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Y)
				e.Handled = Redo();
		}

		private bool Undo()
		{
			if (!EnableUndo || _undo.Count == 0)
				return false;
			CellChange change = _undo.Pop();
			Replay(change, change.OldValue);
			_redo.Push(change);
			return true;
		}

		private bool Redo()
		{
			if (!EnableRedo || _redo.Count == 0)
				return false;
			CellChange change = _redo.Pop();
			Replay(change, change.NewValue);
			_undo.Push(change);
			return true;
		}

		private void Replay(CellChange change, object value)
		{
			if (change.Row.RowState == DataRowState.Detached || change.Row.RowState == DataRowState.Deleted)
				return;
			_replaying = true;
			try
			{
				change.Row[change.Column] = value;
			}
			finally
			{
				_replaying = false;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (_table != null)
					_table.ColumnChanging -= OnColumnChanging;
				if (GridReference != null)
					GridReference.KeyDown -= OnKeyDown;
			}
			base.Dispose(disposing);
		}

		private sealed class CellChange
		{
			public DataRow Row;
			public DataColumn Column;
			public object OldValue;
			public object NewValue;
		}
	}
}
