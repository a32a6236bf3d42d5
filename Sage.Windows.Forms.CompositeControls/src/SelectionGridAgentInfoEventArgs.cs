using Sage.Formatting;
using Sage.Windows.Forms.AOF;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// The agent information a selection grid asks for: besides the agents, how many rows the
	/// user may select and the formatter the grid's agents format values with.
	/// </summary>
	public class SelectionGridAgentInfoEventArgs : AgentInfoSyncfusionEventArgs
	{
		public SelectionGridAgentInfoEventArgs(string controlColumnsName, string requiredColumnsName)
			: base(controlColumnsName, requiredColumnsName)
		{
			RowSelectionMode = RowSelectionModes.SingleSelection;
		}

		public RowSelectionModes RowSelectionMode { get; set; }
		public IStringFormatter StringFormatter { get; set; }
	}
}
