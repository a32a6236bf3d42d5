using System.Windows.Forms;
using Sage.Installation.StateMachine;
using Sage.Windows.Forms.DataMgmt.Utils;

namespace Sage.Windows.Forms.DataMgmt.Installation
{
	/// <summary>
	/// The window of a running installation, shown on a thread of its own: it lists the progress text that
	/// InstallationGuiWriter writes, and shows the installation's prompts over itself.
	/// </summary>
	public class InstallationDlgEx : Form, IThreadedDlg, IThreadedTextWindow, IThreadedPostDlg
	{
		private readonly TextBox m_progress = new TextBox();

		public InstallationDlgEx(BaseInstallation installation, IInstallationNotifier notifier)
		{
			Text = installation.Name;
			m_progress.Multiline = true;
			m_progress.ReadOnly = true;
			m_progress.ScrollBars = ScrollBars.Vertical;
			m_progress.Dock = DockStyle.Fill;
			m_progress.Text = Resources.Misc.InstallationReportStartedMsg;
			Button close = new Button { Text = "Close", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(m_progress);
			Controls.Add(close);
			ClientSize = new System.Drawing.Size(560, 360);
			StartPosition = FormStartPosition.CenterScreen;
		}

		public Form Form
		{
			get { return this; }
		}

		/// <summary>
		/// The progress text shown.
		/// </summary>
		public string ProgressText
		{
			get { return m_progress.Text; }
		}

		public void AddMessage(string message)
		{
			m_progress.AppendText(System.Environment.NewLine + message);
		}

		public void AppendMessage(string message)
		{
			m_progress.AppendText(message);
		}

		public void ClearMessages()
		{
			m_progress.Clear();
		}

		public void ShowSafeDialog(Form dialog, out DialogResult result)
		{
			result = dialog.ShowDialog(this);
		}

		public void ShowSafeMessageBox(string message, string caption, MessageBoxButtons button, MessageBoxIcon icon, out DialogResult result)
		{
			result = MessageBox.Show(this, message, caption, button, icon);
		}
	}
}
