namespace Sage.UI.AppShell
{
	/// <summary>
	/// A task with sub-tasks listed under it.
	/// </summary>
	public interface IParentTask : ITaskElement
	{
		ITask Task { get; }
		ITaskElements SubTasks { get; }
	}
}
