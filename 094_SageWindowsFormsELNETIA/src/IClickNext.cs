using System;

namespace Sage.Windows.Forms.ELNETIA
{
	/// <summary>
	/// The consumer of this interface is  a page that will contain the IEnableNavigationButtons
	/// interface. The interface proviedes an event handler for the Next method.
	/// </summary>
	public interface IClickNext
	{
		/// <summary>
		/// Raised by the page when it needs the wizard to move forward as if Next had been clicked.
		/// </summary>
		event EventHandler ClickNext;
	}
}
