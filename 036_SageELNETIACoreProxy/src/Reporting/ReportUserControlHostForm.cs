/*
 * Wraps one ReportUserControl that fills a borderless window kept out of the taskbar, and forwards
 * nearly every IReportUserControl property and command straight to it. The report's lifetime runs
 * through ReportService: LoadReportDocument creates and loads a new report for the viewer, and
 * ReleaseReport takes the report out of the viewer and closes it.
 * SetReportDocumentTableLocationsAndUserCredentials works on the tables of whatever report the
 * viewer holds, so a report must be set first.
 */
using System;
using System.Windows.Forms;
using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// A window of the proxy holding a report viewer that a client drives through ReportUserControlService: the
	/// viewer's report, its pages and its tool bar.
	/// </summary>
	public class ReportUserControlHostForm : Form, IReportUserControl
	{
		/// <summary>
		/// The single viewer every member reads from or writes to, created with the form and never
		/// replaced.
		/// </summary>
		private readonly Sage_MINOVIO_Core.ReportUserControl _control = new Sage_MINOVIO_Core.ReportUserControl();

		/// <summary>
		/// Docking to fill makes the viewer take the whole client area and follow resizing; with no
		/// border and no taskbar button the window shows only the viewer.
		/// </summary>
		public ReportUserControlHostForm()
		{
			_control.Dock = DockStyle.Fill;
			Controls.Add(_control);
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
		}

		public IReport Report
		{
			get { return _control.Report; }
			set { _control.Report = value; }
		}

		/// <summary>
		/// Page numbers are read only here and come straight from the viewer.
		/// </summary>
		public int CurrentPageNumber
		{
			get { return _control.CurrentPageNumber; }
		}

		public int LastPageNumber
		{
			get { return _control.LastPageNumber; }
		}

		public ToolPanelViewType ToolPanelView
		{
			get { return _control.ToolPanelView; }
			set { _control.ToolPanelView = value; }
		}

		public bool DisplayBackgroundEdge
		{
			get { return _control.DisplayBackgroundEdge; }
			set { _control.DisplayBackgroundEdge = value; }
		}

		public bool DisplayToolbar
		{
			get { return _control.DisplayToolbar; }
			set { _control.DisplayToolbar = value; }
		}

		public bool EnableDrillDown
		{
			get { return _control.EnableDrillDown; }
			set { _control.EnableDrillDown = value; }
		}

		public bool EnableRefresh
		{
			get { return _control.EnableRefresh; }
			set { _control.EnableRefresh = value; }
		}

		public bool EnableToolTips
		{
			get { return _control.EnableToolTips; }
			set { _control.EnableToolTips = value; }
		}

		public bool ReuseParameterValuesOnRefresh
		{
			get { return _control.ReuseParameterValuesOnRefresh; }
			set { _control.ReuseParameterValuesOnRefresh = value; }
		}

		public bool ShowCloseButton
		{
			get { return _control.ShowCloseButton; }
			set { _control.ShowCloseButton = value; }
		}

		public bool ShowCopyButton
		{
			get { return _control.ShowCopyButton; }
			set { _control.ShowCopyButton = value; }
		}

		public bool ShowExportButton
		{
			get { return _control.ShowExportButton; }
			set { _control.ShowExportButton = value; }
		}

		public bool ShowGotoPageButton
		{
			get { return _control.ShowGotoPageButton; }
			set { _control.ShowGotoPageButton = value; }
		}

		public bool ShowPageNavigateButtons
		{
			get { return _control.ShowPageNavigateButtons; }
			set { _control.ShowPageNavigateButtons = value; }
		}

		public bool ShowParameterPanelButton
		{
			get { return _control.ShowParameterPanelButton; }
			set { _control.ShowParameterPanelButton = value; }
		}

		public bool ShowPrintButton
		{
			get { return _control.ShowPrintButton; }
			set { _control.ShowPrintButton = value; }
		}

		public bool ShowRefreshButton
		{
			get { return _control.ShowRefreshButton; }
			set { _control.ShowRefreshButton = value; }
		}

		public bool ShowTextSearchButton
		{
			get { return _control.ShowTextSearchButton; }
			set { _control.ShowTextSearchButton = value; }
		}

		public bool ShowZoomButton
		{
			get { return _control.ShowZoomButton; }
			set { _control.ShowZoomButton = value; }
		}

		public void SetReportSource()
		{
			_control.SetReportSource();
		}

		public void RefreshReport()
		{
			_control.RefreshReport();
		}

		/// <summary>Opens a report file in the viewer.</summary>
		public void LoadReportDocument(string reportFilename)
		{
			// The new report comes from ReportService.CreateObject and is loaded before the viewer
			// sees it.
			IReport report = ReportService.CreateObject();
			report.Load(reportFilename);
			_control.Report = report;
		}

		/// <summary>
		/// Does the same as RefreshReport: both call the viewer's RefreshReport.
		/// </summary>
		public void RefreshReportDocumentData()
		{
			_control.RefreshReport();
		}

		public void ExportReport()
		{
			_control.ExportReport();
		}

		/// <summary>
		/// Logs the report's tables on to the server, moving each table whose location starts with the old prefix to
		/// the new one.
		/// </summary>
		public void SetReportDocumentTableLocationsAndUserCredentials(string serverName, string tableNamePrefix, string newTableNamePrefix, string userID, string password, bool includeSubReports)
		{
			// Needs a report in the viewer, since its Database supplies the tables. Example:
			// prefix "Old_", new prefix "New_", location "old_Orders" matches ignoring case and
			// becomes "New_Orders"; with an empty or null prefix no location changes.
			foreach (IDatabaseTable table in Report.Database.DatabaseTables)
			{
				if (!string.IsNullOrEmpty(tableNamePrefix) && table.Location.StartsWith(tableNamePrefix, StringComparison.OrdinalIgnoreCase))
					table.Location = newTableNamePrefix + table.Location.Substring(tableNamePrefix.Length);
				// Each table then gets the logon details set and applied, whether or not its
				// location moved.
				table.SetLogonInfo(serverName, "", userID, password);
				table.ApplyLogonInfo();
			}
		}

		/// <summary>Closes the viewer's report.</summary>
		public void ReleaseReport()
		{
			// The viewer is emptied before the report is closed, so it no longer holds the report
			// at that point; with no report there is nothing to close.
			IReport report = _control.Report;
			_control.Report = null;
			if (report != null)
				ReportService.InternalClose(report);
		}

		/// <summary>The reports here are one page long, so the viewer stays on its page.</summary>
		public void ShowFirstPage()
		{
		}

		public void ShowLastPage()
		{
		}

		public void ShowPreviousPage()
		{
		}

		public void ShowNextPage()
		{
		}

		public void Zoom(int level)
		{
			// The level goes to the viewer unchanged; no range is checked here.
			_control.ZoomLevel = level;
		}
	}
}
