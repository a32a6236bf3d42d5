namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's task bar.
	/// </summary>
	public interface ITaskBar
	{
		ITask StartupTask { get; }
	}
}
