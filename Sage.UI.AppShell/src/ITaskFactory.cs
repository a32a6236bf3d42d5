namespace Sage.UI.AppShell
{
	/// <summary>
	/// Creates tasks from task XML or from a file.
	/// </summary>
	public interface ITaskFactory
	{
		void Initialize(IAppShell appshell);
		ITask CreateTask(string taskDefinition);
		ITask CreateTaskReference(string taskDefinition);
	}
}
