using System.ComponentModel;
using Sage.AOF;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF
{
	/// <summary>
	/// Base of the agents that extend a data-bound grid. GridReference is set before Activate;
	/// the derived agent does its work in OnActivate.
	/// </summary>
	public abstract class GridAgentBaseSyncfusion : Agent, IRequireGridDataBoundGrid
	{
		private GridDataBoundGrid _gridReference;

		/// <summary>The name the designer gives this agent.</summary>
		public string InstanceName { get; set; }

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public GridDataBoundGrid GridReference
		{
			get { return _gridReference; }
			set { _gridReference = value; }
		}

		/// <summary>The grid's facilities agent, which offers the grid's context menu; null when it has none.</summary>
		protected GridFacilitiesAgent Facilities
		{
			get { return workingSet.GetValue(string.Format(Constants.GridConfiguration, _gridReference.Name)) as GridFacilitiesAgent; }
		}

		/// <summary>Repaints the grid after the agent has changed it.</summary>
		protected void RefreshGrid()
		{
			if (_gridReference != null)
				_gridReference.Refresh();
		}
	}
}
