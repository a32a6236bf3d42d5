/*
 * Keeps the shell's running task instances in one list, which every member reads or changes under
 * a lock on that list. Register adds an instance and the Unregister methods remove one; each add
 * or remove then raises RegistryChanged, after the lock is released, with the task and whether it
 * came or went. All the Find methods go through FindFirst, where a null task ID or window handle
 * matches any value, and the collection getters return copies taken under the lock.
 */
using System;
using System.Collections;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The shell's registry of running task instances (one per task, process and window). The shell
	/// creates one and hands it out as IActiveTaskRegistryProvider.ActiveTaskRegistry.
	/// </summary>
	public class ActiveTaskRegistry : IActiveTaskRegistry
	{
		private readonly ArrayList _instances = new ArrayList();

		/// <summary>
		/// Raised once for each instance added or removed; it is not raised when no handler is
		/// attached.
		/// </summary>
		public event ActiveTaskRegistryChangedHandler RegistryChanged;

		public int Count
		{
			get { lock (_instances) { return _instances.Count; } }
		}

		/// <summary>The tasks that have at least one running instance.</summary>
		public ICollection RunningTasks
		{
			get
			{
				ArrayList tasks = new ArrayList();
				lock (_instances)
				{
					// Tasks are deduplicated with ArrayList.Contains, so a task with three running
					// instances appears once.
					foreach (TaskInstance instance in _instances)
					{
						if (!tasks.Contains(instance.Task))
						{
							tasks.Add(instance.Task);
						}
					}
				}
				return tasks;
			}
		}

		public ITaskInstance Register(ITask task, int processId)
		{
			TaskInstance instance = new TaskInstance(task, processId);
			lock (_instances)
			{
				_instances.Add(instance);
			}
			OnRegistryChanged(task, true);
			return instance;
		}

		public void Unregister(ITask task, int processId)
		{
			// Only the first matching instance is removed. When none matches, Remove gets null and
			// returns, so nothing changes and no event is raised.
			Remove(Find(task.ID, processId));
		}

		public void Unregister(ITask task, int processId, IntPtr windowHandle)
		{
			Remove(Find(task.ID, processId, windowHandle));
		}

		public void UnregisterAllTaskForProcess(int processId)
		{
			ITaskInstance instance;
			// Find returns the first remaining instance of the process on each pass, so the loop
			// ends once the list holds none for it; each removal raises its own RegistryChanged.
			while ((instance = Find(processId)) != null)
			{
				Remove(instance);
			}
		}

		public ITaskInstance Find(int processId)
		{
			return FindFirst(null, processId, null, false);
		}

		public ITaskInstance Find(string taskId, int processId)
		{
			return FindFirst(taskId, processId, null, false);
		}

		public ITaskInstance Find(string taskId, int processId, IntPtr windowHandle)
		{
			return FindFirst(taskId, processId, windowHandle, false);
		}

		public ITaskInstance FindModal(string taskId, int processId)
		{
			return FindFirst(taskId, processId, null, true);
		}

		public ITaskInstance[] RunningTaskInstances(string taskId)
		{
			ArrayList found = new ArrayList();
			lock (_instances)
			{
				foreach (TaskInstance instance in _instances)
				{
					if (instance.Task.ID == taskId)
					{
						found.Add(instance);
					}
				}
			}
			return (ITaskInstance[])found.ToArray(typeof(ITaskInstance));
		}

		public ITaskInstance[] ModalTaskInstances()
		{
			ArrayList found = new ArrayList();
			lock (_instances)
			{
				foreach (TaskInstance instance in _instances)
				{
					if (instance.IsModal)
					{
						found.Add(instance);
					}
				}
			}
			return (ITaskInstance[])found.ToArray(typeof(ITaskInstance));
		}

		/// <summary>
		/// windowHandle is an object so that null can mean no filter, which an IntPtr can't hold.
		/// Example: Find("T1", 42) passes null and matches any window, while Find("T1", 42,
		/// IntPtr.Zero) matches only instances whose handle is still zero.
		/// </summary>
		private ITaskInstance FindFirst(string taskId, int processId, object windowHandle, bool modalOnly)
		{
			lock (_instances)
			{
				foreach (TaskInstance instance in _instances)
				{
					if (instance.ProcessId == processId
						&& (taskId == null || instance.Task.ID == taskId)
						&& (windowHandle == null || instance.WindowHandle == (IntPtr)windowHandle)
						&& (!modalOnly || instance.IsModal))
					{
						return instance;
					}
				}
			}
			return null;
		}

		private void Remove(ITaskInstance instance)
		{
			if (instance == null)
			{
				return;
			}
			lock (_instances)
			{
				_instances.Remove(instance);
			}
			OnRegistryChanged(instance.Task, false);
		}

		private void OnRegistryChanged(ITask task, bool registering)
		{
			ActiveTaskRegistryChangedHandler handler = RegistryChanged;
			if (handler != null)
			{
				handler(this, new ActiveTaskRegistryChangedArgs(task, registering));
			}
		}

		/// <summary>
		/// One running instance.
		/// </summary>
		private class TaskInstance : ITaskInstance
		{
			private readonly ITask _task;
			private readonly int _processId;

			public TaskInstance(ITask task, int processId)
			{
				_task = task;
				_processId = processId;
				// A new instance has a zero handle, no title and is not modal until those
				// properties are set.
				WindowHandle = IntPtr.Zero;
			}

			public ITask Task
			{
				get { return _task; }
			}

			public int ProcessId
			{
				get { return _processId; }
			}

			public IntPtr WindowHandle { get; set; }

			public string WindowTitle { get; set; }

			public bool IsModal { get; set; }
		}
	}
}
