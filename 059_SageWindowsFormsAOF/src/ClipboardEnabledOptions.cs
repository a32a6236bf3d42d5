namespace Sage.Windows.Forms.AOF
{
	/// <summary>When a clipboard entry of the grid's context menu is enabled.</summary>
	public enum ClipboardEnabledOptions
	{
		/// <summary>While the user can work in the grid: the grid is enabled.</summary>
		WhenFacilitiesIsUserNavigable
	}
}
