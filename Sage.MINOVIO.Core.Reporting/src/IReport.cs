namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A Crystal report, as ReportFactory.CreateReport gives it.
	/// </summary>
	public interface IReport
	{
		/// <summary>
		/// True when the report file was saved by a Crystal Reports version older than the viewer opens,
		/// so it must be upgraded first.
		/// </summary>
		bool DoesReportNeedUpgrade(string reportFilename);
	}
}
