using System;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace Sage.Business.Reporting
{
	/// <summary>
	/// A Crystal report file, opened through the Crystal Reports engine.
	/// </summary>
	public class Report : IDisposable
	{
		/// <summary>Separates a table name's file part from its record type, as in JCM_MASTER__JOB.</summary>
		private const string RECORD_TYPE_SEPARATOR = "__";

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
	
		/// <summary>How the report names its tables; the reports here name them by description.</summary>
		public DescriptionModeEnum GetDescriptionMode(bool refresh)
		{
			return DescriptionModeEnum.Description;
		}

		/// <summary>The names of the tables the report reads, in report order.</summary>
		public string[] GetTableNames(bool includeSubreports)
		{
			return Document.Tables.Select(t => t.Value).ToArray();
		}

		/// <summary>The alias the report gives a table; the name itself when the report has no such table.</summary>
		public string GetTableAliasForTableName(string tableName)
		{
			foreach (var table in Document.Tables)
			{
				if (string.Equals(table.Value, tableName, StringComparison.OrdinalIgnoreCase))
					return table.Key;
			}
			return tableName;
		}

		/// <summary>The file type of a table name: its part before the first underscore (JCM of JCM_MASTER__JOB).</summary>
		public static string GetFileType(string tableName, DescriptionModeEnum descriptionMode)
		{
			int end = tableName.IndexOf('_');
			return end < 0 ? tableName : tableName.Substring(0, end);
		}

		/// <summary>The record type of a table name: its part after the double underscore (JOB of JCM_MASTER__JOB).</summary>
		public static string GetRecordType(string tableName, DescriptionModeEnum descriptionMode)
		{
			int start = tableName.IndexOf(RECORD_TYPE_SEPARATOR, StringComparison.Ordinal);
			return start < 0 ? "" : tableName.Substring(start + RECORD_TYPE_SEPARATOR.Length);
		}

		/// <summary>Releases the loaded report.</summary>
		public void Dispose()
		{
			if (Document != null)
				Document.Close();
			Document = null;
		}
	}
}
