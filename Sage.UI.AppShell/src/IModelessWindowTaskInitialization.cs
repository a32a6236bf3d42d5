namespace Sage.UI.AppShell
{
	/// <summary>
	/// A form opened by a modeless-window task that wants the shell and the task that opened it.
	/// </summary>
	public interface IModelessWindowTaskInitialization
	{
		void Initialize(IAppShell appshell, ITaskReference task);
	}
}
