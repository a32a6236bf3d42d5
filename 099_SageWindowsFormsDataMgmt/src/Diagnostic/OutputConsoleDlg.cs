using System.Windows.Forms;
using Sage.Windows.Forms.DataMgmt.Utils;

namespace Sage.Windows.Forms.DataMgmt.Diagnostic
{
	/// <summary>
	/// The diagnostic log window: one line of the list a message, and a Close button.
	/// </summary>
	public class OutputConsoleDlg : Form, IThreadedDlg, IThreadedTextWindow
	{
		private readonly ListBox m_lines = new ListBox();

		public OutputConsoleDlg()
		{
			Button close = new Button();
			close.Text = "Close";
			close.Dock = DockStyle.Bottom;
			close.DialogResult = DialogResult.OK;
			m_lines.Dock = DockStyle.Fill;
			m_lines.HorizontalScrollbar = true;
			Controls.Add(m_lines);
			Controls.Add(close);
			AcceptButton = close;
			ClientSize = new System.Drawing.Size(560, 320);
			StartPosition = FormStartPosition.CenterScreen;
		}

		public Form Form
		{
			get { return this; }
		}

		/// <summary>
		/// The lines listed.
		/// </summary>
		public ListBox.ObjectCollection Lines
		{
			get { return m_lines.Items; }
		}

		public void AddMessage(string message)
		{
			m_lines.Items.Add(message);
		}

		public void AppendMessage(string message)
		{
			if (m_lines.Items.Count == 0)
			{
				m_lines.Items.Add(message);
			}
			else
			{
				m_lines.Items[m_lines.Items.Count - 1] += message;
			}
		}

		public void ClearMessages()
		{
			m_lines.Items.Clear();
		}
	}
}
