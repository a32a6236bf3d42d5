using System;
using System.Data;
using System.Windows.Forms;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// Puts a details control (IDetails) in a setup dialog's detail pane: the row selected in the list
	/// is displayed in it, and the row to save is what its edits validate to (IEditableDetails).
	/// </summary>
	internal class DetailsDataList : Panel, IDataList
	{
		private readonly IDetails _details;
		private DataRow _row;

		public DetailsDataList(IDetails details)
		{
			_details = details;
			Control control = (Control)details;
			control.Dock = DockStyle.Fill;
			Controls.Add(control);
		}

		public event SelectionEventHandler SelectionChanged;

		public void Initialize(IDataManager dataManager)
		{
		}

		public long RowCount()
		{
			return _row == null ? 0 : 1;
		}

		public void SelectRow(DataRow row)
		{
			_row = row;
			if (row == null)
				_details.DisplayBlank();
			else
				_details.DisplayRow(row);
			if (SelectionChanged != null)
				SelectionChanged(this, new SelectionEventArgs(row));
		}

		/// <summary>The validated edits as a row; null when there is no row or they don't validate.</summary>
		public DataRow SelectedRow
		{
			get
			{
				IEditableDetails editable = _details as IEditableDetails;
				object data;
				if (_row == null || editable == null)
					return _row;
				return editable.ValidateAndGetChanges(out data) ? data as DataRow : null;
			}
		}
	}
}
