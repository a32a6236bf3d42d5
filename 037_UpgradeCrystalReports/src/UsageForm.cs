/*
 * A fixed help window for the program's command line switches: a read-only, multi-line text box
 * fills the form above an OK button that closes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace UpgradeCrystalReports
{
	/// <summary>
	/// Shows the command line switches.
	/// </summary>
	public class UsageForm : Form
	{
		public UsageForm()
		{
			Text = "Upgrade Crystal Reports - Usage";
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(480, 220);
			TextBox usage = new TextBox
			{
				Multiline = true,
				ReadOnly = true,
				Dock = DockStyle.Fill,
				Text = string.Join("\r\n", new[]
				{
					"UpgradeCrystalReports [/u<file or folder>] [/t=N] [/a] [/c] [/s] [/?]",
					"",
					"/u<path>  upgrade the report file, or the reports of the folder, without asking",
					"/t=N      upgrade N reports at once (1 to 99; twice the processors when not given)",
					"/a        show the option to overwrite report files",
					"/c        show Check Reports (load and save each report without overwriting it)",
					"/s        show the search for a text in reports",
					"/?        show this text"
				})
			};
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(usage);
			// Docking lays out the last-added control first, so the Bottom button takes its strip
			// before the Fill text box takes the rest; adding them in the other order would let
			// the text box cover the button.
			Controls.Add(ok);
			// Enter closes the dialog with the button's DialogResult.OK when the form is shown
			// with ShowDialog.
			AcceptButton = ok;
		}
	}
}
