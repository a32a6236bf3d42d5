using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// One running instance of a task.
	/// </summary>
	public interface ITaskInstance
	{
		ITask Task { get; }
		int ProcessId { get; }
		IntPtr WindowHandle { get; set; }
		string WindowTitle { get; set; }
		bool IsModal { get; set; }
	}
}
