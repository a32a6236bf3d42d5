namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A subreport placed in a report.
	/// </summary>
	public interface ISubreportObject
	{
		string SubreportName { get; }

		IReport OpenSubreport(string reportName);
	}
}
