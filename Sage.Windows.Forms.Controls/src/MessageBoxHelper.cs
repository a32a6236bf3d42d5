using System.Windows.Forms;

namespace Sage.Windows.Forms.Controls
{
	/// <summary>
	/// Shows message boxes over their owner, reading right to left when the owner does.
	/// </summary>
	public static class MessageBoxHelper
	{
		public static DialogResult Show(string text)
		{
			return MessageBox.Show(text);
		}

		public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			Control control = owner as Control;
			MessageBoxOptions options = control != null && control.RightToLeft == RightToLeft.Yes
				? MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading
				: 0;
			return MessageBox.Show(owner, text, caption, buttons, icon, MessageBoxDefaultButton.Button1, options);
		}
	}
}
