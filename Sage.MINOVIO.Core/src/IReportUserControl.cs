using Sage.MINOVIO.Core.Reporting;

namespace Sage.MINOVIO.Core
{
	/// <summary>
	/// A report viewer: the report it shows, its page and the parts of its tool bar that are shown.
	/// </summary>
	public interface IReportUserControl
	{
		IReport Report { get; set; }

		int CurrentPageNumber { get; }

		int LastPageNumber { get; }

		ToolPanelViewType ToolPanelView { get; set; }

		bool DisplayBackgroundEdge { get; set; }

		bool DisplayToolbar { get; set; }

		bool EnableDrillDown { get; set; }

		bool EnableRefresh { get; set; }

		bool EnableToolTips { get; set; }

		bool ReuseParameterValuesOnRefresh { get; set; }

		bool ShowCloseButton { get; set; }

		bool ShowCopyButton { get; set; }

		bool ShowExportButton { get; set; }

		bool ShowGotoPageButton { get; set; }

		bool ShowPageNavigateButtons { get; set; }

		bool ShowParameterPanelButton { get; set; }

		bool ShowPrintButton { get; set; }

		bool ShowRefreshButton { get; set; }

		bool ShowTextSearchButton { get; set; }

		bool ShowZoomButton { get; set; }
	}
}
