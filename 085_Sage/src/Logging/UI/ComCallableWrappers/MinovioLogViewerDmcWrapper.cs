/*
 * Exposes the log viewer form to COM clients as a modeless dialog; the form is built without an
 * app shell, and title, task notification and disposal pass straight to it.
 */
using System;
using System.Runtime.InteropServices;
using Sage.ApplicationServices.UI;

namespace Sage.Logging.UI.ComCallableWrappers {
	[ComVisible(true)]
	[ClassInterface(ClassInterfaceType.None)]
	[Guid("B210A5C2-AC9C-4a33-9967-269C099DD58C")]
	[ProgId("Sage.MINOVIO.LogViewerUI.v1")]
	public sealed class MinovioLogViewerDmcWrapper : IModelessDialogWithNotification, IDisposable {
		public MinovioLogViewerDmcWrapper() {
			_form = new MINOVIO.Logging.MinovioLogViewerDmcForm(null);
		}

		private MINOVIO.Logging.MinovioLogViewerDmcForm _form;

		public void Show() {
			// Raising TopMost only while showing brings the form to the front without keeping it
			// above other windows.
			_form.TopMost = true;
			_form.Show();
			_form.TopMost = false;
		}

		public string TitleBarText {
			set { _form.TitleBarText = value; }
			get { return _form.TitleBarText; }
		}

		public ITaskNotification TaskNotification {
			set { _form.TaskNotification = value; }
			get { return _form.TaskNotification; }
		}

		public void Dispose() {
			_form.Dispose();
			GC.SuppressFinalize(this);
		}
	}
}
