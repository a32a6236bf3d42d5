namespace Sage.Windows.Forms.SyncfusionExtensions
{
	/// <summary>
	/// Which way a move goes: through the rows of a grid (First, Previous, Next, Last) or on to
	/// another view (Forwards).
	/// </summary>
	public enum NavigationDirection
	{
		First,
		Previous,
		Next,
		Last,
		Forwards
	}
}
