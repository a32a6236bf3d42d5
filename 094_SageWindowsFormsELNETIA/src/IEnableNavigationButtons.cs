using System;

namespace Sage.Windows.Forms.ELNETIA
{
	/// <summary>
	/// The producer of this interface has methods that enable a consumer to 
	/// disable the following and next buttons. The consumer would be a wizard that
	/// contains this interface.
	/// </summary>
	///
	public interface IEnableNavigationButtons
	{
		/// <summary>
		/// Each Disable event has a matching Enable event; a page that raises one is expected to
		/// raise the other to restore the button.
		/// </summary>
		event EventHandler DisableNext;
		event EventHandler EnableNext;
		event EventHandler DisableBack;
		event EventHandler EnableBack;
		event EventHandler DisableCancel;
		event EventHandler EnableCancel;
	}
}
