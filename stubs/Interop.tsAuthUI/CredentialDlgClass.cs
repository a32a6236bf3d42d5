// Stand-in for the product's credential dialog COM server (ProgID tsAuthUI.CredentialDlg), which is not
// available here. A small window asks for a user ID and password; OK logs them in to the security
// manager that was set, and the window stays open until the login succeeds or the user cancels.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Interop.tsAuthInterfaces;

namespace Interop.tsAuthUI
{
	[ProgId("tsAuthUI.CredentialDlg")]
	[ClassInterface(ClassInterfaceType.None)]
	public class CredentialDlgClass : ICredentialDlg2
	{
		private ISecurity _security;
		private string _userId = string.Empty;
		private string _password = string.Empty;

		public void SetSecurityManager(ISecurity security)
		{
			_security = security;
		}

		public int Show(int hParent)
		{
			using (Form form = new Form())
			{
				form.Name = "CredentialDlg";
				form.Text = "Log In";
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(300, 130);
				TextBox user = new TextBox { Name = "UserID", Location = new Point(100, 10), Width = 180 };
				TextBox password = new TextBox { Name = "Password", Location = new Point(100, 40), Width = 180, UseSystemPasswordChar = true };
				Label message = new Label { Name = "Message", Location = new Point(10, 70), Size = new Size(280, 20) };
				Button ok = new Button { Name = "OK", Text = "OK", Location = new Point(120, 95) };
				Button cancel = new Button { Name = "Cancel", Text = "Cancel", Location = new Point(205, 95), DialogResult = DialogResult.Cancel };
				form.Controls.AddRange(new Control[] {
					new Label { Text = "User ID:", Location = new Point(10, 13), Width = 85 }, user,
					new Label { Text = "Password:", Location = new Point(10, 43), Width = 85 }, password,
					message, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				ok.Click += delegate
				{
					if (_security != null && _security.Login(user.Text, password.Text) != eLResult.LSEC_SUCCESS)
					{
						message.Text = "The user ID or password is not valid.";
						return;
					}
					form.DialogResult = DialogResult.OK;
				};

				Control owner = Control.FromHandle(new IntPtr(hParent));
				if (form.ShowDialog(owner) != DialogResult.OK)
				{
					return 0;
				}

				_userId = user.Text;
				_password = password.Text;
				return 1;
			}
		}

		public string GetUserID()
		{
			return _userId;
		}

		public string GetPassword()
		{
			return _password;
		}
	}
}
