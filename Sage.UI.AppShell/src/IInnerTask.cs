namespace Sage.UI.AppShell
{
	/// <summary>
	/// A task that runs on behalf of the reference that wraps it.
	/// </summary>
	public interface IInnerTask
	{
		void Execute(ITaskReference outerTask);
	}
}
