namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// Handles the selection of a row in a data list.
	/// </summary>
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);
}
