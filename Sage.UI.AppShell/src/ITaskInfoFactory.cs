namespace Sage.UI.AppShell
{
	/// <summary>
	/// Creates task infos and lists for a task-info provider.
	/// </summary>
	public interface ITaskInfoFactory
	{
		ITaskInfoList CreateList(string name);
		ITaskInfo CreateStaticTaskInfo(string name, int taskID);
		ITaskInfo CreateDynamicTaskInfo(string prefix, string name, int taskID);
		ITaskInfo CreateTaskInfo(string name, int taskID, string securityID);
	}
}
