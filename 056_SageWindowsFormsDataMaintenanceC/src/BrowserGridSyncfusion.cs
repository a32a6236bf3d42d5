using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Sage.AOF;
using Sage.Data.MetaData;
using Sage.Data.Querying;
using Sage.Formatting;
using Sage.Messaging;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.EntityActions;
using SDG = Syncfusion.Windows.Forms.Grid;
using CompositeControls = Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
	[Obsolete("syncfusion")]
	public sealed class BrowserGridSyncfusion : UserControl
	{
		#region Protected Members

		/// <summary>
		/// Event to Post message into the Grid message queue and have the grid refresh itself
		/// </summary>
		/// <param name="hWnd"></param>
		/// <param name="Msg"></param>
		/// <param name="wParam"></param>
		/// <param name="lParam"></param>
		/// <returns></returns>
		[DllImport("user32.dll")]
		static extern bool PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);

		/// <summary>
		/// Raises the row action performed.
		/// </summary>
		/// <returns></returns>
		private bool RaiseRowActionPerformed()
		{
			if (_lstEntityActions == null)
			{
				return false;
			}

			// Only the first action marked as default is run, even when several carry the flag.
			foreach (EntityAction ea in _lstEntityActions)
			{
				if (ea.DefaultAction)
				{
					return PerformAction(ea);
				}
			}

			return false;
		}

		/// <summary>
		/// Determine if the action needs to be performed or not. Perform only if the Entity Action is available.
		/// </summary>
		/// <param name="ea"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		private bool PerformAction(EntityAction ea)
		{
			// The action runs only when it is available and a host listens. The return value says
			// whether the event was raised.
			if (ea.Action.Available())
			{
				if (ActionPerformed != null)
				{
					ActionPerformed(this, new EntityActionEventArgs(ea));
					return true;
				}
			}

			return false;
		}

		#endregion

		#region Public Events

		[Description("Subscribe to this event if you want to provide the non entity action context menus to be added to the grid.")]
		[Category("Action Toolbar Events")]
		public event EventHandler<ContextMenuInitializationInformationEventArgs> SetCustomContextMenus;

		/// <summary>
		/// Event to request infromation to handle the refresh of data in the gird
		/// </summary>
		public event EventHandler RefreshGridData;

		/// <summary>
		/// Event to request the availability information for the agents that this class uses.
		/// </summary>
		public event EventHandler<SelectionGridAgentInfoEventArgs> RequestInformationForAgents;

		/// <summary>
		/// Event to notify when the action takes place.
		/// </summary>
		[Description("Subscribe to this event to get the notifications about an action which needs to be performed")]
		[Category("Browser Grid Events")]
		public event EventHandler<EntityActionEventArgs> ActionPerformed;

		public event EventHandler<KeyEventArgs> PerformActionOnAccelerator;

		public event EventHandler UpdateActionState;

		[Description("When subscribed, this event will be raised to request the parent control and current control, when the the  tab key is pressed on the grid. If the grid is directly not on the top level control but embedded inside a control inside a control and so on, users will never be able to tab out of the grid, because the way GridReadOnlyAgent handles the key down. Hence this arrangement to get the proper parent and proper control to which the tab will react to.")]
		public event EventHandler<NextControlInTabOrderEventArgs> NextControlInTabOrder;

		#endregion

		#region Public Methods

		/// <summary>
		/// Constructor
		/// </summary>
		public BrowserGridSyncfusion()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up we did in the constructor.
		/// </summary>
		public void Dispose()
		{
			// Both this method and Dispose(bool) call UnregisterEvents, so it may run twice.
			// Removing a handler that is no longer attached has no effect.
			UnregisterEvents();
			base.Dispose();
		}

		/// <summary>
		/// Method for the client to initialize the grid by providing a view and the UOW.
		/// </summary>
		/// <param name="dv"></param>
		/// <param name="taskSession"></param>
		public void InitializeGrid(SortableDataView dv, TaskSession taskSession)
		{
			// The DataSource must be set before InitializeGrid, because width, order and header
			// text all read the bound columns.
			gridBrowser.DataSource = dv;
			_taskSession = taskSession;
			DataView dv2 = dv.UnderlyingDataView;
			// Row changes repaint at once; new rows use the posted-message path in Row_added.
			dv2.Table.RowChanged += Row_changed;
			dv2.Table.TableNewRow += Row_added;
			InitializeGrid();
		}

		private void Row_changed(object sender, DataRowChangeEventArgs e)
		{
			gridBrowser.Invalidate();
			gridBrowser.Refresh();
		}

		private void Row_added(object sender, DataTableNewRowEventArgs e)
		{
			gridBrowser.BeginUpdate();
			// Row_added runs while the new row is still being built, so the repaint is deferred:
			// BeginUpdate suspends painting and the posted message is only handled after the
			// current event finishes. Each BeginUpdate here is paired with exactly one EndUpdate
			// in WndProc, so the message must always be posted after BeginUpdate.
			PostMessage(Handle, WM_REFRESH_GRID, 0, 0);
		}

		protected override void WndProc(ref Message m)
		{
			// Handles the message posted by Row_added. EndUpdate must stay here to balance the
			// BeginUpdate taken there; removing it would leave the grid with painting suspended.
			if (m.Msg == WM_REFRESH_GRID)
			{
				gridBrowser.Invalidate();
				gridBrowser.Refresh();
				gridBrowser.EndUpdate();
			}
			base.WndProc(ref m);
		}

		/// <summary>
		/// Refreshes the grid.
		/// </summary>
		/// <remarks></remarks>
		public void RefreshGrid()
		{
			gridBrowser.Invalidate();
			gridBrowser.Refresh();
			lblStatus.Text = Properties.Resources.TIMESTAMP + DateTime.Now.ToString();
		}

		public void UpdateContextMenus(bool bEnable, EntityAction ea)
		{
			// Does nothing until the facilities agent has activated.
			if (_facilities == null)
			{
				return;
			}
			
			Collection<string> columnCollection = ea.EntityActionColumns;
			foreach (ActionDisplayProperty adp in ea.ActionDisplayProperties)
			{
				if (adp.DisplayMethodType == DisplayMethodType.ContextMenu)
				{
					// Follows the same split as GenerateContextMenuItems, so enabling and
					// disabling reach the same menu entries that were added there.
					if ( columnCollection != null && columnCollection.Count > 0 )
					{
						foreach (string item in columnCollection)
						{
							_facilities.SetEnabledState(item, // column name
														adp.DisplayText, // display text
														bEnable, // action available
														GridSelectionState.AnyRows);
						}
					}
					else
					{
						_facilities.SetEnabledState(adp.DisplayText, bEnable, GridSelectionState.MultipleRows);
						_facilities.SetEnabledState(adp.DisplayText, bEnable, GridSelectionState.SingleRow);
					}
				}
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the grid control, to be used mainly by the control users to extend their functionality.
		/// </summary>
		[Browsable(false)]
		public SDG.GridDataBoundGrid GridControl
		{
			get
			{
				return this.gridBrowser;
			}
		}

		/// <summary>
		/// Get the current view.
		/// </summary>
		[Browsable(false)]
		public DataView GridDataView
		{
			get
			{
				return GridUtility.GetDataTableFromDataSource(gridBrowser).DefaultView;
			}
		}

		/// <summary>
		/// Gets or sets the column configuration.
		/// </summary>
		/// <value>The column configuration.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Collection<ColumnDisplayConfiguration> ColumnConfiguration
		{
			get
			{
				return _lstColConfiguration;
			}
			set
			{
				_lstColConfiguration = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating whether [show totals].
		/// </summary>
		/// <value><c>true</c> if [show totals]; otherwise, <c>false</c>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool Showtotals
		{
			get
			{
				return _bShowtotals;
			}
			set
			{
				_bShowtotals = value;
			}
		}

		/// <summary>
		/// Gets or sets the meta data loader instance.
		/// </summary>
		/// <value>The meta data loader instance.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IMetaDataLoader MetaDataLoaderInstance
		{
			get
			{
				return _metadataLoader;
			}
			set
			{
				_metadataLoader = value;
			}
		}

		/// <summary>
		/// Gets or sets the string formatter that contains the logic for formatting of the different data types. This should be a service provided by the client.
		/// </summary>
		/// <value>The string formatter.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public IStringFormatter StringFormatter
		{
			get
			{
				return _formatter;
			}
			set
			{
				_formatter = value;
			}
		}

		#endregion

		#region Private Methods.

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void InitializeGrid()
		{
			// Order matters here. Handlers are hooked first so that activation events from the
			// components are not missed. Formatting runs before the column order is set, and
			// totals come after that, once the columns are in place.
			RegisterEvents();

			ROGridComponent.Activate(_taskSession);

			// Force the initialization of the metadata.

			InitializeFormatting();

			SetInitialColumnOrder();

			InitializeTotalsAgent();

			RefreshGrid();
		}

		private void SetInitialColumnOrder()
		{
			// Column states go to the session's message board as the default grid configuration,
			// not straight to the grid.
			Collection<ColState> coll = new Collection<ColState>();

			foreach (ColumnDisplayConfiguration cdisplayconfig in _lstColConfiguration)
			{
				ColState cs = new ColState();
				cs.DataName = cdisplayconfig.ColumnName;
				cs.Location = cdisplayconfig.InitialColumnOrder;

				cs.Width = CalculateWidth(cdisplayconfig);

				// Controlled takes precedence over everything else and always hides the column. A
				// required column that is not controlled is never hidden, whatever
				// InitiallyHideColumn says.
				if (cdisplayconfig.IsControlled)
				{
					// Column is controlled, so hide it.
					cs.Hidden = true;
				}
				else
				{
					if (!cdisplayconfig.IsRequired)
					{
						// Not required, so use the info provided by the user of the control.
						cs.Hidden = cdisplayconfig.InitiallyHideColumn;
					}
				}

				coll.Add(cs);
			}

			GridState gs = new GridState();
			gs.Columns = coll;

			// Now send the message with the correct Grid State to set the default configuration.
			_taskSession.MessageBoard().SendMessage(new MessageTypeDescriptor(Sage.Windows.Forms.AOF.Constants.SetDefaultConfiguration).Xml, gs);
		}

		/// <summary>
		/// This method calculates the width of column based on the font and the number of character, who has that column.
		/// After calculation, it compares the width with the current width of the column and uses the max of the two.
		/// This will ensure that no column data will be truncated by having more width than that is acutally needed.
		/// </summary>
		/// <param name="cdc"></param>
		/// <returns></returns>
		private int CalculateWidth(ColumnDisplayConfiguration cdc)
		{
			// Controlled columns are hidden, so they get zero width and are never measured.
			if (cdc.IsControlled)
			{
				return 0;
			}

			int iWidth = 0;

			// Any failure here, including running out of memory, only skips the measurement; the
			// finally block still returns a usable width.
			try
			{
				if ((_metadataLoader != null) && (!String.IsNullOrEmpty(cdc.DataSourceTableName)) && (!string.IsNullOrEmpty(cdc.DataSourceColumnName)))
				{
					IDataField df = _metadataLoader.GetMetaDataField(cdc.DataSourceTableName + "." + cdc.DataSourceColumnName);
					if (df != null)
					{
						// N.B. We are using the same formatter as we are using for getting the grid to fill the grid and here too.
						SDG.GridStyleInfo gsi = gridBrowser.Binder.InternalColumns[cdc.ColumnName].StyleInfo;
						Graphics g = gridBrowser.Model.GetGraphicsProvider().Graphics;
						string s = "";
						// Builds a sample string of DefaultWidth characters that mixes narrow and
						// wide letters, so the measured width sits between the narrowest and
						// widest text the column could hold.
						string[] chars = new string[df.DefaultWidth];

						for (int j = 0; j < df.DefaultWidth; j++)
						{
							chars.SetValue("i", j);
							// The loop variable is advanced twice per pass, so the pattern
							// alternates "i" and "W". For a DefaultWidth of 5 the string becomes
							// "iWiWi"; an odd width ends with a single "i".
							j = j + 1;

							// There is some chance that just a single character is left here. So, we need to put some min len.
							if (j < df.DefaultWidth)
							{
								chars.SetValue("W", j);
							}
						}

						s = string.Join("", chars);
						SizeF sf = g.MeasureString(s, gsi.GdipFont);
						iWidth = Convert.ToInt32(sf.Width);
					}
				}
			}
			catch (OutOfMemoryException oMemEx)
			{
				// Do Nothing. 
				Debug.Assert(true, oMemEx.Message);
			}
			catch (Exception ex)
			{
				// Do nothing
				Debug.Assert(true, ex.Message);
			}
			finally
			{
				// Runs even when measuring fails, so the returned width is never smaller than the
				// width the grid already has for the column. When there is no metadata, the
				// current width is returned unchanged.
				if (iWidth < gridBrowser.Model.ColWidths[cdc.ColumnName])
				{
					iWidth = gridBrowser.Model.ColWidths[cdc.ColumnName];
				}
			}

			return iWidth;
		}

		/// <summary>
		/// Initializes the totals agent.
		/// </summary>
		/// <remarks></remarks>
		private void InitializeTotalsAgent()
		{
			// Totals are wired only when Showtotals is set before InitializeGrid. Changing it
			// afterwards has no effect.
			if (Showtotals)
			{
				_gridTotalsRowAgent = new GridTotalsRowAgent();
				_gridTotalsRowAgent.GridReference = this.gridBrowser;
				foreach (ColumnDisplayConfiguration cdc in _lstColConfiguration)
				{
					GridCalculationBase gcb = cdc.CalculationComponent as GridCalculationBase;
					// Only columns whose calculation component is a GridCalculationBase take part
					// in totals.
					if (gcb != null)
					{
						_gridTotalsRowAgent.ColumnWiseTotalsInfo.Add(cdc.ColumnName, gcb);
					}
				}

				_gridTotalsRowAgent.Activate(_taskSession);
			}
		}

		/// <summary>
		/// Initializes the formatting.
		/// </summary>
		/// <remarks></remarks>
		private void InitializeFormatting()
		{
			// Add the container to the WS.
			_taskSession.SetValue(this.baseCIA.ControlContainer, this.Controls);

			// Raise the message to get the default initialization of all the required message required to init the agent extender properly.
			if (_formatter != null && _metadataLoader != null)
			{
				_taskSession.SetValue(this.baseCIA.FormattingServiceWorkingSetId, _formatter);
				_taskSession.SetValue(this.baseCIA.MetaDataLoaderWorkingSetId, _metadataLoader);
				InitialzeControlExtender();
				this.baseCIA.Activate(_taskSession);
			}

			// Call the Column Configuration to override each column header text.
			OverrideDisplayText();
		}

		/// <summary>
		/// Overrides the display text.
		/// </summary>
		/// <remarks></remarks>
		private void OverrideDisplayText()
		{
			foreach (ColumnDisplayConfiguration cdc in _lstColConfiguration)
			{
				IProvideDisplayText idisplayTextProvider = cdc.DisplayTextProvider;
				if (idisplayTextProvider != null)
				{
					SDG.GridBoundColumn gbc = gridBrowser.Binder.InternalColumns[cdc.ColumnName];
					// Columns that the binder does not know are skipped.
					if (gbc != null)
					{
						idisplayTextProvider.ColumnMappingName = cdc.ColumnName;
						gbc.HeaderText = idisplayTextProvider.GetDisplayText();
					}
				}
			}
		}

		/// <summary>
		/// Initialzes the control extender.
		/// </summary>
		/// <remarks></remarks>
		private void InitialzeControlExtender()
		{
			StringCollection strCollection = new StringCollection();

			foreach (ColumnDisplayConfiguration cdc in _lstColConfiguration)
			{
				if (!string.IsNullOrEmpty(cdc.DataSourceTableName))
				{
					// Each source table appears only once in the comma-separated list given to the
					// control extender.
					if (!strCollection.Contains(cdc.DataSourceTableName))
					{
						strCollection.Add(cdc.DataSourceTableName);
					}
				}
			}

			string[] strArray = new string[strCollection.Count];
			strCollection.CopyTo(strArray, 0);
			string tableNames = String.Join(",", strArray);

			// Activate now.
			this.agentControlExtender.SetSourceTableName(this.GridControl, tableNames);
			_taskSession.SetValue(this.baseCIA.ControlExtender, this.agentControlExtender);
		}

		/// <summary>
		/// Registers the events.
		/// </summary>
		/// <remarks></remarks>
		private void RegisterEvents()
		{
			// Handle Intractions
			gridBrowser.KeyDown += gridBrowser_KeyDown;

			ROGridComponent.RequestedInformationForAgents += OnRequestedInformationForAgents;
			gridBrowser.CellDoubleClick += gridBrowser_CellDoubleClick;
			gridBrowser.CurrentCellMoved += gridBrowser_CurrentCellMoved;
			gridBrowser.Model.SelectionChanged += Model_SelectionChanged;
		}

		/// <summary>
		/// Unregisters the events.
		/// </summary>
		/// <remarks></remarks>
		private void UnregisterEvents()
		{
			// The settings coordinator is asked to save before the handlers are removed. This
			// happens only after InitializeGrid has supplied a session.
			if (_taskSession != null)
			{
				_taskSession.MessageBoard().SendMessage(new MessageTypeDescriptor(Sage.AOF.Constants.RaiseSaveforSettingsCoordinator).Xml, null);
			}

			gridBrowser.KeyDown -= gridBrowser_KeyDown;
			gridBrowser.CellDoubleClick -= gridBrowser_CellDoubleClick;
			gridBrowser.CurrentCellMoved -= gridBrowser_CurrentCellMoved;
			gridBrowser.Model.SelectionChanged -= Model_SelectionChanged;

			if (_facilities != null)
			{
				_facilities.Activated -= new AgentActivatedEventHandler(facAgent_Activated);
			}

			// The table handlers can only be removed while the view is still the DataSource.
			// Replacing the DataSource first would leave them attached to the old table.
			if (this.gridBrowser.DataSource != null && this.gridBrowser.DataSource is SortableDataView)
			{
				SortableDataView sdv = (SortableDataView)this.gridBrowser.DataSource;
				sdv.UnderlyingDataView.Table.RowChanged -= Row_changed;
				sdv.UnderlyingDataView.Table.TableNewRow -= Row_added;
			}
		}

		/// <summary>
		/// Populate the context menu of the main grid
		/// </summary>
		/// <remarks></remarks>
		private void PopulateContextMenu()
		{
			// Menus are built only if a host subscribes to SetCustomContextMenus, because the
			// entity actions come from its event arguments. Without a subscriber _lstEntityActions
			// stays null, and both double-click and Return then do nothing.
			if (_facilities != null && SetCustomContextMenus != null)
			{
				var args = new ContextMenuInitializationInformationEventArgs(new List<CustomContextMenuOption>());
				SetCustomContextMenus(this, args);
				_lstEntityActions = args.RawEntityActionsCollection;

				// N.B. IMP!!! : The way new actions are added in GridFacilitiesAgent is by 
				//				 checking if the menuitem already exists, if so, it deletes them
				//				 and then defines new ones. That is the reason why we are adding
				//				 back all the standard menus described in the new actions user
				//				 control.
				GenerateContextMenuItems();

				// Now Add all the Custom Menu Items.
				CreateCustomContextMenuItems(args.CustomContextMenuOptions);
			}
		}

		/// <summary>
		/// Creates the custom context menu items.
		/// </summary>
		/// <param name="lstOptions">The LST options.</param>
		/// <remarks></remarks>
		private void CreateCustomContextMenuItems(List<CustomContextMenuOption> lstOptions)
		{
			foreach (CustomContextMenuOption option in lstOptions)
			{
				_facilities.AddToMenu(option.DisplayContext, option.CustomMenuItem, option.AddSeparator);
			}
		}

		/// <summary>
		/// Generates the context menu items.
		/// </summary>
		/// <remarks></remarks>
		private void GenerateContextMenuItems()
		{
			foreach (var entityAction in EntityActionMetadataReader.GetSortedEntityActionsPerType(DisplayMethodType.ContextMenu, _lstEntityActions).Values)
			{
				Collection<string> cName = entityAction.EntityActionColumns;
				foreach (ActionDisplayProperty adp in entityAction.ActionDisplayProperties)
				{
					if (adp.DisplayMethodType == DisplayMethodType.ContextMenu)
					{
						// A new MenuItem is made for each display property. The entity action is
						// stored in Tag so OnClickedMenuItem can raise ActionPerformed for it.
						MenuItem cmItem = new MenuItem();
						cmItem.Text = adp.DisplayText;
						cmItem.Tag = entityAction;
						EventHandler eventHandler = new EventHandler(OnClickedMenuItem);
						_EventHandlers[cmItem] = eventHandler;
						cmItem.Click += eventHandler;

						// Actions tied to columns are added once per named column. Actions without
						// columns are added for both the single-row and multiple-row selection
						// states.
						if (cName != null && cName.Count > 0)
						{
							// Column Error does not matter for Left Part of grid.
							foreach (string item in cName)
							{
								_facilities.AddToMenu(item, GridSelectionState.AnyRows, cmItem, adp.AddSeparator, adp.ParentGroup);
							}
						}
						else
						{
							_facilities.AddToMenu(GridSelectionState.MultipleRows, cmItem, adp.AddSeparator, adp.ParentGroup);
							_facilities.AddToMenu(GridSelectionState.SingleRow, cmItem, adp.AddSeparator, adp.ParentGroup);
						}

					}
				}
			}
		}

		/// <summary>
		/// Called when [clicked menu item].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		/// <remarks></remarks>
		private void OnClickedMenuItem(object sender, EventArgs e)
		{
			MenuItem mi = sender as MenuItem;
			if (mi != null && ActionPerformed != null)
			{
				EntityActionEventArgs eaArgs = new EntityActionEventArgs(mi.Tag as EntityAction);
				ActionPerformed(this, eaArgs);
			}
		}


		/// <summary>
		/// Configures the additional columns.
		/// </summary>
		/// <param name="args">The <see cref="Sage.Windows.Forms.CompositeControls.AgentInfoSyncfusionEventArgs"/> instance containing the event data.</param>
		/// <remarks></remarks>
		private void ImplementColumnDisplayConfiguration(AgentInfoSyncfusionEventArgs args)
		{
			StringCollection requiredCols = new StringCollection();
			StringCollection controlledCols = new StringCollection();

			foreach (ColumnDisplayConfiguration cdc in _lstColConfiguration)
			{
				// Check if the availability component exists and then we determine if
				// the column should be controlled by the rules engine.
				if (cdc.AvailabilityComponent != null)
				{
					cdc.AvailabilityComponent.FieldName = cdc.ColumnName;
					cdc.AvailabilityComponent.TableName = cdc.DataTableName;
					// When the rule reports the column as unavailable, the column is forced to
					// controlled and not required. SetInitialColumnOrder and CalculateWidth then
					// hide it and give it zero width. A column is placed in the required list or
					// the controlled list, never both.
					if (!cdc.AvailabilityComponent.Available())
					{
						// Column name is described but the rule has determined that it should
						// be controller and required list should not have this.
						cdc.IsControlled = true;
						cdc.IsRequired = false;
					}
				}

				if (cdc.IsRequired)
				{
					requiredCols.Add(cdc.ColumnName);
				}
				else if (cdc.IsControlled)
				{
					controlledCols.Add(cdc.ColumnName);
				}
			}

			// Both lists are published to the session before the facilities agents below are
			// hooked up.
			_taskSession.SetValue(args.ControlColumnsName, controlledCols);
			_taskSession.SetValue(args.RequiredColumnsName, requiredCols);
		}

		#endregion

		#region Event Delegates

		/// <summary>
		/// Handles the CurrentCellMoved event of the gridBrowser control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Syncfusion.Windows.Forms.Grid.GridCurrentCellMovedEventArgs"/> instance containing the event data.</param>
		void gridBrowser_CurrentCellMoved(object sender, SDG.GridCurrentCellMovedEventArgs e)
		{
			if (UpdateActionState != null)
			{
				UpdateActionState(sender, new EventArgs());
			}
		}

		/// <summary>
		/// Handles the SelectionChanged event of the Model control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Syncfusion.Windows.Forms.Grid.GridSelectionChangedEventArgs"/> instance containing the event data.</param>
		void Model_SelectionChanged(object sender, SDG.GridSelectionChangedEventArgs e)
		{
			// Selections made of whole rows do not raise UpdateActionState here.
			if (!e.Range.IsRows && UpdateActionState != null)
			{
				UpdateActionState(sender, new EventArgs());
			}
		}

		/// <summary>
		/// Handles the CellDoubleClick event of the gridBrowser control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Syncfusion.Windows.Forms.Grid.GridCellClickEventArgs"/> instance containing the event data.</param>
		void gridBrowser_CellDoubleClick(object sender, SDG.GridCellClickEventArgs e)
		{
			// Row 0 is the header row, so header double-clicks never run the default action. When
			// the default action runs, the click is cancelled so the grid takes no further action
			// on it.
			if (e.RowIndex > 0)
			{
				e.Cancel = RaiseRowActionPerformed();
			}
		}

		/// <summary>
		/// Handles the KeyDown event of the gridBrowser control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		void gridBrowser_KeyDown(object sender, KeyEventArgs e)
		{
			switch (e.KeyCode)
			{
				case Keys.Return:
					RaiseRowActionPerformed();
					break;

				case Keys.F5:
					// Refresh Data from the client.
					if (RefreshGridData != null)
					{
						RefreshGridData(this, new EventArgs());
					}

					// F5 is always marked handled, even with no subscriber, so the grid never
					// processes it itself.
					e.Handled = true;
					break;

				// Every key except Return and F5 is passed to the host so it can match action
				// accelerators.
				default:
					// Perform action on the accelerator for this entity action.
					if (PerformActionOnAccelerator != null)
					{
						PerformActionOnAccelerator(sender, e);
					}
					break;
			}
		}

	   /// <summary>
		/// Handles the Activated event of the facAgent control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="Sage.AOF.AgentActivatedEventArgs"/> instance containing the event data.</param>
		/// <remarks></remarks>
		void facAgent_Activated(object sender, AgentActivatedEventArgs e)
		{
			// The facilities agent is looked up by the grid's name, so the key follows
			// gridBrowser.Name. Menus are built only after this assignment, because
			// PopulateContextMenu does nothing while _facilities is null.
			_facilities = _taskSession.GetValue(String.Format(Sage.Windows.Forms.AOF.Constants.GridConfiguration, gridBrowser.Name)) as GridFacilitiesAgent;
			PopulateContextMenu();
		}

		/// <summary>
		/// Called when [requested information for agents].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Sage.Windows.Forms.CompositeControls.SelectionGridAgentInfoEventArgs"/> instance containing the event data.</param>
		/// <remarks></remarks>
		void OnRequestedInformationForAgents(object sender, SelectionGridAgentInfoEventArgs e)
		{
			if (RequestInformationForAgents != null)
			{
				RequestInformationForAgents(sender, e);
			}

			ImplementColumnDisplayConfiguration(e);

			// Only facilities agents are hooked. When one activates, facAgent_Activated fetches
			// the facilities agent from the session and builds the context menus.
			foreach (IRequireGridDataBoundGrid conn in e.GridAgentCollection)
			{
				GridFacilitiesAgent gfa = conn as GridFacilitiesAgent;
				if (gfa != null)
				{
					// Put a breakpoint to debug when the Activation of the Facilities and hence the Context menus occure.
					gfa.Activated += facAgent_Activated;
				}
			}
		}


		/// <summary>
		/// Called when [next control in tab order].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="Sage.Windows.Forms.AOF.NextControlInTabOrderEventArgs"/> instance containing the event data.</param>
		private void OnNextControlInTabOrder(object sender, NextControlInTabOrderEventArgs e)
		{
			if (NextControlInTabOrder != null)
			{
				NextControlInTabOrder(this, e);
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Non Designer Generated Code.
		private TaskSession _taskSession;
		private IMetaDataLoader _metadataLoader;
		private List<EntityAction> _lstEntityActions;
		private GridFacilitiesAgent _facilities;
		private Collection<ColumnDisplayConfiguration> _lstColConfiguration;
		private IStringFormatter _formatter;
		private bool _bShowtotals;
		private GridTotalsRowAgent _gridTotalsRowAgent;

		private SelectionGridComponent ROGridComponent;
		private SDG.GridDataBoundGrid gridBrowser;
		private StatusBar pnlStatus;
		private Label lblStatus;

		/// <summary>
		/// Private window message number shared by Row_added and WndProc. It lies above 0x0400, the
		/// start of the range Windows leaves free for application-defined messages, so it cannot
		/// clash with a system message.
		/// </summary>
		private const uint WM_REFRESH_GRID = 0x1DA9;
		private AgentControlExtender agentControlExtender;
		private BaseControlInitializationAgent baseCIA;
 

		private Dictionary<MenuItem, EventHandler> _EventHandlers = new Dictionary<MenuItem, EventHandler>();
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <remarks></remarks>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				UnregisterEvents();
				if (_gridTotalsRowAgent != null)
				{
					_gridTotalsRowAgent.Dispose();
				}

				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle5 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle6 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle7 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridBaseStyle gridBaseStyle8 = new Syncfusion.Windows.Forms.Grid.GridBaseStyle();
            Syncfusion.Windows.Forms.Grid.GridStyleInfo gridStyleInfo1 = new Syncfusion.Windows.Forms.Grid.GridStyleInfo();
            this.ROGridComponent = new Sage.Windows.Forms.CompositeControls.SelectionGridComponent(this.components);
            this.gridBrowser = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.pnlStatus = new System.Windows.Forms.StatusBar();
            this.lblStatus = new System.Windows.Forms.Label();
            this.baseCIA = new Sage.Windows.Forms.AOF.BaseControlInitializationAgent();
            this.agentControlExtender = new Sage.Windows.Forms.AOF.AgentControlExtender();
            ((System.ComponentModel.ISupportInitialize)(this.gridBrowser)).BeginInit();
            this.pnlStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender)).BeginInit();
            this.SuspendLayout();
            // 
            // ROGridComponent
            // 
            this.ROGridComponent.GridControl = this.gridBrowser;
            this.ROGridComponent.TaskSession = null;
            this.ROGridComponent.NextControlInTabOrder += new System.EventHandler<Sage.Windows.Forms.AOF.NextControlInTabOrderEventArgs>(this.OnNextControlInTabOrder);
            // 
            // gridBrowser
            // 
            this.gridBrowser.AllowDragSelectedCols = true;
            gridBaseStyle5.Name = "Row Header";
            gridBaseStyle5.StyleInfo.BaseStyle = "Header";
            gridBaseStyle5.StyleInfo.CellType = "RowHeaderCell";
            gridBaseStyle5.StyleInfo.Enabled = true;
            gridBaseStyle5.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle6.Name = "Column Header";
            gridBaseStyle6.StyleInfo.AutoSize = false;
            gridBaseStyle6.StyleInfo.BaseStyle = "Header";
            gridBaseStyle6.StyleInfo.CellType = "ColumnHeaderCell";
            gridBaseStyle6.StyleInfo.Enabled = false;
            gridBaseStyle6.StyleInfo.Font.Bold = false;
            gridBaseStyle6.StyleInfo.HorizontalAlignment = Syncfusion.Windows.Forms.Grid.GridHorizontalAlignment.Left;
            gridBaseStyle6.StyleInfo.TextAlign = Syncfusion.Windows.Forms.Grid.GridTextAlign.Left;
            gridBaseStyle7.Name = "Standard";
            gridBaseStyle7.StyleInfo.CheckBoxOptions.CheckedValue = "True";
            gridBaseStyle7.StyleInfo.CheckBoxOptions.UncheckedValue = "False";
            gridBaseStyle7.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Window);
            gridBaseStyle8.Name = "Header";
            gridBaseStyle8.StyleInfo.Borders.Bottom = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle8.StyleInfo.Borders.Left = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle8.StyleInfo.Borders.Right = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle8.StyleInfo.Borders.Top = new Syncfusion.Windows.Forms.Grid.GridBorder(Syncfusion.Windows.Forms.Grid.GridBorderStyle.Solid);
            gridBaseStyle8.StyleInfo.CellType = "Header";
            gridBaseStyle8.StyleInfo.Font.Bold = true;
            gridBaseStyle8.StyleInfo.Interior = new Syncfusion.Drawing.BrushInfo(System.Drawing.SystemColors.Control);
            gridBaseStyle8.StyleInfo.VerticalAlignment = Syncfusion.Windows.Forms.Grid.GridVerticalAlignment.Middle;
            this.gridBrowser.BaseStylesMap.AddRange(new Syncfusion.Windows.Forms.Grid.GridBaseStyle[] {
            gridBaseStyle5,
            gridBaseStyle6,
            gridBaseStyle7,
            gridBaseStyle8});
            this.agentControlExtender.SetColumnName(this.gridBrowser, null);
            this.gridBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridBrowser.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.gridBrowser.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender.SetMappingName(this.gridBrowser, null);
            this.gridBrowser.Name = "gridBrowser";
            this.gridBrowser.OptimizeInsertRemoveCells = true;
            this.gridBrowser.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GlowShemaless;
            this.gridBrowser.Size = new System.Drawing.Size(429, 350);
            this.gridBrowser.SmartSizeBox = false;
            this.gridBrowser.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.RetainSortstates;
            this.agentControlExtender.SetSourceTableName(this.gridBrowser, null);
            this.gridBrowser.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.gridBrowser, null);
            gridStyleInfo1.Font.Bold = false;
            gridStyleInfo1.Font.Facename = "Tahoma";
            gridStyleInfo1.Font.Italic = false;
            gridStyleInfo1.Font.Size = 8.25F;
            gridStyleInfo1.Font.Strikeout = false;
            gridStyleInfo1.Font.Underline = false;
            this.gridBrowser.TableStyle = gridStyleInfo1;
            this.gridBrowser.Text = "gridDataBoundGrid1";
            this.gridBrowser.ThemesEnabled = true;
            this.gridBrowser.UseListChangedEvent = true;
            // 
            // pnlStatus
            // 
            this.agentControlExtender.SetColumnName(this.pnlStatus, null);
            this.pnlStatus.Controls.Add(this.lblStatus);
            this.pnlStatus.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlStatus.Location = new System.Drawing.Point(0, 350);
            this.agentControlExtender.SetMappingName(this.pnlStatus, null);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(429, 17);
            this.agentControlExtender.SetSourceTableName(this.pnlStatus, null);
            this.pnlStatus.TabIndex = 1;
            this.agentControlExtender.SetTableName(this.pnlStatus, null);
            // 
            // lblStatus
            // 
            this.lblStatus.BackColor = System.Drawing.Color.Transparent;
            this.agentControlExtender.SetColumnName(this.lblStatus, null);
            this.lblStatus.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblStatus.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender.SetMappingName(this.lblStatus, null);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(429, 17);
            this.agentControlExtender.SetSourceTableName(this.lblStatus, null);
            this.lblStatus.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.lblStatus, null);
            this.lblStatus.Text = "Time Stamp goes here";
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // baseCIA
            // 
            this.baseCIA.ControlContainer = "DMCControlContainer";
            this.baseCIA.ControlExtender = "DMCControlExtender";
            this.baseCIA.FormattingServiceWorkingSetId = "DMCFormattingService";
            this.baseCIA.InstanceName = "DMCBrowserBaseCIA";
            this.baseCIA.MetaDataLoaderInformationWorkingSetId = "DMCMetaDataLoaderInformation";
            this.baseCIA.MetaDataLoaderWorkingSetId = "DMCMetaDataLoader";
            // 
            // BrowserGridSyncfusion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.agentControlExtender.SetColumnName(this, null);
            this.Controls.Add(this.gridBrowser);
            this.Controls.Add(this.pnlStatus);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.agentControlExtender.SetMappingName(this, null);
            this.Name = "BrowserGrid";
            this.Size = new System.Drawing.Size(429, 367);
            this.agentControlExtender.SetSourceTableName(this, null);
            this.agentControlExtender.SetTableName(this, null);
            ((System.ComponentModel.ISupportInitialize)(this.gridBrowser)).EndInit();
            this.pnlStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
