/*
 * Shows a report as read-only text under a tool bar whose buttons print, export or refresh the
 * report, or raise EmailPDFButtonClicked. Setting Report stores it and rebuilds the page text
 * through SetReportSource, and RefreshReport asks the report to refresh before rebuilding the text
 * the same way. The page numbers are 0 without a report and 1 with one. The Show…Button and
 * DisplayToolbar properties read and write the visibility of the matching tool bar item or of the
 * tool bar itself.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;

namespace Sage_MINOVIO_Core
{
	/// <summary>
	/// The report viewer: a tool bar (print, export, e-mail as PDF, refresh) over the report's page. The page shows
	/// the report's title, file and parameter values as text; the reports here are one page long.
	/// </summary>
	public class ReportUserControl : UserControl, IReportUserControl
	{
		private readonly ToolStrip _toolbar = new ToolStrip();
		private readonly ToolStripButton _printButton = new ToolStripButton("Print");
		private readonly ToolStripButton _exportButton = new ToolStripButton("Export");
		private readonly ToolStripButton _emailPDFButton = new ToolStripButton("E-mail as PDF");
		private readonly ToolStripButton _refreshButton = new ToolStripButton("Refresh");
		private readonly TextBox _page = new TextBox();
		private IReport _report;

		public ReportUserControl()
		{
			_page.Multiline = true;
			_page.ReadOnly = true;
			_page.ScrollBars = ScrollBars.Both;
			_page.Dock = DockStyle.Fill;
			_toolbar.Dock = DockStyle.Top;
			_toolbar.Items.AddRange(new ToolStripItem[] { _printButton, _exportButton, _emailPDFButton, _refreshButton });
			_printButton.Click += delegate { PrintReport(); };
			_exportButton.Click += delegate { ExportReport(); };
			// The control only raises the event and leaves the sending to its handlers; with no
			// handler, a click does nothing.
			_emailPDFButton.Click += delegate { if (EmailPDFButtonClicked != null) EmailPDFButtonClicked(this, EventArgs.Empty); };
			_refreshButton.Click += delegate { RefreshReport(); };
			// Docked controls are laid out from the last added to the first, so the tool bar,
			// added after the page, takes the top edge first and the page fills the rest.
			Controls.Add(_page);
			Controls.Add(_toolbar);
		}

		/// <summary>Raised after the report was printed from the tool bar.</summary>
		public event EventHandler ReportPrinted;

		public event EventHandler EmailPDFButtonClicked;

		public IReport Report
		{
			get { return _report; }
			set
			{
				_report = value;
				// Every assignment rebuilds the page, so setting null empties it.
				SetReportSource();
			}
		}

		/// <summary>Shows the report's page.</summary>
		public void SetReportSource()
		{
			if (_report == null)
			{
				_page.Text = "";
				return;
			}
			StringBuilder text = new StringBuilder();
			text.AppendLine(_report.ReportTitle).AppendLine(_report.Filename).AppendLine();
			// The title, the file name and a blank line come first, then one line per parameter;
			// for example, a parameter Region with the values North and South gives "Region:
			// North, South".
			foreach (IParameterFieldDefinition parameter in _report.ParameterFieldDefinitions)
				text.AppendLine(parameter.Name + ": " + string.Join(", ", parameter.CurrentValuesAsStrings.ToArray()));
			_page.Text = text.ToString();
		}

		public void PrintReport()
		{
			_report.PrintOut(true);
			// Raised only after PrintOut returns; if PrintOut throws, the event is not raised.
			if (ReportPrinted != null)
				ReportPrinted(this, EventArgs.Empty);
		}

		public void ExportReport()
		{
			_report.Export(true, 0, 0);
		}

		public void RefreshReport()
		{
			_report.Refresh();
			// Rebuilding the text after Refresh lets the page show the parameter values that the
			// refresh left.
			SetReportSource();
		}

		public int CurrentPageNumber
		{
			get { return _report == null ? 0 : 1; }
		}

		public int LastPageNumber
		{
			get { return _report == null ? 0 : 1; }
		}

		public ToolPanelViewType ToolPanelView { get; set; }

		/// <summary>The zoom of the page, in percent.</summary>
		public int ZoomLevel { get; set; } = 100;

		/// <summary>
		/// Available, not Visible, is used because it keeps the value that was set even while the
		/// tool bar or the control is hidden, whereas Visible reads false then.
		/// </summary>
		public bool ShowEmailPDFButton
		{
			get { return _emailPDFButton.Available; }
			set { _emailPDFButton.Available = value; }
		}

		public bool ShowPrintButton
		{
			get { return _printButton.Available; }
			set { _printButton.Available = value; }
		}

		public bool ShowExportButton
		{
			get { return _exportButton.Available; }
			set { _exportButton.Available = value; }
		}

		public bool ShowRefreshButton
		{
			get { return _refreshButton.Available; }
			set { _refreshButton.Available = value; }
		}

		/// <summary>
		/// Control.Visible reads false while the control or any of its parents is hidden, so this
		/// can read false even after it was set to true.
		/// </summary>
		public bool DisplayToolbar
		{
			get { return _toolbar.Visible; }
			set { _toolbar.Visible = value; }
		}

		public bool DisplayBackgroundEdge { get; set; }

		public bool EnableDrillDown { get; set; }

		public bool EnableRefresh { get; set; }

		public bool EnableToolTips { get; set; }

		public bool ReuseParameterValuesOnRefresh { get; set; }

		public bool ShowCloseButton { get; set; }

		public bool ShowCopyButton { get; set; }

		public bool ShowGotoPageButton { get; set; }

		public bool ShowPageNavigateButtons { get; set; }

		public bool ShowParameterPanelButton { get; set; }

		public bool ShowTextSearchButton { get; set; }

		public bool ShowZoomButton { get; set; }
	}
}
