using System.Runtime.InteropServices;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// A window that COM clients show modeless, with its title and a notification told when it closes.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IModelessDialogWithNotification
	{
		void Show();

		string TitleBarText { get; set; }

		ITaskNotification TaskNotification { get; set; }
	}
}
