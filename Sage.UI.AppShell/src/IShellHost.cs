using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The window that hosts the shell.
	/// </summary>
	public interface IShellHost
	{
		ImageList SmallAppImages { get; }
	}
}
