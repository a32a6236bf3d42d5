namespace Sage.Windows.Forms.FilterAndSearchControls
{
	/// <summary>A filter was saved; filterId names it.</summary>
	internal delegate void FilterUpdatedEventHandler(object sender, string filterId);
}
