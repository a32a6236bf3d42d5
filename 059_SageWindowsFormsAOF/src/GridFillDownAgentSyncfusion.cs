using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Fill Down on the grid's context menu, for the columns in EnabledForColumns: with several
	/// rows selected, the value of the first selected row's cell in the clicked column is copied
	/// into that column of every other selected row.
	/// </summary>
	public class GridFillDownAgentSyncfusion : GridAgentBaseSyncfusion
	{
		private readonly StringCollection _enabledForColumns = new StringCollection();

		/// <summary>The mapping names of the columns that may be filled down.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StringCollection EnabledForColumns
		{
			get { return _enabledForColumns; }
		}

		protected override void OnActivate()
		{
			GridFacilitiesAgent facilities = Facilities;
			if (facilities == null)
				return;
			foreach (string column in _enabledForColumns)
			{
				string columnName = column;
				facilities.AddToMenu(columnName, GridSelectionState.MultipleRows, new MenuItem("Fill Down", (s, e) => FillDown(columnName)), true, null);
			}
		}

		private void FillDown(string columnName)
		{
			List<DataRow> rows = GridUtility.GetSelectedDataRowCollection(GridReference);
			if (rows.Count < 2 || !rows[0].Table.Columns.Contains(columnName))
				return;
			object value = rows[0][columnName];
			for (int i = 1; i < rows.Count; i++)
				rows[i][columnName] = value;
			RefreshGrid();
		}
	}
}
