using System.Runtime.InteropServices;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// A dialog that COM clients show modally with no parent window; Show returns the dialog's result
	/// as a number.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITSModalDialog
	{
		int Show();
	}
}
