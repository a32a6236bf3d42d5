using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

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

		/// <summary>Points the report's data at a company data folder, logged on as the given user.</summary>
		public void Configure(string companyDataFolder, string userName, string password)
		{
			Document.SetDatabaseLogon(userName, password, companyDataFolder, "");
		}

		/// <summary>Exports the report, with its current parameter values, to a file.</summary>
		public void Export(ReportPrintOptions.ExportFormat format, string filename)
		{
			Document.ExportToDisk(ExportFormatType.PortableDocFormat, filename);
		}
	}
}
