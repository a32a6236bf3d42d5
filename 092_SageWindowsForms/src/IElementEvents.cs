namespace Sage.Windows.Forms
{
	/// <summary>
	/// Defines a delegated and the method used to fire the event.
	/// </summary>
	public delegate void ElementStatusChange( object element );

	public interface IElementEvents
	{
		/// <summary>
		/// Raised with the element itself as the argument.
		/// </summary>
		event ElementStatusChange ElementStateChanged;
		void FireElementStateChanged();
	}
}
