// Stand-in for the product's data folder picker COM server (ProgID tsDataFolderUI.DataFolder), which
// is not available here. A small window asks for a company data folder, typed or browsed, and takes
// only a valid one (Interop.tsDataFolder), which it remembers as the last data folder. With the
// accessibility check, a user must have logged in to the security manager
// (tsGoldSecurityManager.SecurityManager) while security is on. A cancelled pick
// sets dlgResult to Cancel and throws, as the COM server's failed call did.
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Interop.tsAuthInterfaces;
using Interop.tsDataFolder;
using Sage.Activation;
using Sage.ApplicationServices.UI;

namespace tsDataFolderUI
{
	[ProgId("tsDataFolderUI.DataFolder")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataFolder : IFolderBrowser2, ISetWindowText
	{
		private const int DialogOK = 1;
		private const int DialogCancel = 2;
		private string _text = "Select Data Folder";

		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		public string SelectDataFolder(int hParent, bool useFastControlFileReads, out int dlgResult)
		{
			return Select(hParent, true, out dlgResult);
		}

		public string SelectDataFolderWithoutAccessibilityCheck(int hParent, bool useFastControlFileReads, out int dlgResult)
		{
			return Select(hParent, false, out dlgResult);
		}

		private string Select(int hParent, bool checkAccess, out int dlgResult)
		{
			IDataFolder dataFolders = new DataFolderClass();
			using (Form form = new Form())
			{
				form.Name = "DataFolderDlg";
				form.Text = _text;
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.StartPosition = FormStartPosition.CenterParent;
				form.ClientSize = new Size(420, 100);
				TextBox folder = new TextBox { Name = "Folder", Location = new Point(10, 10), Width = 310, Text = dataFolders.LastDataFolder };
				Button browse = new Button { Name = "Browse", Text = "Browse...", Location = new Point(330, 8) };
				Label message = new Label { Name = "Message", Location = new Point(10, 40), Size = new Size(400, 20) };
				Button ok = new Button { Name = "OK", Text = "OK", Location = new Point(245, 68) };
				Button cancel = new Button { Name = "Cancel", Text = "Cancel", Location = new Point(330, 68), DialogResult = DialogResult.Cancel };
				form.Controls.AddRange(new Control[] { folder, browse, message, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				browse.Click += delegate
				{
					using (FolderBrowserDialog browser = new FolderBrowserDialog { SelectedPath = folder.Text })
					{
						if (browser.ShowDialog(form) == DialogResult.OK)
						{
							folder.Text = browser.SelectedPath;
						}
					}
				};
				ok.Click += delegate
				{
					if (!dataFolders.ValidDataFolder(folder.Text))
					{
						message.Text = "The folder is not a company data folder.";
					}
					else if (checkAccess && !MayOpenDataFolders())
					{
						message.Text = "Log in before you open a data folder.";
					}
					else
					{
						form.DialogResult = DialogResult.OK;
					}
				};

				if (form.ShowDialog(Control.FromHandle(new IntPtr(hParent))) != DialogResult.OK)
				{
					dlgResult = DialogCancel;
					throw new OperationCanceledException("The data folder selection was cancelled.");
				}

				dlgResult = DialogOK;
				dataFolders.LastDataFolder = folder.Text;
				return folder.Text;
			}
		}

		private static bool MayOpenDataFolders()
		{
			ISecurity security = (ISecurity)TypeFactory.CreateCOMComponent("tsGoldSecurityManager.SecurityManager");
			return !security.IsSecurityEnabled() || security.IsAuthenticated();
		}
	}
}
