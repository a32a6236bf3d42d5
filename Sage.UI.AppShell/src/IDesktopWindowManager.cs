namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's window launcher, published for its clients (AppShellClientActivator). No member
	/// of it is called.
	/// </summary>
	public interface IDesktopWindowManager
	{
	}
}
