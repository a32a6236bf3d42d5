using System;
using System.ComponentModel;

namespace Sage.AOF
{
	/// <summary>
	/// Base of every agent. Activate keeps the working set for OnActivate, then raises Activated.
	/// An exception from OnActivate goes to the ActivationError handlers; it reaches the caller
	/// unless there are none or none of them marks it handled.
	/// </summary>
	public abstract class Agent : Component, IAgent
	{
		protected WorkingSet workingSet;

		protected Agent()
		{
		}

		public event OnActivateErrorEventHandler ActivationError;
		public event AgentActivatedEventHandler Activated;

		public void Activate(WorkingSet workingSet)
		{
			this.workingSet = workingSet;
			try
			{
				OnActivate();
			}
			catch (Exception e)
			{
				OnAgentErrorEventArgs args = new OnAgentErrorEventArgs(e);
				OnActivateErrorEventHandler handler = ActivationError;
				if (handler != null)
					handler(this, args);
				if (!args.ErrorHandled)
					throw;
				return;
			}
			AgentActivatedEventHandler activated = Activated;
			if (activated != null)
				activated(this, new AgentActivatedEventArgs(workingSet));
		}

		protected abstract void OnActivate();
	}
}
