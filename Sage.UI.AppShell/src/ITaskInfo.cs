namespace Sage.UI.AppShell
{
	/// <summary>
	/// One task of a dynamic task-info provider.
	/// </summary>
	public interface ITaskInfo
	{
		string TaskName { get; }
		string SecurityID { get; }
		int SolvinorTaskID { get; }
	}
}
