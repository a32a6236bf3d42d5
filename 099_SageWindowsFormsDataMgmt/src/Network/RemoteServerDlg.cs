using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMgmt.Network
{
	/// <summary>
	/// Asks for the name (or IP address) of the remote server; OK is refused while it is empty.
	/// </summary>
	public class RemoteServerDlg : Form
	{
		private readonly TextBox m_server = new TextBox();

		public RemoteServerDlg()
		{
			Text = "Remote server";
			Label label = new Label { Text = "Server name or IP address:", Dock = DockStyle.Top, AutoSize = true };
			m_server.Dock = DockStyle.Top;
			Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			ok.Click += delegate
			{
				if (GetRemoteServer().Length == 0)
					MessageBox.Show(this, Resources.Login.ServerNameInvalidMsg, Resources.Login.ServerNameInvalidCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					DialogResult = DialogResult.OK;
			};
			Controls.Add(m_server);
			Controls.Add(label);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(300, 110);
			StartPosition = FormStartPosition.CenterScreen;
		}

		public string GetRemoteServer()
		{
			return m_server.Text.Trim();
		}
	}
}
