using System;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;


namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Shows the sum of the elements in a column.
	/// </summary>
	public class GridColumnSummation : GridCalculationBase
	{
		/// <summary>
		/// Called when the column is being summed.
		/// </summary>
		/// <returns>The sum of the column, or zero if a value cannot be parsed.</returns>
		protected override decimal OnCalculate()
		{
			decimal dResult = 0;

			try
			{
				// Row 0 is the header, so data rows run from 1 through RowCount inclusive.
				for (int r = 1; r <= GridReference.Model.RowCount; r++)
				{
					string s = this.GridReference.Model[r, GridColumnIndex].Text;
					// An empty cell counts as zero; a non-numeric cell throws and the catch below
					// turns the whole total into zero, not a partial sum.
					dResult += Decimal.Parse(s.Length > 0 ? s : "0");
				}
			}
			catch
			{
				dResult = 0;
			}

			return dResult;
		}
	}
}
