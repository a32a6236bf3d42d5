/*
 * Declares the WCF operations by which a client drives a report viewer held by the proxy, named by
 * the id string each takes first. They give it a report by id or from a file, refresh, export and
 * release it, move through pages and zoom, and set or read its opacity and its tool bar buttons
 * and switches. ReportUserControlHostForm carries matching members for most of these, and flags
 * come as Set/Get pairs.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of ReportUserControlService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IReportUserControlService
	{
		/// <summary>
		/// The handle travels as System.IntPtr, as in IReportFormService.GetWindowHandle.
		/// </summary>
		[OperationContract]
		System.IntPtr GetWindowHandle(string strReportUserControlGUID);

		/// <summary>
		/// Opacity is a double; this contract sets no range on it.
		/// </summary>
		[OperationContract]
		void SetOpacity(string strReportUserControlGUID, double dOpacity);

		[OperationContract]
		double GetOpacity(string strReportUserControlGUID);

		[OperationContract]
		void SetReportSource(string strReportUserControlGUID);

		[OperationContract]
		void RefreshReport(string strReportUserControlGUID);

		/// <summary>
		/// The host form builds a fresh report through ReportService.CreateObject, loads this file
		/// into it and shows it.
		/// </summary>
		[OperationContract]
		void LoadReportDocument(string strReportUserControlGUID, string strReportFilename);

		[OperationContract]
		void RefreshReportDocumentData(string strReportUserControlGUID);

		[OperationContract]
		void ExportReport(string strReportUserControlGUID);

		/// <summary>
		/// In the host form, table locations starting with the old prefix, in any letter case, get
		/// the new prefix instead, and every table is logged on with the given user.
		/// </summary>
		[OperationContract]
		void SetReportDocumentTableLocationsAndUserCredentials(string strReportUserControlGUID, string strServerName, string strTableNamePrefix, string strNewTableNamePrefix, string strUserID, string strPassword, bool bIncludeSubReports);

		/// <summary>
		/// The host form empties the viewer first and then, if there was a report, closes it
		/// through ReportService.InternalClose.
		/// </summary>
		[OperationContract]
		void ReleaseReport(string strReportUserControlGUID);

		[OperationContract]
		void ShowFirstPage(string strReportUserControlGUID);

		[OperationContract]
		void ShowLastPage(string strReportUserControlGUID);

		[OperationContract]
		void ShowPreviousPage(string strReportUserControlGUID);

		[OperationContract]
		void ShowNextPage(string strReportUserControlGUID);

		/// <summary>
		/// The host form passes the level unchanged to the viewer's ZoomLevel.
		/// </summary>
		[OperationContract]
		void Zoom(string strReportUserControlGUID, int nLevel);

		/// <summary>
		/// SetReport takes a report's id string and GetReport returns a string, rather than the
		/// report itself.
		/// </summary>
		[OperationContract]
		void SetReport(string strReportUserControlGUID, string strReportGUID);

		[OperationContract]
		string GetReport(string strReportUserControlGUID);

		[OperationContract]
		void SetShowCloseButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowCloseButton(string strReportUserControlGUID);

		[OperationContract]
		void SetShowRefreshButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowRefreshButton(string strReportUserControlGUID);

		[OperationContract]
		void SetEnableDrillDown(string strReportUserControlGUID, bool bEnable);

		[OperationContract]
		bool GetEnableDrillDown(string strReportUserControlGUID);

		[OperationContract]
		void SetDisplayBackgroundEdge(string strReportUserControlGUID, bool bDisplay);

		[OperationContract]
		bool GetDisplayBackgroundEdge(string strReportUserControlGUID);

		[OperationContract]
		void SetShowExportButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowExportButton(string strReportUserControlGUID);

		/// <summary>
		/// Page numbers are read only; the host form takes both from the viewer.
		/// </summary>
		[OperationContract]
		int GetCurrentPageNumber(string strReportUserControlGUID);

		[OperationContract]
		int GetLastPageNumber(string strReportUserControlGUID);

		[OperationContract]
		void SetDisplayToolbar(string strReportUserControlGUID, bool bDisplay);

		[OperationContract]
		bool GetDisplayToolbar(string strReportUserControlGUID);

		/// <summary>
		/// The view type comes from Sage.MINOVIO.Core.Reporting, the same enum the host form's
		/// ToolPanelView uses.
		/// </summary>
		[OperationContract]
		void SetToolPanelView(string strReportUserControlGUID, Sage.MINOVIO.Core.Reporting.ToolPanelViewType eType);

		[OperationContract]
		Sage.MINOVIO.Core.Reporting.ToolPanelViewType GetToolPanelView(string strReportUserControlGUID);

		[OperationContract]
		void SetEnableRefresh(string strReportUserControlGUID, bool bEnable);

		[OperationContract]
		bool GetEnableRefresh(string strReportUserControlGUID);

		[OperationContract]
		void SetEnableToolTips(string strReportUserControlGUID, bool bEnable);

		[OperationContract]
		bool GetEnableToolTips(string strReportUserControlGUID);

		[OperationContract]
		void SetReuseParameterValuesOnRefresh(string strReportUserControlGUID, bool bReuse);

		[OperationContract]
		bool GetReuseParameterValuesOnRefresh(string strReportUserControlGUID);

		[OperationContract]
		void SetShowCopyButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowCopyButton(string strReportUserControlGUID);

		[OperationContract]
		void SetShowGotoPageButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowGotoPageButton(string strReportUserControlGUID);

		[OperationContract]
		void SetShowPageNavigateButtons(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowPageNavigateButtons(string strReportUserControlGUID);

		[OperationContract]
		void SetShowParameterPanelButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowParameterPanelButton(string strReportUserControlGUID);

		[OperationContract]
		void SetShowPrintButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowPrintButton(string strReportUserControlGUID);

		[OperationContract]
		void SetShowTextSearchButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowTextSearchButton(string strReportUserControlGUID);

		[OperationContract]
		void SetShowZoomButton(string strReportUserControlGUID, bool bShow);

		[OperationContract]
		bool GetShowZoomButton(string strReportUserControlGUID);
	}
}
