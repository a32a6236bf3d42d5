using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// A named list of task infos and nested lists.
	/// </summary>
	public interface ITaskInfoList
	{
		string Name { get; }
		void AddItem(ITaskInfo item);
		void AddList(ITaskInfoList list);
		IList TaskList { get; }
	}
}
