namespace Sage.Business.Reporting
{
	/// <summary>
	/// Options for printing or exporting a report.
	/// </summary>
	public class ReportPrintOptions
	{
		/// <summary>The file formats that Report.Export writes.</summary>
		public enum ExportFormat
		{
			SAGE_EXPORT_PDF
		}
	}
}
