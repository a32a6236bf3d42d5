using System;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using Sage.Installation.StateMachine;

namespace Sage.Windows.Forms.DataMgmt.Installation
{
	/// <summary>
	/// The options of a SQL Server Express installation: the administrator login and its password, which starts
	/// as a generated complex password that the user may keep or replace (typed twice).
	/// </summary>
	public class SqlExpressInstallationOptionsDlg : Form
	{
		private const string PasswordCharacters = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789!#$%*+-=?@";
		private readonly TextBox m_password = new TextBox();
		private readonly TextBox m_confirm = new TextBox();
		private readonly IInstallationNotifier m_notifier;

		public SqlExpressInstallationOptionsDlg(string defaultAdminLoginName, IInstallationNotifier notifier)
		{
			m_notifier = notifier;
			Text = "SQL Server Express installation options";
			m_password.Text = m_confirm.Text = GeneratePassword();
			TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
			layout.Controls.Add(new Label { Text = "Administrator login:", AutoSize = true });
			layout.Controls.Add(new TextBox { Text = defaultAdminLoginName, ReadOnly = true, Dock = DockStyle.Fill });
			layout.Controls.Add(new Label { Text = "Password:", AutoSize = true });
			layout.Controls.Add(m_password);
			layout.Controls.Add(new Label { Text = "Confirm password:", AutoSize = true });
			layout.Controls.Add(m_confirm);
			m_password.Dock = m_confirm.Dock = DockStyle.Fill;
			Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			ok.Click += delegate
			{
				if (m_password.Text.Length == 0)
					m_notifier.PostSafeMessageBox(Resources.Password.NewPasswordEmptyMsg, Resources.Password.PasswordInvalidCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else if (m_password.Text != m_confirm.Text)
					m_notifier.PostSafeMessageBox(Resources.Password.ConfirmPasswordsDontMatchMsg, Resources.Password.PasswordInvalidCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
					DialogResult = DialogResult.OK;
			};
			Controls.Add(layout);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(380, 150);
			StartPosition = FormStartPosition.CenterScreen;
		}

		public string GetStrongPassword()
		{
			return m_password.Text;
		}

		/// <summary>
		/// Sixteen random characters with capitals, small letters, digits and symbols.
		/// </summary>
		private static string GeneratePassword()
		{
			byte[] random = new byte[16];
			using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
				generator.GetBytes(random);
			StringBuilder password = new StringBuilder("Aa2!");
			for (int i = 4; i < random.Length; i++)
				password.Append(PasswordCharacters[random[i] % PasswordCharacters.Length]);
			return password.ToString();
		}
	}
}
