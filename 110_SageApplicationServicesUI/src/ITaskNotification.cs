using System.Runtime.InteropServices;

namespace Sage.ApplicationServices.UI
{
	/// <summary>
	/// Handed in by a COM caller that wants to know when a task's window closes.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface ITaskNotification
	{
		void TaskClosing();
	}
}
