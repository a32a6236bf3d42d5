using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Forms;
using Sage.DataMgmtCommon.DbObjs;
using Sage.Installation.StateMachine;

namespace Sage.Windows.Forms.DataMgmt.DataFile
{
	/// <summary>
	/// Chooses the folder of a database's data files: it lists the files, and OK is refused while the folder does
	/// not exist.
	/// </summary>
	public class DbInstallationFolderBrowserDlg : Form
	{
		private readonly TextBox m_path = new TextBox();

		public DbInstallationFolderBrowserDlg(IInstallationNotifier notifier, string initialDataFilesFolderPath, Collection<DatabaseDataFiles> totalDatabaseDataFiles)
		{
			Text = "Database data files folder";
			m_path.Text = initialDataFilesFolderPath;
			m_path.Dock = DockStyle.Top;
			ListBox files = new ListBox { Dock = DockStyle.Fill };
			foreach (DatabaseDataFiles database in totalDatabaseDataFiles)
				foreach (DatabaseFile file in database.DataFiles)
					files.Items.Add(database.Description + ": " + file.Filename);
			Button browse = new Button { Text = "Browse...", Dock = DockStyle.Top };
			browse.Click += delegate
			{
				using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = m_path.Text })
					if (dialog.ShowDialog(this) == DialogResult.OK)
						m_path.Text = dialog.SelectedPath;
			};
			Button ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			ok.Click += delegate
			{
				if (Directory.Exists(GetDataFilesFolderPath()))
					DialogResult = DialogResult.OK;
				else
					notifier.PostSafeMessageBox(Resources.Misc.DataFileBrowserPathInvalidMsg, Resources.Misc.DataFileBrowserPathInvalidCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			};
			Controls.Add(files);
			Controls.Add(browse);
			Controls.Add(m_path);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(420, 260);
			StartPosition = FormStartPosition.CenterScreen;
		}

		public string GetDataFilesFolderPath()
		{
			return m_path.Text.Trim();
		}
	}
}
