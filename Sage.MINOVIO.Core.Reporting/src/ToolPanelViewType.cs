namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// The panel beside a report viewer's page.
	/// </summary>
	public enum ToolPanelViewType
	{
		None,
		GroupTree
	}
}
