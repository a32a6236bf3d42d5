namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// An object placed in a section of a report.
	/// </summary>
	public interface IReportObject
	{
		string Name { get; }
	}
}
