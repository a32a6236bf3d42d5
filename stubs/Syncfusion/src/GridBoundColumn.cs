// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Grid.GridBoundColumn,
// one column of a data-bound grid, naming the data column it shows.
using System.Collections.Generic;
using System.ComponentModel;

namespace Syncfusion.Windows.Forms.Grid
{
	[DesignTimeVisible(false), ToolboxItem(false)]
	public class GridBoundColumn : Component
	{
		private readonly GridStyleInfo _styleInfo = new GridStyleInfo();

		public string MappingName { get; set; }
		public string HeaderText { get; set; }
		public bool ReadOnly { get; set; }

		public GridStyleInfo StyleInfo
		{
			get { return _styleInfo; }
		}
	}

	public class GridBoundColumnsCollection : List<GridBoundColumn>
	{
		/// <summary>The column that shows the data column of that name; null when none does.</summary>
		public GridBoundColumn this[string mappingName]
		{
			get { return Find(c => c.MappingName == mappingName); }
		}

		internal event System.EventHandler Changed;

		public new void Add(GridBoundColumn column)
		{
			base.Add(column);
			OnChanged();
		}

		public new void AddRange(IEnumerable<GridBoundColumn> columns)
		{
			base.AddRange(columns);
			OnChanged();
		}

		public new bool Remove(GridBoundColumn column)
		{
			bool removed = base.Remove(column);
			OnChanged();
			return removed;
		}

		public new void Clear()
		{
			base.Clear();
			OnChanged();
		}

		private void OnChanged()
		{
			if (Changed != null)
			{
				Changed(this, System.EventArgs.Empty);
			}
		}
	}
}
