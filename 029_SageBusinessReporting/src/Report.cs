using CrystalDecisions.CrystalReports.Engine;

namespace Sage.Business.Reporting
{
	/// <summary>
	/// A Crystal report file, opened through the Crystal Reports engine.
	/// </summary>
	public class Report
	{
		/// <summary>The engine's document; null until Load succeeds.</summary>
		public ReportDocument Document { get; private set; }

		/// <summary>The report's parameter fields; null until Load succeeds.</summary>
		public ReportParameters Parameters { get; private set; }

		/// <summary>
		/// Opens the report file. Returns false when the file is not a Crystal report; other failures,
		/// such as a missing file, are thrown.
		/// </summary>
		public bool Load(string filename)
		{
			ReportDocument document = new ReportDocument();
			try
			{
				document.Load(filename);
			}
			catch (LoadSaveReportException)
			{
				return false;
			}

			Document = document;
			Parameters = new ReportParameters(document);
			return true;
		}
	}
}
