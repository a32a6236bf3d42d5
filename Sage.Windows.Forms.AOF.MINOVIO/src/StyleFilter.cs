using System.Collections.Specialized;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.MINOVIO
{
	/// <summary>
	/// A style that GridDynamicStyleSetupAgent gives the cells of the columns in ColumnSet (every
	/// column when it is empty) in the rows that meet Criteria, a row filter expression on the
	/// grid's table ("true" meets every row).
	/// </summary>
	public class StyleFilter
	{
		private readonly StringCollection _columnSet = new StringCollection();
		private readonly GridStyleInfo _style = new GridStyleInfo();

		public string Criteria { get; set; }

		public GridStyleInfo Style
		{
			get { return _style; }
		}

		public StringCollection ColumnSet
		{
			get { return _columnSet; }
		}
	}
}
