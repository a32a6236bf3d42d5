using System;

namespace Sage.Windows.Forms.ELNETIA
{
	/// <summary>
	/// Delegate to handle changing text.
	/// </summary>
	public delegate void ChangeTextEventHandler(object sender, ChangeTextEventArgs e);
}
