/*
 * Event data for Agent.Activated, carrying the working set the agent was activated with.
 */
using System;

namespace Sage.AOF
{
	public class AgentActivatedEventArgs : EventArgs
	{
		private readonly WorkingSet _workingSet;

		public AgentActivatedEventArgs(WorkingSet workingSet)
		{
			_workingSet = workingSet;
		}

		public WorkingSet WorkingSet
		{
			get { return _workingSet; }
		}
	}
}
