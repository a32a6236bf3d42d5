/*
 * Records running task instances and looks them up by task ID, process ID and, where given, window
 * handle. Each change is announced through RegistryChanged, which carries the task and whether it
 * was registered.
 */
using System;
using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The running task instances: one per task, process and window.
	/// </summary>
	public interface IActiveTaskRegistry
	{
		int Count { get; }
		/// <summary>
		/// This is a non-generic collection, so its items must be cast.
		/// </summary>
		ICollection RunningTasks { get; }
		ITaskInstance Register(ITask task, int processId);
		void Unregister(ITask task, int processId);
		/// <summary>
		/// The window handle picks out one instance when a task and process have several windows.
		/// </summary>
		void Unregister(ITask task, int processId, IntPtr windowHandle);
		void UnregisterAllTaskForProcess(int processId);
		ITaskInstance Find(int processId);
		ITaskInstance Find(string taskId, int processId);
		ITaskInstance Find(string taskId, int processId, IntPtr windowHandle);
		ITaskInstance FindModal(string taskId, int processId);
		ITaskInstance[] RunningTaskInstances(string taskId);
		ITaskInstance[] ModalTaskInstances();
		event ActiveTaskRegistryChangedHandler RegistryChanged;
	}
}
