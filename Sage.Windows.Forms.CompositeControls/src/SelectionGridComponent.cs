/*
 * Wires a GridDataBoundGrid into a task session. Activate builds the agent list and lets the host
 * change it and the selection settings, then sets up the grid and activates each agent. The grid's
 * KeyDown handler hands a Tab off the grid's first or last cell to the host. The agent list lives
 * in _agentInfo from Activate until Dispose, which disposes each agent that is disposable.
 * GridControl must be set before Activate, since Activate uses the grid without checking it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Windows.Forms.AOF;
using Syncfusion.Windows.Forms.Grid;

namespace Sage.Windows.Forms.CompositeControls
{
	/// <summary>
	/// Makes a data-bound grid a selection grid on a task session. Activate asks the host for the
	/// grid's agents (RequestedInformationForAgents; a GridFacilitiesAgent is offered by default),
	/// sets the grid's row selection mode, puts the host's string formatter into the session, and
	/// hands each agent the grid before activating it on the session. Tab from the grid's last
	/// cell asks the host (NextControlInTabOrder) where the focus goes.
	/// </summary>
	public class SelectionGridComponent : Component
	{
		/// <summary>
		/// These are shared keys: the facilities agent and the host's args get the two column key
		/// names, and the formatter is stored in the session under StringFormatterName.
		/// </summary>
		public const string ControlColumnsName = "ControlColumns";
		public const string RequiredColumnsName = "RequiredColumns";
		public const string StringFormatterName = "StringFormatter";

		private GridDataBoundGrid _grid;
		private SelectionGridAgentInfoEventArgs _agentInfo;

		public SelectionGridComponent()
		{
		}

		public SelectionGridComponent(IContainer container)
		{
			container.Add(this);
		}

		public event EventHandler<SelectionGridAgentInfoEventArgs> RequestedInformationForAgents;
		public event EventHandler<NextControlInTabOrderEventArgs> NextControlInTabOrder;

		public GridDataBoundGrid GridControl
		{
			get { return _grid; }
			set
			{
				// Unhooking the old grid stops its Tab keys from reaching this component after the
				// grid is swapped.
				if (_grid != null)
					_grid.KeyDown -= OnGridKeyDown;
				_grid = value;
				if (_grid != null)
					_grid.KeyDown += OnGridKeyDown;
			}
		}

		[Browsable(false)]
		public TaskSession TaskSession { get; set; }

		public void Activate(TaskSession taskSession)
		{
			TaskSession = taskSession;
			_agentInfo = new SelectionGridAgentInfoEventArgs(ControlColumnsName, RequiredColumnsName);
			GridFacilitiesAgent facilities = new GridFacilitiesAgent();
			facilities.ControlColumns = ControlColumnsName;
			facilities.RequiredColumns = RequiredColumnsName;
			facilities.SelectAll = true;
			_agentInfo.GridAgentCollection.Add(facilities);

			EventHandler<SelectionGridAgentInfoEventArgs> handler = RequestedInformationForAgents;
			if (handler != null)
				handler(this, _agentInfo);

			// Multiple and extended multiple both allow selecting several rows, extended with
			// Shift; None allows no selection; any other mode, single by default, selects one row.
			_grid.AllowSelection = _agentInfo.RowSelectionMode == RowSelectionModes.MultipleSelection || _agentInfo.RowSelectionMode == RowSelectionModes.ExtendedMultipleSelection
				? GridSelectionFlags.Row | GridSelectionFlags.Multiple | GridSelectionFlags.Shift
				: _agentInfo.RowSelectionMode == RowSelectionModes.None ? GridSelectionFlags.None : GridSelectionFlags.Row;
			if (_agentInfo.StringFormatter != null)
				taskSession.SetValue(StringFormatterName, _agentInfo.StringFormatter);

			// Each agent gets the grid before Activate is called on it; agents that are not IAgent
			// only get the grid.
			foreach (IRequireGridDataBoundGrid gridAgent in _agentInfo.GridAgentCollection)
			{
				gridAgent.GridReference = _grid;
				IAgent agent = gridAgent as IAgent;
				if (agent != null)
					agent.Activate(taskSession);
			}
		}

		private void OnGridKeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.Tab || e.Control || e.Alt || NextControlInTabOrder == null)
				return;
			// RowCount and ColCount are the last indexes. Hidden trailing columns are skipped,
			// down to column 1, so a Tab from the last visible column counts as the edge. For
			// example, ColCount 5 with columns 4 and 5 hidden gives lastCol 3.
			int lastRow = _grid.Model.RowCount;
			int lastCol = _grid.Model.ColCount;
			while (lastCol > 1 && _grid.Cols.Hidden[lastCol])
				lastCol--;
			// Shift+Tab leaves from the first cell, with row and column 1 or less. Tab leaves from
			// the last row and the last visible column.
			bool atEdge = e.Shift
				? _grid.CurrentCell.RowIndex <= 1 && _grid.CurrentCell.ColIndex <= 1
				: _grid.CurrentCell.RowIndex >= lastRow && _grid.CurrentCell.ColIndex >= lastCol;
			if (!atEdge)
				return;
			NextControlInTabOrderEventArgs args = new NextControlInTabOrderEventArgs();
			NextControlInTabOrder(this, args);
			// The focus moves on only when the host handled the event and named a parent. It goes
			// forward for Tab and back for Shift+Tab, starting from the host's current control or
			// the grid; otherwise the grid keeps the key.
			if (args.Handled && args.ParentControl != null)
			{
				args.ParentControl.SelectNextControl(args.CurrentControl ?? _grid, !e.Shift, true, true, true);
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Setting GridControl to null unhooks the KeyDown handler.
				GridControl = null;
				if (_agentInfo != null)
				{
					foreach (IRequireGridDataBoundGrid gridAgent in _agentInfo.GridAgentCollection)
					{
						IDisposable disposable = gridAgent as IDisposable;
						if (disposable != null)
							disposable.Dispose();
					}
					_agentInfo = null;
				}
			}
			base.Dispose(disposing);
		}
	}
}
