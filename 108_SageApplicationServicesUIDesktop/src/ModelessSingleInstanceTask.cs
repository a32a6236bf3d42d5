/*
 * A single-instance task whose target is set, when it is constructed, so that showing it
 * modelessly does not disable the desktop.
 */
using System.Runtime.InteropServices;

using Sage.UI.AppShell;
using Sage.UI.WindowsAPI;

using Sage.Diagnostics;

using Sage.Messaging.Shared;

using Sage.Messaging;

namespace Sage.ApplicationServices.UI.Desktop
{
	[ComVisible(false)]
	public class ModelessSingleInstanceTask:SingleInstanceTask
	{

		public ModelessSingleInstanceTask()
		{
			_target.PreventModelessDisablingDesktop = true;
		}
	}
}
