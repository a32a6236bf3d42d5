namespace Sage.Windows.Forms.FilterAndSearchControls
{
	/// <summary>A filter was deleted; filterId named it.</summary>
	internal delegate void FilterDeletedEventHandler(object sender, string filterId);
}
