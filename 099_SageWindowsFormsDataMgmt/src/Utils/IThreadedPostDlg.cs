using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMgmt.Utils
{
	/// <summary>
	/// A threaded dialog that shows the dialogs and message boxes of other threads, on its own thread and over itself.
	/// </summary>
	public interface IThreadedPostDlg
	{
		void ShowSafeDialog(Form dialog, out DialogResult result);

		void ShowSafeMessageBox(string message, string caption, MessageBoxButtons button, MessageBoxIcon icon, out DialogResult result);
	}
}
