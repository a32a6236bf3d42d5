namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// An exception met while upgrading a report, and whether it came while loading or while saving it.
	/// </summary>
	public class CrystalReportsStatisticsExceptionEntry
	{
		public string ReportFilename { get; set; }

		public string RawExceptionMessage { get; set; }

		public bool LoadingReport { get; set; }

		public bool SavingReport { get; set; }
	}
}
