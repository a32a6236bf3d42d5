/*
 * Builds a fixed dialog with a caption, one text box, and OK and Cancel buttons that close it with
 * DialogResult OK or Cancel; Enter and Esc press them through AcceptButton and CancelButton. URL
 * reads and writes the text box, so a caller can fill it before ShowDialog and read it back
 * afterwards.
 */
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The dialog in which the user types the address of a web link task.
	/// </summary>
	internal class AddWebLinkForm : Form
	{
		private readonly TextBox _url = new TextBox();

		public AddWebLinkForm(IAppShell appshell)
		{
			Text = Strings.WebLink;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new System.Drawing.Size(360, 90);

			Label label = new Label();
			label.Text = Strings.WebAddress;
			label.SetBounds(10, 12, 340, 16);
			_url.SetBounds(10, 30, 340, 20);

			Button ok = new Button();
			ok.Text = "OK";
			ok.DialogResult = DialogResult.OK;
			ok.SetBounds(194, 58, 75, 23);
			Button cancel = new Button();
			cancel.Text = "Cancel";
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(275, 58, 75, 23);

			Controls.AddRange(new Control[] { label, _url, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public string URL
		{
			get { return _url.Text; }
			set { _url.Text = value; }
		}
	}
}
