using System.Data;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>The data row and column behind a grid cell, as GridUtility.GetSelectedDataRowInfo finds them.</summary>
	public class SelectedDataInfo
	{
		public SelectedDataInfo(DataRow row, DataColumn column)
		{
			Row = row;
			Column = column;
		}

		public DataRow Row { get; private set; }
		public DataColumn Column { get; private set; }
	}
}
