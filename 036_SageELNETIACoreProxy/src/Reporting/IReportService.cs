/*
 * Declares the WCF operations on reports the proxy holds, each naming its report by the id string
 * in its first parameter. They cover loading and closing a report file, its upgrade checks,
 * database connection and table locations, printing, exporting and saving, printer and page
 * layout, parameter and formula fields, and titles, keywords and letterhead. Several operations
 * come in numbered forms, each taking more arguments than the last. Parameters marked ref are sent
 * with the request and their values come back with the reply, which is how several operations
 * return more than one result.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of ReportService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IReportService
	{
		/// <summary>
		/// Load2 adds a flag for the needs-upgrading error and Load3 one more for displaying the
		/// error message; all three take the same id and file name.
		/// </summary>
		[OperationContract]
		void Load(string strReportGUID, string strReportFilename);

		[OperationContract]
		void Load2(string strReportGUID, string strReportFilename, bool bReportNeedsUpgradingError);

		[OperationContract]
		void Load3(string strReportGUID, string strReportFilename, bool bReportNeedsUpgradingError, bool bDisplayErrorMessage);

		[OperationContract]
		void Close(string strReportGUID);

		/// <summary>
		/// Both version numbers come back through the ref ints, as the operation itself returns
		/// void.
		/// </summary>
		[OperationContract]
		void GetVersion(string strReportGUID, ref int rnMajorVersion, ref int rnMinorVersion);

		[OperationContract]
		string OpenSubreport(string strReportGUID, string strSubreportName);

		/// <summary>
		/// Besides server, database and user, it takes two ref string arrays, which come back with
		/// the reply, and switches for integrated security, subreports, connection type, custom
		/// connections and a DSN.
		/// </summary>
		[OperationContract]
		void SetConnectionInformation(string strReportGUID, string strServerName, string strDatabaseName, string strUserID, string strUserPassword, ref string[] saNamesOfReportsWithOverridenServerNames , ref string[] saOverrideReportServerNames, bool bUseIntegratedSecurity, bool bSetSubreportConnectionInformation, ConnectionInfoType eType, bool bAllowCustomConnection, bool bUsingDSN);

		[OperationContract]
		void ModifyConnectionInformation(string strReportGUID, string strServerName, string strUserID, string strUserPassword, string strDataFile, string strDataFileSearchPath, bool bSetSubreportConnectionInformation);

		/// <summary>
		/// Returns a bool and hands back the instance and database names through the two ref
		/// strings.
		/// </summary>
		[OperationContract]
		bool GetSQLConnectionInformation(string strReportGUID, string strCompanyDataFolder, ref string rstrSQLServerInstanceName, ref string rstrDatabaseName);

		[OperationContract]
		void ModifyTableDBConnections(string strReportGUID, string strServerName, string strDatabaseName, string strUserID, string strUserPassword, ConnectionInfoType eConnectionType);

		[OperationContract]
		void SetTableLocation(string strReportGUID, string strTableName, string strServerName, string strDataFile);

		[OperationContract]
		void Refresh(string strReportGUID);

		[OperationContract]
		void Export(string strReportGUID, bool bPrompt, int nStartingPageNumber, int nEndingPageNumber);

		[OperationContract]
		void SaveAs(string strReportGUID, string strReportFilename, bool bSaveDataWithReport);

		[OperationContract]
		void SelectPrinter(string strReportGUID, string strPrinterDriver, string strPrinterName, string strPrinterPort);

		[OperationContract]
		void PrintOut(string strReportGUID, bool bPrompt);

		/// <summary>
		/// PrintOut2 adds a copy count, PrintOut3 collation and one start-to-end page range,
		/// PrintOut4 a list of page ranges as pairs of ints, while PrintOut5 takes the report id
		/// alone.
		/// </summary>
		[OperationContract]
		void PrintOut2(string strReportGUID, bool bPrompt, int nNumberOfCopies);

		[OperationContract]
		void PrintOut3(string strReportGUID, bool bPrompt, int nNumberOfCopies, bool bCollated, int nStartPage, int nEndPage);

		[OperationContract]
		void PrintOut4(string strReportGUID, bool bPrompt, int nNumberOfCopies, bool bCollated, List<Tuple<int, int>> listPageRanges);

		[OperationContract]
		void PrintOut5(string strReportGUID);

		/// <summary>
		/// The window handle here is an int, not an IntPtr as in the form and viewer contracts;
		/// PrinterSetupEx2 adds the preview state and the current page.
		/// </summary>
		[OperationContract]
		int PrinterSetupEx(string strReportGUID, int hWindow);

		[OperationContract]
		int PrinterSetupEx2(string strReportGUID, int hWindow, bool bReportPreviewOpen, int nCurrentPageNumber);

		/// <summary>
		/// Gives a bool result and, through its ref parameters, an error message and whether the
		/// file is a Crystal report.
		/// </summary>
		[OperationContract]
		bool EnsureCrystalReportUpgraded(string strReportGUID, string strReportFilename, bool bMustBeCrystalReport, ref string rstrErrorMessage, ref bool rbIsCrystalReport, bool bReportError);

		[OperationContract]
		bool DoesReportNeedUpgrade(string strReportGUID, string strReportFilename);

		[OperationContract]
		string GetLastErrorText(string strReportGUID);

		/// <summary>
		/// The minimum major and minor versions come from two separate calls.
		/// </summary>
		[OperationContract]
		int GetMinimumCrystalReportsMajorVersion(string strReportGUID);

		[OperationContract]
		int GetMinimumCrystalReportsMinorVersion(string strReportGUID);

		[OperationContract]
		string GetDatabase(string strReportGUID);

		/// <summary>
		/// The plural forms return all definitions as strings; the singular ones return one, picked
		/// by name.
		/// </summary>
		[OperationContract]
		string[] GetParameterFieldDefinitions(string strReportGUID);

		[OperationContract]
		string GetParameterFieldDefinition(string strReportGUID, string strParameterName);

		[OperationContract]
		string[] GetFormulaFieldDefinitions(string strReportGUID);

		[OperationContract]
		string GetFormulaFieldDefinition(string strReportGUID, string strFormulaName);

		[OperationContract]
		string[] GetSections(string strReportGUID);

		[OperationContract]
		string GetExportOptions(string strReportGUID);

		[OperationContract]
		void SetPrinterName(string strReportGUID, string strName);

		[OperationContract]
		string GetPrinterName(string strReportGUID);

		/// <summary>
		/// Paper source, size and orientation travel as plain ints, each with its own set and get.
		/// </summary>
		[OperationContract]
		void SetPaperSource(string strReportGUID, int nSource);

		[OperationContract]
		int GetPaperSource(string strReportGUID);

		[OperationContract]
		void SetPaperSize(string strReportGUID, int nSize);

		[OperationContract]
		int GetPaperSize(string strReportGUID);

		[OperationContract]
		void SetPaperOrientation(string strReportGUID, int nOrientation);

		[OperationContract]
		int GetPaperOrientation(string strReportGUID);

		[OperationContract]
		void SetPrintDate(string strReportGUID, DateTime dtDate);

		/// <summary>
		/// Each margin is an int with its own set and get pair.
		/// </summary>
		[OperationContract]
		void SetTopMargin(string strReportGUID, int nMargin);

		[OperationContract]
		int GetTopMargin(string strReportGUID);

		[OperationContract]
		void SetBottomMargin(string strReportGUID, int nMargin);

		[OperationContract]
		int GetBottomMargin(string strReportGUID);

		[OperationContract]
		void SetLeftMargin(string strReportGUID, int nMargin);

		[OperationContract]
		int GetLeftMargin(string strReportGUID);

		[OperationContract]
		void SetRightMargin(string strReportGUID, int nMargin);

		[OperationContract]
		int GetRightMargin(string strReportGUID);

		[OperationContract]
		void SetRecordSelectionFormula(string strReportGUID, string strFormula);

		[OperationContract]
		string GetRecordSelectionFormula(string strReportGUID);

		[OperationContract]
		string GetFilename(string strReportGUID);

		[OperationContract]
		string GetName(string strReportGUID);

		[OperationContract]
		void SetReportTitle(string strReportGUID, string strTitle);

		[OperationContract]
		string GetReportTitle(string strReportGUID);

		[OperationContract]
		void SetKeywordsInReport(string strReportGUID, string strKeywords);

		[OperationContract]
		string GetKeywordsInReport(string strReportGUID);

		[OperationContract]
		bool GetIsSubreport(string strReportGUID);

		/// <summary>
		/// The letterhead type is an enum; the custom image is given by file name, and
		/// InsertCustomLetterhead takes only the report id.
		/// </summary>
		[OperationContract]
		void SetSelectedLetterheadType(string strReportGUID, LetterheadType eLetterheadType);

		[OperationContract]
		LetterheadType GetSelectedLetterheadType(string strReportGUID);

		[OperationContract]
		void SetCustomLetterheadImageFilename(string strReportGUID, string strImageFilename);

		[OperationContract]
		string GetCustomLetterheadImageFilename(string strReportGUID);

		[OperationContract]
		void InsertCustomLetterhead(string strReportGUID);
	}
}
