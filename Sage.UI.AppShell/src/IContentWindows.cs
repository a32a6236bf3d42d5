namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's content windows.
	/// </summary>
	public interface IContentWindows
	{
		void AddWindow(ITask task, IContentWindow window);
	}
}
