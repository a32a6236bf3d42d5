// Stand-in for Crystal Reports' engine: a report's summary properties, read from the plain report file (see
// ReportDocument.cs).
namespace CrystalDecisions.CrystalReports.Engine
{
	public class SummaryInfo
	{
		public string ReportTitle { get; set; }
	}
}
