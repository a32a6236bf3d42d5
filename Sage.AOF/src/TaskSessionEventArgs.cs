/*
 * Event data that hands its listeners one TaskSession, set when the arguments are created.
 */
using System;

namespace Sage.AOF
{
	public class TaskSessionEventArgs : EventArgs
	{
		private readonly TaskSession _taskSession;

		public TaskSessionEventArgs(TaskSession taskSession)
		{
			_taskSession = taskSession;
		}

		public TaskSession TaskSession
		{
			get { return _taskSession; }
		}
	}
}
