using CrystalDecisions.CrystalReports.Engine;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// IReport over the Crystal Reports engine.
	/// </summary>
	internal class CrystalReport : IReport
	{
		/// <summary>
		/// Reports saved by version 11 or older must be upgraded before the viewer opens them.
		/// </summary>
		private const int MINIMUM_CRYSTAL_REPORTS_MAJOR_VERSION = 12;

		public bool DoesReportNeedUpgrade(string reportFilename)
		{
			ReportDocument document = new ReportDocument();
			document.Load(reportFilename);
			return document.MajorVersion < MINIMUM_CRYSTAL_REPORTS_MAJOR_VERSION;
		}
	}
}
