using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Gives every control on a form the names that the agents use to find its data: the column and
	/// table it shows (ColumnName, TableName), the data-source column it maps to (MappingName) and
	/// the source tables (SourceTableName, comma-separated). UseDataTable binds each control that
	/// has a MappingName to that column of a table.
	/// </summary>
	[ProvideProperty("ColumnName", typeof(Control))]
	[ProvideProperty("MappingName", typeof(Control))]
	[ProvideProperty("SourceTableName", typeof(Control))]
	[ProvideProperty("TableName", typeof(Control))]
	public class AgentControlExtender : Component, IExtenderProvider, ISupportInitialize
	{
		private readonly Dictionary<Control, string> _columnNames = new Dictionary<Control, string>();
		private readonly Dictionary<Control, string> _mappingNames = new Dictionary<Control, string>();
		private readonly Dictionary<Control, string> _sourceTableNames = new Dictionary<Control, string>();
		private readonly Dictionary<Control, string> _tableNames = new Dictionary<Control, string>();
		private DataTable _dataTable;

		public bool CanExtend(object extendee)
		{
			return extendee is Control;
		}

		public string GetColumnName(Control control) { return Get(_columnNames, control); }
		public void SetColumnName(Control control, string value) { Set(_columnNames, control, value); }
		public string GetMappingName(Control control) { return Get(_mappingNames, control); }
		public void SetMappingName(Control control, string value) { Set(_mappingNames, control, value); }
		public string GetSourceTableName(Control control) { return Get(_sourceTableNames, control); }
		public void SetSourceTableName(Control control, string value) { Set(_sourceTableNames, control, value); }
		public string GetTableName(Control control) { return Get(_tableNames, control); }
		public void SetTableName(Control control, string value) { Set(_tableNames, control, value); }

		/// <summary>The controls that have a MappingName.</summary>
		[Browsable(false)]
		public ICollection<Control> MappedControls
		{
			get { return _mappingNames.Keys; }
		}

		/// <summary>The table last given to UseDataTable.</summary>
		[Browsable(false)]
		public DataTable DataTable
		{
			get { return _dataTable; }
		}

		/// <summary>
		/// Binds the Text of every control whose MappingName is a column of table to that column;
		/// a control already bound to Text keeps its binding.
		/// </summary>
		public void UseDataTable(DataTable table)
		{
			_dataTable = table;
			foreach (KeyValuePair<Control, string> pair in _mappingNames)
			{
				if (table.Columns.Contains(pair.Value) && pair.Key.DataBindings["Text"] == null)
					pair.Key.DataBindings.Add("Text", table, pair.Value, true);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		private static string Get(Dictionary<Control, string> names, Control control)
		{
			string value;
			return names.TryGetValue(control, out value) ? value : null;
		}

		private static void Set(Dictionary<Control, string> names, Control control, string value)
		{
			// The designer writes null for every control on the form; only real names are kept.
			if (string.IsNullOrEmpty(value))
				names.Remove(control);
			else
				names[control] = value;
		}
	}
}
