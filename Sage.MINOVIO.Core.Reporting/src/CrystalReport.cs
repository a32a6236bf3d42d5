/*
 * Implements IReport on a ReportDocument. Load opens a file and builds one parameter definition
 * per report parameter, and the other members act on that loaded document through Document, which
 * throws until a load succeeds and again after Close. Parameter values reach the report only when
 * Export applies them, and every connection call ends in SetDatabaseLogon on the whole document.
 * The upgrade checks compare a file's version with 12.0 and resave older files over the same path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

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

		/// <summary>
		/// Together with the major constant, this makes 12.0 the oldest version accepted; see
		/// NeedsUpgrade.
		/// </summary>
		private const int MINIMUM_CRYSTAL_REPORTS_MINOR_VERSION = 0;

		/// <summary>The file, in a data folder, naming the SQL Server database its data is replicated to.</summary>
		private const string SQL_CONNECTION_FILE = "SQLConnection.txt";

		private ReportDocument _document;
		/// <summary>
		/// Built by Load in the report's parameter order. It is null before any load and after
		/// Close, when ParameterFieldDefinitions throws.
		/// </summary>
		private CrystalParameterFieldDefinition[] _parameterFieldDefinitions;
		/// <summary>
		/// Kept across loads: Close and Refresh leave the same options in place.
		/// </summary>
		private readonly CrystalExportOptions _exportOptions = new CrystalExportOptions();

		internal ReportDocument Document
		{
			get
			{
				if (_document == null)
					throw new InvalidOperationException("No report is loaded.");
				return _document;
			}
		}

		public void Load(string reportFilename)
		{
			Load(reportFilename, false, false);
		}

		public void Load(string reportFilename, bool reportNeedsUpgradingError)
		{
			Load(reportFilename, reportNeedsUpgradingError, false);
		}

		/// <summary>
		/// With reportNeedsUpgradingError, a report saved by an older version is refused; otherwise the engine
		/// opens it as it is.
		/// </summary>
		public void Load(string reportFilename, bool reportNeedsUpgradingError, bool displayErrorMessage)
		{
			ReportDocument document = new ReportDocument();
			// The new document replaces the current one only after it has loaded and passed the
			// version check, so a failure leaves the previous report loaded.
			document.Load(reportFilename);
			if (reportNeedsUpgradingError && NeedsUpgrade(document))
				throw new InvalidOperationException(string.Format("The report {0} was saved by an older version of Crystal Reports and must be upgraded first.", reportFilename));
			_document = document;
			// New definitions are built on each load, so values set on the earlier definitions are
			// dropped.
			_parameterFieldDefinitions = document.ParameterFields.Select(name => new CrystalParameterFieldDefinition(document, name)).ToArray();
		}

		public void Close()
		{
			if (_document != null)
				_document.Close();
			// Both fields go to null, so Document and ParameterFieldDefinitions throw until the
			// next Load.
			_document = null;
			_parameterFieldDefinitions = null;
		}

		public void GetVersion(ref int majorVersion, ref int minorVersion)
		{
			majorVersion = Document.MajorVersion;
			minorVersion = Document.MinorVersion;
		}

		/// <summary>The reports here hold no subreports.</summary>
		public IReport OpenSubreport(string subreportName)
		{
			return null;
		}

		public void SetConnectionInformation(string serverName, string databaseName, string userID, string password, ref string[] namesOfReportsWithOverridenServerNames, ref string[] overrideReportServerNames, bool useIntegratedSecurity, bool setSubreportConnectionInformation, ConnectionInfoType connectionType, bool allowCustomConnection, bool usingDSN)
		{
			// Only the four logon values are used; the ref arrays are left as they were passed in.
			Document.SetDatabaseLogon(userID, password, serverName, databaseName);
		}

		public void ModifyConnectionInformation(string serverName, string userID, string password, string dataFile, string dataFileSearchPath, bool setSubreportConnectionInformation)
		{
			// dataFile is passed in the position where the other connection calls pass a database
			// name.
			Document.SetDatabaseLogon(userID, password, serverName, dataFile);
		}

		/// <summary>
		/// A data folder whose data is replicated to SQL Server holds SQLConnection.txt: the connection string on
		/// its first line, the ODBC data source on its second.
		/// </summary>
		public bool GetSQLConnectionInformation(string dataFolder, ref string connectionString, ref string odbcDataSource)
		{
			// A null folder becomes empty, so only the file name is looked up, relative to the
			// current directory.
			string file = Path.Combine(dataFolder ?? "", SQL_CONNECTION_FILE);
			if (!File.Exists(file))
				return false;
			string[] lines = File.ReadAllLines(file);
			connectionString = lines.Length > 0 ? lines[0] : "";
			odbcDataSource = lines.Length > 1 ? lines[1] : "";
			// Returns true only when the first line has text, but the refs are set whenever the
			// file exists, even when the result is false. Example: a one-line file gives that line
			// as the connection string and an empty ODBC source.
			return connectionString.Length > 0;
		}

		public void ModifyTableDBConnections(string serverName, string databaseName, string userID, string password, ConnectionInfoType connectionType)
		{
			Document.SetDatabaseLogon(userID, password, serverName, databaseName);
		}

		public void SetTableLocation(string tableName, string serverName, string dataFile)
		{
			// Sets the logon of the whole document with an empty user and password; tableName does
			// not narrow it to one table.
			Document.SetDatabaseLogon("", "", serverName, dataFile);
		}

		public void Refresh()
		{
			// Reopens the file from disk with the version check off. Parameter values live in the
			// old definitions and are lost.
			Load(Document.FileName);
		}

		/// <summary>Exports to a PDF file on disk, the one export the engine here offers.</summary>
		public void Export(bool prompt, int startingPageNumber, int endingPageNumber)
		{
			// Checked first, so an unsupported option throws before any parameter values reach the
			// document.
			if (_exportOptions.DestinationType != ExportDestinationType.Disk || _exportOptions.FormatType != ExportFormatType.PortableDocFormat)
				throw new NotSupportedException("Reports are exported to PDF files on disk only.");
			// Parameter values are sent to the document here, not when they are set.
			foreach (CrystalParameterFieldDefinition parameter in _parameterFieldDefinitions)
				parameter.ApplyCurrentValues();
			Document.ExportToDisk(CrystalDecisions.Shared.ExportFormatType.PortableDocFormat, _exportOptions.DiskFileName);
		}

		public void SaveAs(string reportFilename, bool saveDataWithReport)
		{
			Document.SaveAs(reportFilename);
		}

		public void SelectPrinter(string printerDriver, string printerName, string printerPort)
		{
			PrinterName = printerName;
		}

		public void PrintOut()
		{
			PrintOut(false, 1, true, 0, 0);
		}

		public void PrintOut(bool prompt)
		{
			PrintOut(prompt, 1, true, 0, 0);
		}

		public void PrintOut(bool prompt, int numberOfCopies)
		{
			PrintOut(prompt, numberOfCopies, true, 0, 0);
		}

		public void PrintOut(bool prompt, int numberOfCopies, bool collated, List<Tuple<int, int>> pageRanges)
		{
			// pageRanges is dropped and the page range (0, 0) is passed on; every overload ends in
			// the one below.
			PrintOut(prompt, numberOfCopies, collated, 0, 0);
		}

		/// <summary>There is no printer on this machine: printing is refused.</summary>
		public void PrintOut(bool prompt, int numberOfCopies, bool collated, int startPage, int endPage)
		{
			throw new InvalidOperationException(string.Format("No printer is installed to print {0}.", Filename));
		}

		public int PrinterSetupEx(int windowHandle)
		{
			return PrinterSetupEx(windowHandle, false, 0);
		}

		/// <summary>There is no printer to set up: the setup is cancelled (0).</summary>
		public int PrinterSetupEx(int windowHandle, bool reportPreviewOpen, int currentPageNumber)
		{
			return 0;
		}

		public bool EnsureCrystalReportUpgraded(string reportFilename, bool mustBeCrystalReport, ref string errorMessage, ref bool isCrystalReport, bool reportError)
		{
			ReportDocument document = new ReportDocument();
			try
			{
				// A file the engine cannot read as a report sets isCrystalReport to false and
				// errorMessage to the exception's message. The result is then false only when
				// mustBeCrystalReport is set.
				document.Load(reportFilename);
			}
			catch (LoadSaveReportException e)
			{
				isCrystalReport = false;
				errorMessage = e.Message;
				return !mustBeCrystalReport;
			}
			isCrystalReport = true;
			// An older report is saved again over the same file, so the next load reads the copy
			// this engine wrote; a current report is not touched.
			if (NeedsUpgrade(document))
				document.SaveAs(reportFilename);
			return true;
		}

		public bool DoesReportNeedUpgrade(string reportFilename)
		{
			ReportDocument document = new ReportDocument();
			document.Load(reportFilename);
			return NeedsUpgrade(document);
		}

		private static bool NeedsUpgrade(ReportDocument document)
		{
			// Example: 11.5 gives true on the major test, while 12.0 and 13.2 give false.
			return document.MajorVersion < MINIMUM_CRYSTAL_REPORTS_MAJOR_VERSION
				|| (document.MajorVersion == MINIMUM_CRYSTAL_REPORTS_MAJOR_VERSION && document.MinorVersion < MINIMUM_CRYSTAL_REPORTS_MINOR_VERSION);
		}

		public int MinimumCrystalReportsMajorVersion
		{
			get { return MINIMUM_CRYSTAL_REPORTS_MAJOR_VERSION; }
		}

		public int MinimumCrystalReportsMinorVersion
		{
			get { return MINIMUM_CRYSTAL_REPORTS_MINOR_VERSION; }
		}

		public IDatabase Database
		{
			get { return new CrystalDatabase(Document); }
		}

		public IParameterFieldDefinition[] ParameterFieldDefinitions
		{
			get
			{
				if (_parameterFieldDefinitions == null)
					throw new InvalidOperationException("No report is loaded.");
				return _parameterFieldDefinitions;
			}
		}

		public IParameterFieldDefinition GetParameterFieldDefinition(string parameterName)
		{
			// The name match ignores case; the result is null when no parameter has that name.
			return ParameterFieldDefinitions.FirstOrDefault(p => string.Equals(p.Name, parameterName, StringComparison.OrdinalIgnoreCase));
		}

		public IFormulaFieldDefinition[] FormulaFieldDefinitions
		{
			// A new wrapper is made for each formula on every read, and each wrapper reads the
			// document directly, so its text stays current.
			get { return Document.FormulaFields.Keys.Select(name => (IFormulaFieldDefinition)new CrystalFormulaFieldDefinition(Document, name)).ToArray(); }
		}

		public IFormulaFieldDefinition GetFormulaFieldDefinition(string formulaName)
		{
			// Returns null when the document has no formula under that key.
			return Document.FormulaFields.ContainsKey(formulaName) ? new CrystalFormulaFieldDefinition(Document, formulaName) : null;
		}

		/// <summary>The reports here have no sections of their own.</summary>
		public ISection[] Sections
		{
			get { return new ISection[0]; }
		}

		public IExportOptions ExportOptions
		{
			get { return _exportOptions; }
		}

		public string PrinterName { get; set; }

		public int PaperSource { get; set; }

		public int PaperSize { get; set; }

		public int PaperOrientation { get; set; }

		public DateTime PrintDate { private get; set; }

		public int TopMargin { get; set; }

		public int BottomMargin { get; set; }

		public int LeftMargin { get; set; }

		public int RightMargin { get; set; }

		public string RecordSelectionFormula { get; set; }

		public string Filename
		{
			get { return Document.FileName; }
		}

		public string Name
		{
			// Example: C:\Reports\Jobs.rpt gives Jobs.
			get { return Path.GetFileNameWithoutExtension(Document.FileName); }
		}

		public string ReportTitle
		{
			// A null title is read back as an empty string.
			get { return Document.SummaryInfo.ReportTitle ?? ""; }
			set { Document.SummaryInfo.ReportTitle = value; }
		}

		public string KeywordsInReport { get; set; }

		public bool IsSubreport
		{
			get { return false; }
		}

		public LetterheadType SelectedLetterheadType { get; set; }

		public string CustomLetterheadImageFilename { get; set; }

		/// <summary>Checks that the custom letterhead image exists; the engine here prints no images.</summary>
		public void InsertCustomLetterhead()
		{
			// Only a Custom letterhead is checked; a null file name also fails File.Exists and so
			// throws.
			if (SelectedLetterheadType == LetterheadType.Custom && !File.Exists(CustomLetterheadImageFilename))
				throw new FileNotFoundException("The letterhead image was not found.", CustomLetterheadImageFilename);
		}
	}
}
