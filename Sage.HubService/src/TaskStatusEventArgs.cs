using System;
using Sage.Constants;

namespace Sage.HubService
{
	/// <summary>
	/// A hub task's report of its new state, sent to the hub through the task's UpdateTasksStatus
	/// event.
	/// </summary>
	public class TaskStatusEventArgs : EventArgs
	{
		private readonly string _taskId;
		private readonly HubTaskState _state;

		public TaskStatusEventArgs(string taskId, HubTaskState state)
		{
			_taskId = taskId;
			_state = state;
		}

		public string TaskId
		{
			get { return _taskId; }
		}

		public HubTaskState State
		{
			get { return _state; }
		}
	}
}
