using System;
using Sage.Constants;
using Sage.HubService;

namespace Sage.Windows.Forms.Controls.HubControl
{
	/// <summary>
	/// A task of the configuration hub. The hub gives the task its properties and the state it
	/// recorded for it (InitialState), asks it whether it is to be shown (DisplayTask) and runs it
	/// (InvokeTask); the task reports each new state through UpdateTasksStatus, and the hub records
	/// it under the task's id.
	/// </summary>
	public abstract class TasksBase
	{
		public TaskProperties TaskProperties { get; set; }

		public HubTaskState InitialState { get; set; }

		/// <summary>Raised with each state the task reports.</summary>
		public event EventHandler<TaskStatusEventArgs> UpdateTasksStatus;

		/// <summary>Whether the hub shows the task.</summary>
		public bool DisplayTask()
		{
			return DetermineTaskDisplay();
		}

		/// <summary>Runs the task; true when it succeeded.</summary>
		public bool InvokeTask()
		{
			return OnInvokeTask();
		}

		protected abstract bool DetermineTaskDisplay();

		/// <summary>The task's work. The base does none and counts as run.</summary>
		protected virtual bool OnInvokeTask()
		{
			return true;
		}

		protected void FireUpdateTasksStatus(object sender, TaskStatusEventArgs e)
		{
			EventHandler<TaskStatusEventArgs> handler = UpdateTasksStatus;
			if (handler != null)
				handler(sender, e);
		}
	}
}
