namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A formula of a report that upgrading changed.
	/// </summary>
	public class CrystalReportsStatisticsFormulaChangeEntry
	{
		public string ReportFilename { get; set; }

		public string FormulaName { get; set; }
	}
}
