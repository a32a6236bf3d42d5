using System;
using System.Data;
using System.Globalization;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Checks the values entered in the grid against the rules of their columns' styles
	/// (ValidateValue: a number required, between Minimum and Maximum). A refused value leaves the
	/// cell as it was and marks it with the message, which the grid shows at the cell; unless
	/// StickMessages is set, the mark goes with the next accepted value.
	/// </summary>
	public class GridValidationManagerAgentSyncfusion : GridAgentBaseSyncfusion
	{
		private DataTable _table;

		/// <summary>Working-set key of the controller of the table's events.</summary>
		public string DataTableEventController { get; set; }

		/// <summary>When true, a message stays until the next refused value of its cell.</summary>
		public bool StickMessages { get; set; }

		protected override void OnActivate()
		{
			_table = GridUtility.GetDataTableFromDataSource(GridReference);
			if (_table != null)
				_table.ColumnChanging += OnColumnChanging;
		}

		private void OnColumnChanging(object sender, DataColumnChangeEventArgs e)
		{
			GridCellValidateValueInfo rule = Rule(e.Column.ColumnName);
			if (rule == null)
				return;
			string message = Check(rule, e.ProposedValue);
			if (message != null)
			{
				e.Row.SetColumnError(e.Column, message);
				e.ProposedValue = e.Row.HasVersion(DataRowVersion.Current) ? e.Row[e.Column] : DBNull.Value;
			}
			else if (!StickMessages)
				e.Row.SetColumnError(e.Column, string.Empty);
		}

		private GridCellValidateValueInfo Rule(string columnName)
		{
			foreach (GridBoundColumn column in GridReference.Binder.InternalColumns)
			{
				if (string.Equals(column.MappingName, columnName, StringComparison.OrdinalIgnoreCase))
					return column.StyleInfo.ValidateValue.NumberRequired ? column.StyleInfo.ValidateValue : null;
			}
			return null;
		}

		private static string Check(GridCellValidateValueInfo rule, object value)
		{
			double number;
			if (value == null || value == DBNull.Value || !double.TryParse(Convert.ToString(value, CultureInfo.CurrentCulture), NumberStyles.Any, CultureInfo.CurrentCulture, out number))
				return "A number is required.";
			if (number < rule.Minimum || number > rule.Maximum)
				return string.Format(CultureInfo.CurrentCulture, "The value must lie between {0} and {1}.", rule.Minimum, rule.Maximum);
			return null;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _table != null)
				_table.ColumnChanging -= OnColumnChanging;
			base.Dispose(disposing);
		}
	}
}
