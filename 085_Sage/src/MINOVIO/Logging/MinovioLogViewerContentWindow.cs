/*
 * Makes the content window host a borderless MINOVIO log viewer form bound to the app shell, so it
 * sits inside the shell.
 */
using System;
using System.Windows.Forms;
using Sage.Logging.UI;
using Sage.UI.AppShell;

namespace Sage.MINOVIO.Logging {
	[System.CLSCompliant(false)]
	public class MinovioLogViewerContentWindow : LogViewerDmcContentWindow {
		#region Overrides of LogViewerDmcContentWindow

		protected override Form CreateContentWindow() {
			return new MinovioLogViewerDmcForm(AppShell) { FormBorderStyle = FormBorderStyle.None };
		}

		#endregion
	}
}
