using System;
using System.Data;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// The row that was selected in a data list.
	/// </summary>
	public class SelectionEventArgs : EventArgs
	{
		private readonly DataRow _row;

		public SelectionEventArgs(DataRow row)
		{
			_row = row;
		}

		public DataRow SelectedRow
		{
			get { return _row; }
		}
	}
}
