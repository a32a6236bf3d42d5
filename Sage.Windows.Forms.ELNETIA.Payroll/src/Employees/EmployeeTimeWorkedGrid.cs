using System;
using System.Data;
using System.Windows.Forms;
using Sage.AOF;

namespace Sage.Windows.Forms.ELNETIA.Payroll.Employees
{
	/// <summary>
	/// Grid of the employees' states in which the time each employee worked is entered; an edited
	/// row goes into the bound table when its cell is left. The column widths are kept in the settings coordinator the
	/// host hands in, and saved with it.
	/// </summary>
	public class EmployeeTimeWorkedGrid : UserControl
	{
		private const string COLUMNWIDTHS = "TimeWorkedColumnWidths";
		private DataGridView _grid;
		private SettingsCoordinator _settings;

		public EmployeeTimeWorkedGrid()
		{
			_grid = new DataGridView();
			_grid.Dock = DockStyle.Fill;
			_grid.Name = "_grid";
			_grid.AllowUserToAddRows = false;
			_grid.AllowUserToDeleteRows = false;
			_grid.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(OnBindingComplete);
			_grid.CellEndEdit += new DataGridViewCellEventHandler(OnCellEndEdit);
			Controls.Add(_grid);
		}

		/// <summary>The employees' states shown; setting it binds the grid to the table.</summary>
		public DataTable EmployeeStatesTable
		{
			get { return _grid.DataSource as DataTable; }
			set { _grid.DataSource = value; }
		}

		/// <summary>Binds the table and takes the settings the column widths are kept in.</summary>
		public void Initialize(DataTable employeeStates, SettingsCoordinator settings)
		{
			_settings = settings;
			if (_settings != null)
				_settings.Saving += new EventHandler(OnSaving);
			EmployeeStatesTable = employeeStates;
		}

		private void OnBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
		{
			string widths = _settings == null ? null : _settings.GetSetting(COLUMNWIDTHS);
			if (widths == null)
				return;
			string[] parts = widths.Split(',');
			for (int i = 0; i < parts.Length && i < _grid.Columns.Count; i++)
			{
				int width;
				if (int.TryParse(parts[i], out width) && width > 0)
					_grid.Columns[i].Width = width;
			}
		}

		/// <summary>An entered time goes into the employee's row as soon as the cell is left.</summary>
		private void OnCellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			DataRowView row = _grid.Rows[e.RowIndex].DataBoundItem as DataRowView;
			if (row != null)
				row.EndEdit();
		}

		private void OnSaving(object sender, EventArgs e)
		{
			string[] widths = new string[_grid.Columns.Count];
			for (int i = 0; i < widths.Length; i++)
				widths[i] = _grid.Columns[i].Width.ToString();
			_settings.SetSetting(COLUMNWIDTHS, string.Join(",", widths));
		}
	}
}
