using System;
using System.Collections.Generic;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A Crystal report, as ReportFactory.CreateReport gives it.
	/// </summary>
	public interface IReport
	{
		/// <summary>Opens the report file.</summary>
		void Load(string reportFilename);

		/// <summary>Opens the report file; with reportNeedsUpgradingError, a file that needs an upgrade is refused.</summary>
		void Load(string reportFilename, bool reportNeedsUpgradingError);

		void Load(string reportFilename, bool reportNeedsUpgradingError, bool displayErrorMessage);

		void Close();

		/// <summary>The version of Crystal Reports that saved the report.</summary>
		void GetVersion(ref int majorVersion, ref int minorVersion);

		/// <summary>The subreport of that name; null when the report has none.</summary>
		IReport OpenSubreport(string subreportName);

		void SetConnectionInformation(string serverName, string databaseName, string userID, string password, ref string[] namesOfReportsWithOverridenServerNames, ref string[] overrideReportServerNames, bool useIntegratedSecurity, bool setSubreportConnectionInformation, ConnectionInfoType connectionType, bool allowCustomConnection, bool usingDSN);

		void ModifyConnectionInformation(string serverName, string userID, string password, string dataFile, string dataFileSearchPath, bool setSubreportConnectionInformation);

		/// <summary>
		/// The SQL Server connection (connection string and ODBC data source) that holds the replicated data of
		/// a company data folder; false when there is none.
		/// </summary>
		bool GetSQLConnectionInformation(string dataFolder, ref string connectionString, ref string odbcDataSource);

		void ModifyTableDBConnections(string serverName, string databaseName, string userID, string password, ConnectionInfoType connectionType);

		void SetTableLocation(string tableName, string serverName, string dataFile);

		void Refresh();

		/// <summary>Exports the report as its ExportOptions say.</summary>
		void Export(bool prompt, int startingPageNumber, int endingPageNumber);

		void SaveAs(string reportFilename, bool saveDataWithReport);

		void SelectPrinter(string printerDriver, string printerName, string printerPort);

		void PrintOut();

		void PrintOut(bool prompt);

		void PrintOut(bool prompt, int numberOfCopies);

		void PrintOut(bool prompt, int numberOfCopies, bool collated, int startPage, int endPage);

		void PrintOut(bool prompt, int numberOfCopies, bool collated, List<Tuple<int, int>> pageRanges);

		int PrinterSetupEx(int windowHandle);

		int PrinterSetupEx(int windowHandle, bool reportPreviewOpen, int currentPageNumber);

		/// <summary>
		/// Upgrades the report file when it needs it; false (with the error message) when it is not a report
		/// or can't be upgraded.
		/// </summary>
		bool EnsureCrystalReportUpgraded(string reportFilename, bool mustBeCrystalReport, ref string errorMessage, ref bool isCrystalReport, bool reportError);

		/// <summary>
		/// True when the report file was saved by a Crystal Reports version older than the viewer opens,
		/// so it must be upgraded first.
		/// </summary>
		bool DoesReportNeedUpgrade(string reportFilename);

		int MinimumCrystalReportsMajorVersion { get; }

		int MinimumCrystalReportsMinorVersion { get; }

		IDatabase Database { get; }

		/// <summary>The parameter fields of the loaded report.</summary>
		IParameterFieldDefinition[] ParameterFieldDefinitions { get; }

		IParameterFieldDefinition GetParameterFieldDefinition(string parameterName);

		IFormulaFieldDefinition[] FormulaFieldDefinitions { get; }

		/// <summary>The loaded report's formula field of that name; null when it has none.</summary>
		IFormulaFieldDefinition GetFormulaFieldDefinition(string formulaName);

		ISection[] Sections { get; }

		IExportOptions ExportOptions { get; }

		string PrinterName { get; set; }

		int PaperSource { get; set; }

		int PaperSize { get; set; }

		int PaperOrientation { get; set; }

		DateTime PrintDate { set; }

		int TopMargin { get; set; }

		int BottomMargin { get; set; }

		int LeftMargin { get; set; }

		int RightMargin { get; set; }

		string RecordSelectionFormula { get; set; }

		string Filename { get; }

		string Name { get; }

		string ReportTitle { get; set; }

		string KeywordsInReport { get; set; }

		bool IsSubreport { get; }

		LetterheadType SelectedLetterheadType { get; set; }

		string CustomLetterheadImageFilename { get; set; }

		void InsertCustomLetterhead();
	}
}
