namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A section of a report.
	/// </summary>
	public interface ISection
	{
		string Name { get; }

		IReportObject[] ReportObjects { get; }
	}
}
