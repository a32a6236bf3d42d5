using System;
using System.Collections.ObjectModel;
using Sage.Windows.Forms.AOF;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// Asks the host about a grid's agents before they are activated: the agents to activate on
	/// the grid (the host may add its own), and the working-set keys under which the host puts the
	/// columns the program controls and the columns the user may not hide.
	/// </summary>
	public class AgentInfoSyncfusionEventArgs : EventArgs
	{
		private readonly Collection<IRequireGridDataBoundGrid> _gridAgentCollection = new Collection<IRequireGridDataBoundGrid>();

		public AgentInfoSyncfusionEventArgs(string controlColumnsName, string requiredColumnsName)
		{
			ControlColumnsName = controlColumnsName;
			RequiredColumnsName = requiredColumnsName;
		}

		public Collection<IRequireGridDataBoundGrid> GridAgentCollection
		{
			get { return _gridAgentCollection; }
		}

		public string ControlColumnsName { get; private set; }
		public string RequiredColumnsName { get; private set; }
	}
}
