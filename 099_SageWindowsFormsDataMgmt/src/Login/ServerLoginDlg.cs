using System.Globalization;
using System.Windows.Forms;
using Sage.DataMgmtCommon.Connection;
using Sage.DataMgmtCommon.DbObjs;
using Sage.Security.Cryptography;

namespace Sage.Windows.Forms.DataMgmt.Login
{
	/// <summary>
	/// Asks for the SQL server, port, database, login and password of a connection, starting from the login
	/// options' connection; a value the options don't let the user modify is shown read-only. OK is refused
	/// while the server, port or login is not valid.
	/// </summary>
	public class ServerLoginDlg : Form
	{
		private readonly TextBox m_server = new TextBox();
		private readonly TextBox m_port = new TextBox();
		private readonly TextBox m_database = new TextBox();
		private readonly TextBox m_login = new TextBox();
		private readonly TextBox m_password = new TextBox();

		public ServerLoginDlg(LoginOptions loginOptions)
		{
			Text = "Server login";
			ConnectionParams connection = loginOptions.Connection ?? new ConnectionParams();
			m_server.Text = connection.Server;
			m_port.Text = connection.Port == 0 ? string.Empty : connection.Port.ToString(CultureInfo.InvariantCulture);
			m_database.Text = connection.Database;
			m_login.Text = connection.IsLoginDefined ? connection.GetLogin().GetValue() : string.Empty;
			m_password.UseSystemPasswordChar = true;

			m_server.ReadOnly = m_port.ReadOnly = !loginOptions.GetConnectionModificationFlag(ConnectionFlag.Server);
			m_database.ReadOnly = !loginOptions.GetConnectionModificationFlag(ConnectionFlag.Database);
			m_login.ReadOnly = !loginOptions.GetConnectionModificationFlag(ConnectionFlag.Login);
			m_password.ReadOnly = !loginOptions.GetConnectionModificationFlag(ConnectionFlag.Password);

			TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			AddRow(layout, "Server name:", m_server);
			AddRow(layout, "Port:", m_port);
			AddRow(layout, "Database:", m_database);
			AddRow(layout, "Login name:", m_login);
			AddRow(layout, "Password:", m_password);

			Button ok = new Button { Text = "OK" };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Enabled = loginOptions.IsAllowedToCancel };
			ok.Click += delegate { if (IsValid()) DialogResult = DialogResult.OK; };
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			Controls.Add(layout);
			Controls.Add(buttons);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(360, 200);
			StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// The connection typed in; its machine is the server's name before any instance name ("SRV" of "SRV\SAGE").
		/// </summary>
		public ConnectionParams GetConnection()
		{
			ConnectionParams connection = new ConnectionParams();
			connection.Server = m_server.Text.Trim();
			connection.MachineName = connection.Server.Split('\\')[0];
			connection.Port = m_port.Text.Trim().Length == 0 ? 0 : int.Parse(m_port.Text.Trim(), CultureInfo.InvariantCulture);
			connection.Database = m_database.Text.Trim().Length == 0 ? null : m_database.Text.Trim();
			connection.SetLogin(SensitiveStringBuilder.Build(m_login.Text.Trim()));
			connection.SetPassword(SensitiveStringBuilder.Build(m_password.Text));
			return connection;
		}

		private bool IsValid()
		{
			int port;
			if (m_server.Text.Trim().Length == 0)
				return Refuse(Resources.Login.ServerNameInvalidMsg, Resources.Login.ServerNameInvalidCaption, m_server);
			if (m_port.Text.Trim().Length != 0 && (!int.TryParse(m_port.Text.Trim(), NumberStyles.None, CultureInfo.InvariantCulture, out port) || port > 65535))
				return Refuse(Resources.Login.PortInvalidMsg, Resources.Login.PortInvalidCaption, m_port);
			if (m_login.Text.Trim().Length == 0)
				return Refuse(Resources.Login.LoginInvalidMsg, Resources.Login.LoginInvalidCaption, m_login);
			return true;
		}

		private bool Refuse(string message, string caption, Control control)
		{
			MessageBox.Show(this, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			control.Focus();
			return false;
		}

		private static void AddRow(TableLayoutPanel layout, string label, TextBox box)
		{
			box.Dock = DockStyle.Fill;
			layout.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(box);
		}
	}
}
