using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMgmt.Installation
{
	/// <summary>
	/// Asks for the installation disc: OK to look for its files again, Cancel to give up.
	/// </summary>
	public class InsertCDDlg : Form
	{
		public InsertCDDlg(StringCollection paths, string pleaseInsertLabel, string descriptionLabel)
		{
			Text = Resources.Misc.CDRom;
			Label pleaseInsert = new Label { Text = pleaseInsertLabel, Dock = DockStyle.Top, AutoSize = true };
			Label description = new Label { Text = descriptionLabel, Dock = DockStyle.Fill };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
			Controls.Add(description);
			Controls.Add(pleaseInsert);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
			ClientSize = new System.Drawing.Size(360, 160);
			StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// True when every path is an existing file or folder.
		/// </summary>
		public static bool CheckFilesExist(StringCollection paths)
		{
			foreach (string path in paths)
			{
				if (!File.Exists(path) && !Directory.Exists(path))
					return false;
			}
			return true;
		}
	}
}
