using System;
using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMgmt.Utils
{
	internal class FormInvoker
	{
		static private IThreadedDlg m_activeThreadedDlg;
		static private Version m_appVersion;

		static FormInvoker()
		{
			m_appVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
		}

		public static DialogResult PostSafeMessageBox(string message, string caption, MessageBoxButtons button, MessageBoxIcon icon)
		{
			// Clear any earlier result first, so a message box that is never shown on the threaded
			// dialog reports Cancel rather than a stale answer.
			ThreadedFormInvoker.ResetLastDialogResult();
			// While a threaded dialog is up, the box is routed to its UI thread; otherwise it is
			// shown directly on the calling thread.
			if (IsActiveThreadObjValid())
			{
				ThreadedFormInvoker.ShowMessageBox(message, caption, button, icon);
				return ThreadedFormInvoker.LastDialogResult;
			}

			return MessageBox.Show(message, caption, button, icon);	
		}

		internal static DialogResult PostSafeDialog(Form mainForm) 
		{
			ThreadedFormInvoker.ResetLastDialogResult();

			if (mainForm is IThreadedDlg)
			{
				// Show only starts a background thread and returns at once, so OK here means the
				// dialog thread was launched, not that the user confirmed anything.
				if (ThreadedFormInvoker.Show((IThreadedDlg)mainForm))
				{
					m_activeThreadedDlg = (IThreadedDlg)mainForm;
					return DialogResult.OK;
				}
				else
				{
					m_activeThreadedDlg = null;
					return DialogResult.Cancel;
				}
			}
			else
			{
				// A plain form shown while a threaded dialog is active goes through that dialog's
				// thread, and the result is read back from LastDialogResult.
				if (IsActiveThreadObjValid())
				{
					//If the main dlg is at least expcting post dialog handling, use it,
					//otherwise don't block.
					ThreadedFormInvoker.ShowDialog(mainForm);

					return ThreadedFormInvoker.LastDialogResult;
				}

				else return mainForm.ShowDialog();
			}
		}

		internal static bool IsActiveThreadObjValid()
		{
			if (m_activeThreadedDlg == null)
				return false;

			bool isActive = false;
			// The lock is taken on the type object because the state is static.
			lock (typeof(FormInvoker))		//Note: can't use 'this' in a static method.
			{
				if (m_activeThreadedDlg != null)
					isActive = true;
			}
			
			return isActive;
		}

		/// <summary>
		/// Updates the window title, and set up form closing handler.
		/// </summary>
		/// <param name="dlgTitle">The dialog title</param>
		/// <param name="form">The dialog form</param>
		internal static void SetupForm(string dlgTitle, Form form)
		{
			if (form == null)
				return;

			if (m_appVersion != null)
			{
				// Format the title.
				string strTitle = string.Format("{0}, v{1}.{2}", dlgTitle, m_appVersion.Major, m_appVersion.Minor);
				form.Text = strTitle;
			}

			// Add handler for when it closes.
			form.FormClosing +=new FormClosingEventHandler(Form_FormClosing);
		}

		internal static void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			// If this is the currently active threaded dialog, null out reference.
			if (sender == m_activeThreadedDlg)
				m_activeThreadedDlg = null;
		}
	}
}
