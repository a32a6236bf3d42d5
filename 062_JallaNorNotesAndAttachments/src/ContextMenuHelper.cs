using System.Diagnostics;
using System.Windows.Forms;

namespace JallaNor.NotesAndAttachments
{
	/// <summary>
	/// Shows a context menu for a file at a point on a control. The Windows Explorer shell's own
	/// menu is not available to this program here, so the menu offers the shell's default verb, Open.
	/// </summary>
	public static class ContextMenuHelper
	{
		public static void DisplayExplorerContextMenu(string location, bool showDefaultVerb, Control owner, int x, int y)
		{
			ContextMenuStrip menu = new ContextMenuStrip();
			if (showDefaultVerb)
				menu.Items.Add(Resources.BtnOpen.Replace("&", string.Empty), null, delegate { Process.Start(location); });
			menu.Show(owner, x, y);
		}
	}
}
