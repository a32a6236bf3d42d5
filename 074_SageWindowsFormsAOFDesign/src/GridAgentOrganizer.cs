using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Sage.AOF;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.AOF.Design
{
	/// <summary>
	/// Activates a grid's agents in the order of ActivationPipeline. It puts the grid and the
	/// required columns into the working set under the names it is given, hands the grid to each
	/// agent that needs one and activates it on the working set. Unless DelayActivation is set this
	/// happens in EndInit, once the designer code has set the working set; otherwise the host calls
	/// Activate.
	/// </summary>
	[ToolboxItem(true)]
	public class GridAgentOrganizer : Component, ISupportInitialize
	{
		private readonly List<IAgent> _activationPipeline = new List<IAgent>();
		private readonly StringCollection _requiredColumns = new StringCollection();
		private bool _activated;

		public GridAgentOrganizer()
		{
		}

		public GridAgentOrganizer(IContainer container)
		{
			container.Add(this);
		}

		/// <summary>The agents, activated in this order.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public List<IAgent> ActivationPipeline
		{
			get { return _activationPipeline; }
		}

		/// <summary>The grid; when unset, the grid held in the working set under GridName.</summary>
		public GridDataBoundGrid Grid { get; set; }

		/// <summary>The working-set key of the grid.</summary>
		public string GridName { get; set; }

		/// <summary>Columns the user may not hide, put into the working set under RequiredColumnsName.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public StringCollection RequiredColumns
		{
			get { return _requiredColumns; }
		}

		public string RequiredColumnsName { get; set; }

		/// <summary>The working-set key of the columns that the program controls (the agents read it).</summary>
		public string ControlColumnsName { get; set; }

		/// <summary>The working-set key of the settings coordinator that keeps the grid's layout.</summary>
		public string SettingsCoordinatorName { get; set; }

		/// <summary>The settings bucket the grid's layout is kept in.</summary>
		public string BucketName { get; set; }

		/// <summary>When true, EndInit does not activate; the host calls Activate.</summary>
		public bool DelayActivation { get; set; }

		/// <summary>The working set the agents are activated on.</summary>
		[Browsable(false)]
		public WorkingSet workingSet { get; set; }

		/// <summary>Activates the pipeline once.</summary>
		public void Activate()
		{
			if (_activated)
				return;
			GridDataBoundGrid grid = Grid;
			if (grid == null && !string.IsNullOrEmpty(GridName))
				grid = workingSet.GetValue(GridName) as GridDataBoundGrid;
			if (!string.IsNullOrEmpty(GridName) && grid != null)
				workingSet.SetValue(GridName, grid);
			if (!string.IsNullOrEmpty(RequiredColumnsName))
				workingSet.SetValue(RequiredColumnsName, _requiredColumns);

			_activated = true;
			foreach (IAgent agent in _activationPipeline)
			{
				IRequireGridDataBoundGrid needsGrid = agent as IRequireGridDataBoundGrid;
				if (needsGrid != null)
					needsGrid.GridReference = grid;
				agent.Activate(workingSet);
			}
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
			if (!DelayActivation && workingSet != null)
				Activate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (IAgent agent in _activationPipeline)
				{
					IComponent component = agent as IComponent;
					if (component != null)
						component.Dispose();
				}
				_activationPipeline.Clear();
			}
			base.Dispose(disposing);
		}
	}
}
