using System;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// The task that was registered (Registering true) or unregistered.
	/// </summary>
	public class ActiveTaskRegistryChangedArgs : EventArgs
	{
		private readonly ITask _task;
		private readonly bool _registering;

		public ActiveTaskRegistryChangedArgs(ITask task, bool registering)
		{
			_task = task;
			_registering = registering;
		}

		public ITask Task
		{
			get { return _task; }
		}

		public bool Registering
		{
			get { return _registering; }
		}
	}
}
