using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.ObjectModel;
using System.Collections.Generic;

using RowSelectionModes = Sage.Windows.Forms.AOF.RowSelectionModes;

using Sage.AOF;
using Constants = Sage.AOF.Constants;
using Sage.Business.AOF;
using Sage.Formatting;
using Sage.Windows.Forms;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.EntityActions;
using Sage.Windows.Forms.SyncfusionExtensions;
using Sage.Windows.Forms.MenuItemExtensions;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.FilterAndSearchControls;
using Sage.Windows.Forms.DataMaintenanceControl.Properties;
using JallaNor.QueryBuilder;

using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
	#pragma warning disable CS0618
	[Obsolete("syncfusion")]
	public sealed class DataMaintenanceControlFrameSyncfusion : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Members are passed on by name through ToString() to DMCConfiguration,
		/// EntityActionMetadataReader and the filter control, so renaming a member changes the
		/// string those components receive.
		/// </summary>
		public enum ConnectionType
		{
			CoreConnection,
			SystemConnection,			
			CompanyDataFolderConnection,
			CompanyDatabaseConnection,
			UseEntityConnectionType
		}

		/// <summary>
		/// Raised from both action-information handlers with a TaskSessionEventArgs seeded with the
		/// current task session; the session left in the args is what the action receives, and the
		/// sender passed on is the action, not this control.
		/// </summary>
		[Category("Data Browser Events")]
		[Description("Event is raised when an action requires more information in order to 'Perform' the action")]
		public event System.EventHandler<TaskSessionEventArgs> ProvideAdditionalInformationForAction;

		/// <summary>
		/// Raised by GenerateBrowserView each time a grid is built, with the previous and current
		/// configuration names; the handler supplies the task session, the metadata loader and a
		/// formatter, which is used only if none was set before.
		/// </summary>
		[Category("Data Browser Events")]
		[Description("Event is raised when an action requires more information in order to 'Perform' the action")]
		public event System.EventHandler<DMCInitializationEventArgs> RequiredInformationToInitializeDMC;

		/// <summary>
		/// Raised while the toolbar is built, before the Refresh button is appended, so host items
		/// come before it in the list.
		/// </summary>
		[Category("Data Browser Events")]
		[Description("You should Subscribe for this event if they want to add items to the toolbarthat are not part of the Entity Actions and not considered Entity Actions")]
		public event System.EventHandler<ToolStripInitializationInformationEventArgs> SetCustomToolStripItems;

		/// <summary>
		/// Raised before Refresh, Select All and Select None are appended, so host menu options
		/// come first.
		/// </summary>
		[Category("Data Browser Events")]
		[Description("You should subscribe to this event if you want to provide the non entity action context menus to be added to the grid.")]
		public event System.EventHandler<ContextMenuInitializationInformationEventArgs> SetCustomContextMenus;

		/// <summary>
		/// Raised once per raw entity action, after this control has attached its own handlers to
		/// that action.
		/// </summary>
		[Category("Data Browser Events")]
		[Description("This will allow clients to register for any additional events (that are not already registered by DMC) on their IAction implementation and more.Sender object argument will be of type EntityAction, which has all the information related to an EntityActionClients registering for this event will need to cast it to EntityAction.")]
		public event System.EventHandler<EntityActionEventArgs> RegisterAdditionalActionEvents;

		/// <summary>
		/// Raised once per action of the previous configuration when its toolbar is disposed,
		/// pairing with RegisterAdditionalActionEvents.
		/// </summary>
		[Category("Data Browser Events")]
		[Description("Unregister any events that you registered in RegisterAdditionalEvents event")]
		public event System.EventHandler<EntityActionEventArgs> UnRegisterAdditionalActionEvents;

		/// <summary>
		/// After subscribers run, the row selection mode they set is stored and decides which
		/// selection items the context menu offers; without subscribers the stored mode keeps its
		/// previous value.
		/// </summary>
		[Category("Data Browser Events")]
		[Description("This event is raised to give clients a chance to specify some details before grid agents are activatedyou will get more information on the AgentInfoEventArgs about each property on the EventArgs.")]
		public event System.EventHandler<SelectionGridAgentInfoEventArgs> RequestInformationForAgents;

		/// <summary>
		/// If no handler marks the args handled, OnNextControlInTabOrder fills in this control and
		/// the grid itself.
		/// </summary>
		[Description("You should subscribe to this event if your Form/User control hosting the DMC control also hosts any other controls. Proper parent and control values in passed in the event will ensure that the tab keys are process properly ")]
		public event System.EventHandler<NextControlInTabOrderEventArgs> NextControlInTabOrder;

		/// <summary>
		/// A handler's CriteriaDisplayString replaces the computed breadcrumb criteria text
		/// completely.
		/// </summary>
		public event System.EventHandler<CriteriaDisplayEventArgs> CriteriaDisplayOverride;

		/// <summary>
		/// Name given at the public InitializeDMC; ExecuteDrilldown compares against it to know
		/// whether it is leaving the first level and must add a root breadcrumb.
		/// </summary>
		private string _startingDmcName;
		private string _DataMaintenanceName;
		/// <summary>
		/// Name the currently displayed grid was built for; it is null until the first grid exists
		/// and is reported as the previous name to RequiredInformationToInitializeDMC.
		/// </summary>
		private string _oldDataMaintenanceName;
		/// <summary>
		/// Replaced, not reused, whenever the query builder reports refreshed data.
		/// </summary>
		private BrowserGridSyncfusion _browserGrid;
		private SortableDataView _EntityView;
		/// <summary>
		/// The previous configuration is kept so its query builder events can be detached and so
		/// ExecuteDrilldown can read the source level's column layout after switching.
		/// </summary>
		private DMCConfiguration _dmcConfig;
		private DMCConfiguration _olddmcConfig;
		private ActionsToolbar _tseActions;
		private FilterAndSearchControl _ucFilterSearch;

		/// <summary>
		/// These four flags are copied from the configuration in ConfigureDMC and read only by the
		/// header control builders.
		/// </summary>
		private bool _bFilter;
		private bool _bSearch;
		private bool _bNavigation;
		private bool _bBreadcrumbs;

		//Default ConnectionTypes
		private ConnectionType _filterConnectionType = ConnectionType.CompanyDataFolderConnection;
		private ConnectionType _dataConnectionType = ConnectionType.CompanyDataFolderConnection;
		
		/// <summary>
		/// A formatter set through StringFormatter is kept, because GenerateBrowserView fills this
		/// only while it is null; token replacement in ConfigureDMC runs before that, so on the
		/// first load it uses whatever the host set.
		/// </summary>
		private Sage.Formatting.IStringFormatter _formatter = null;
		private Sage.Data.MetaData.IMetaDataLoader _metadataLoader = null;
		private RowSelectionModes _selectionMode;
		/// <summary>
		/// The current configuration's actions; the previous list is kept separately so
		/// UnregisterActionEvents can detach from actions that are no longer shown.
		/// </summary>
		private List<EntityAction> _lstRawEntityActions;
		private List<EntityAction> _lstoldRawEntityActions;
		private TaskSession _taskSession;
		/// <summary>
		/// Set by OnActionPerformed before Perform runs; OnDrillDownActionInvoked uses it to pick
		/// the drill-down jump, so drill-down depends on the action having been performed through
		/// that handler.
		/// </summary>
		private long _currentEar_ea_id;

		/// <summary>
		/// Not initialized, so it starts at the enum's first member, CoreConnection, unless
		/// MetaDataSource is set.
		/// </summary>
		private ConnectionType _metaDataConnectionType;
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// pnlDataView holds the grid, pnlActions the toolbar, pnlFilterSearch the filter control
		/// and pnlNavigation the breadcrumb bar; the dynamic controls are added to these panels at
		/// run time.
		/// </summary>
		private System.Windows.Forms.Panel pnlDataView;
		private GradientPanel pnlMain;
		private System.Windows.Forms.Label lblTitle;
		private GradientPanel pnlHeader;
		private GradientPanel pnlBrowser;
		private Panel pnlDMP;
		private System.Windows.Forms.Panel pnlRightBuffer;
		private System.Windows.Forms.Panel pnlLeftBuffer;
		private System.Windows.Forms.Panel pnlActions;
		private System.Windows.Forms.Panel pnlFilterSearch;
		private System.Windows.Forms.Panel pnlNavigation;
		private NavigationAndBreadcrumbControl uNavigation;

		/// <summary>
		/// Builds only the static layout; nothing is loaded until InitializeDMC is called.
		/// </summary>
		public DataMaintenanceControlFrameSyncfusion()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Setting this does not reconfigure the control; it is read by InitializeDMC and rewritten
		/// by ConfigureDMC when moving to another level.
		/// </summary>
		[Description("Provide name of the data maintenance task that is stored in the configuration metadata table")]
		public string DataMaintenanceName
		{
			get { return _DataMaintenanceName; }
			set { _DataMaintenanceName = value; }
		}

		/// <summary>
		/// Read through ToString() in each ConfigureDMC and GenerateEntityActions call, so a change
		/// takes effect at the next configuration.
		/// </summary>
		[Description("The database connection type. Tells the EntityService to retrieve meta-data from a particular database.")]
		public ConnectionType MetaDataSource
		{
			get { return _metaDataConnectionType; }
			set { _metaDataConnectionType = value; }
		}

		/// <summary>
		/// Read at configuration and again in ExecuteQuery, where its name is handed to the filter
		/// control.
		/// </summary>
		[Description("The database connection type. Tells the Filter component to retrieve filter data from a particular database.")]
		public ConnectionType FilterConnectionType
		{
			get { return _filterConnectionType; }
			set { _filterConnectionType = value; }
		}

		/// <summary>
		/// Read only when a new DMCConfiguration is created, so changing it affects the next
		/// configuration.
		/// </summary>
		[Description("The database connection type. Where the data that is displayed in the grid comes from.")]
		public ConnectionType DataConnectionType
		{
			get { return _dataConnectionType; }
			set { _dataConnectionType = value; }
		}

		/// <summary>
		/// Hidden from the designer; a value set here takes precedence over the formatter offered
		/// by RequiredInformationToInitializeDMC.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IStringFormatter StringFormatter
		{
			get { return _formatter; }
			set { _formatter = value; }
		}

		/// <summary>
		/// Null when the configuration shows neither filter nor search.
		/// </summary>
		public FilterAndSearchControl TheFilterAndSearchControl
		{
			get { return _ucFilterSearch; }
		}
		
		/// <summary>
		/// A null or empty name returns false and changes nothing but the starting name; otherwise
		/// the control is configured and the first query is started, for example name "Customers"
		/// configures that level and returns true.
		/// </summary>
		public bool InitializeDMC()
		{
			_startingDmcName = _DataMaintenanceName;
			if (InitializeDMC(_DataMaintenanceName))
			{
				ExecuteQuery();
				return true;
			}

			return false;
		}
		/// <summary>
		/// Refreshes the browser grid by querying the database and retrieving the latest values
		/// </summary>
		///
		public void RefreshBrowserData()
		{
			// The task session is reattached before every query because the host can hand out a
			// new one each time a grid is built.
			if (_dmcConfig != null)
				_dmcConfig.QueryBuilder.TaskSessionReference = _taskSession;
			// If the query raises EntityRefreshed during this call, GenerateBrowserView has
			// already replaced the grid and the view, so the following lines act on the new ones.
			_dmcConfig.QueryBuilder.ExecuteQuery();
			_browserGrid.GridControl.DataSource = _EntityView;
			_browserGrid.RefreshGrid();
		}

		/// <summary>
		/// Only validates the name and configures; it does not query, so callers can add criteria
		/// first and then call ExecuteQuery.
		/// </summary>
		private bool InitializeDMC(string sDmcName)
		{			
			if ((sDmcName != null) && (sDmcName.Length > 0))
			{
				ConfigureDMC(sDmcName); 
				return true;
			}
			
			return false;
		}

		/// <summary>
		/// Generates raw EntityAction collection based on a DMC
		/// </summary>
		///
		private List<EntityAction> GenerateEntityActions()
		{
			// A new entity service is created from the session held in the WorkingSet on every
			// call, and the metadata connection type is passed by name.
			return EntityActionMetadataReader.GetEntityActions(EntityServiceFactory.Create(new WorkingSet().GetValue<ISession>(Constants.Session) as ISession), _dmcConfig.EntityReferenceId, _metaDataConnectionType.ToString()); // Get the EntityActions for this DMC
		}

		/// <summary>
		/// Generates the browser grid based on SortableDataView
		/// </summary>
		///
		private void GenerateBrowserView(SortableDataView dv)
		{
			// The previous cursor is restored in the finally block, so a failure while building
			// the grid does not leave the wait cursor showing.
			Cursor prevCursor = this.Cursor;
			try
			{
				// Without subscribers the task session, formatter and metadata loader keep their
				// earlier values.
				if (RequiredInformationToInitializeDMC != null)
				{
					DMCInitializationEventArgs args = new DMCInitializationEventArgs(_oldDataMaintenanceName, _DataMaintenanceName);
					RequiredInformationToInitializeDMC(this, args);
					_taskSession = args.TaskSession;
					if (_formatter == null)
						_formatter = args.StringFormatter;
					_metadataLoader = args.MetaDataLoaderInstance;
					// The existing filter control is refreshed so it picks up the session and
					// loader just received.
					if (_ucFilterSearch != null)
						_ucFilterSearch.SetCIAInformation();
				}

				this.Cursor = Cursors.WaitCursor;

				// The new grid is fully configured and bound before it replaces the old one.
				BrowserGridSyncfusion ucBrowseGridSyncfusion = new BrowserGridSyncfusion();
				ucBrowseGridSyncfusion.Dock = DockStyle.Fill;
				ucBrowseGridSyncfusion.Showtotals = _dmcConfig.ShowCalculations;
				// The column layout is derived from the actual columns of the table behind the
				// view, not only from stored configuration.
				ucBrowseGridSyncfusion.ColumnConfiguration = _dmcConfig.GetDynamicColumnDisplayConfigurationCollection(dv.UnderlyingDataView.Table);
				ucBrowseGridSyncfusion.MetaDataLoaderInstance = _metadataLoader;
				ucBrowseGridSyncfusion.StringFormatter = _formatter;

				RegisterGridEvents(ucBrowseGridSyncfusion);
				ucBrowseGridSyncfusion.InitializeGrid(dv, _taskSession);

				// Adding the new grid before DisposeGrid keeps the panel filled; the order matters
				// because DisposeGrid acts on the field, which still refers to the old grid until
				// the assignment below.
				this.pnlDataView.Controls.Add(ucBrowseGridSyncfusion);
				DisposeGrid();

				// Records the name this grid was built for, which the next build reports as the
				// previous name.
				_oldDataMaintenanceName = _DataMaintenanceName;
				_browserGrid = ucBrowseGridSyncfusion;
				_EntityView = dv;
				// Recomputes toolbar and context-menu enabled states against the new grid's
				// selection.
				OnUpdateActionState(this, new EventArgs());
				// activate grid
				_browserGrid.Select();
			}
			finally
			{
				this.Cursor = prevCursor;
			}
		}

		/// <summary>
		/// Replaces custom tokens for entityactions
		/// </summary>
		///
		private void ReplaceCustomStringTokens()
		{
			// Rewrites the display texts in place on the freshly read action list, once per
			// configuration, before the toolbar and menus are built from them.
			foreach (EntityAction iaction in _lstRawEntityActions)
			{
				foreach (ActionDisplayProperty adp in iaction.ActionDisplayProperties)
				{
					adp.DisplayText = StringFormatHelper.ReplaceCustomTokens(adp.DisplayText, _formatter);
					adp.ToolTipBody = StringFormatHelper.ReplaceCustomTokens(adp.ToolTipBody, _formatter);
					adp.ToolTipHeader = StringFormatHelper.ReplaceCustomTokens(adp.ToolTipHeader, _formatter);
					adp.ToolTipFooter = StringFormatHelper.ReplaceCustomTokens(adp.ToolTipFooter, _formatter);
					adp.ParentGroup = StringFormatHelper.ReplaceCustomTokens(adp.ParentGroup, _formatter);
				}
			}
		}

		/// <summary>
		/// Disposes the Grid UserControl
		/// </summary>
		///
		private void DisposeGrid()
		{
			// The field still refers to the disposed grid afterwards; GenerateBrowserView
			// overwrites it right after calling this.
			if (_browserGrid != null)
			{
				UnregisterGridEvents();
				pnlDataView.Controls.Remove(_browserGrid);
				_browserGrid.Dispose();
			}
		}

		/// <summary>
		/// Disposes the actionstoolbar UserControl
		/// </summary>
		///
		private void DisposeActionToolbar()
		{
			// On the first configuration there is no toolbar yet, so the previous action list is
			// not touched.
			if (_tseActions != null)
			{
				// Uses the previous action list, because ConfigureDMC moved the prior list into it
				// before the toolbar is rebuilt.
				UnregisterActionEvents();
				UnregisterActionToolbarEvents();
				pnlActions.Controls.Remove(_tseActions);
				_tseActions.Dispose();
			}
		}

		/// <summary>
		/// Disposes the filter UserControl
		/// </summary>
		///
		private void DisposeFilterControls()
		{
			// Skipped when no filter control exists, for example after a level that showed neither
			// filter nor search.
			if (_ucFilterSearch != null)
			{
				UnregisterFilterAndSearchEvents();
				pnlFilterSearch.Controls.Remove(_ucFilterSearch);
				_ucFilterSearch.Dispose();
			}
		}

		/// <summary>
		/// The host adds its options first; then the action list is passed on and Refresh plus the
		/// selection items are appended. For ExtendedMultipleSelection the menu gets Refresh,
		/// Select All and Select None; for any mode not listed below only Refresh is added.
		/// </summary>
		private void OnSetCustomContextMenus(object sender, ContextMenuInitializationInformationEventArgs e)
		{
			if (SetCustomContextMenus != null)
				SetCustomContextMenus(this, e);

			//Pass in the list of RawEntityActions
			e.RawEntityActionsCollection = _lstRawEntityActions;

			//Add 'RefreshGrid' context menu
			MenuItem refreshImage = new MenuItem(Resources.RefreshButtonText, this.OnRefreshClicked, Shortcut.F5);
			e.CustomContextMenuOptions.Add(new CustomContextMenuOption(refreshImage, GridSelectionState.Default, true));

			//Should Select All menu item be enabled
			//Single or Multiple selection  - Select All enabled
			//None - Select All disabled
			if (_selectionMode == RowSelectionModes.SingleSelection || _selectionMode == RowSelectionModes.MultipleSelection || _selectionMode == RowSelectionModes.ExtendedMultipleSelection)
			{
				MenuItem selectAllMenu = new MenuItem(Resources.SelectAllText, this.OnSelectAll, Shortcut.CtrlA);
				e.CustomContextMenuOptions.Add(new CustomContextMenuOption(selectAllMenu, GridSelectionState.Default, true));
			}

			//SelectNone should be enabled only in case of Extended Selection Mode
			if (_selectionMode == RowSelectionModes.ExtendedMultipleSelection)
			{
				MenuItem selectNoneMenu = new MenuItem(Resources.SelectNoneText, OnSelectNone);
				e.CustomContextMenuOptions.Add(new CustomContextMenuOption(selectNoneMenu, GridSelectionState.Default, false));
			}
		}

		/// <summary>
		/// Does nothing until a grid exists, since both the selection and the context menus come
		/// from it.
		/// </summary>
		private void OnUpdateActionState(object sender, EventArgs e)
		{
			// reset browse menu
			if (_browserGrid == null) return;

			bool bIsmultiSelect = false;
			List<int> lstselectedrowindices = GridUtility.GetSelectedRows(_browserGrid.GridControl);
			// More than one selected row counts as multiple selection; for example three selected
			// rows make actions without MultipleSelection disabled without asking Available().
			if (lstselectedrowindices != null && lstselectedrowindices.Count > 1)
			{
				bIsmultiSelect = true;
			}
			bool bEntityActionApplicable;
			// Actions that do not require a selection are skipped here, so their enabled state is
			// never changed by selection changes.
			foreach (EntityAction rawentityaction in _lstRawEntityActions)
			{
				//If it is marked as not needing to run based on selection, we do not need to do anything here
				if (!rawentityaction.SelectionRequired)
					continue;

				if (bIsmultiSelect && !rawentityaction.MultipleSelection)
				{
					bEntityActionApplicable = false;
				}
				else
				{
					bEntityActionApplicable = rawentityaction.Action.Available();
				}

				foreach (ActionDisplayProperty adp in rawentityaction.ActionDisplayProperties)
				{
					// Each display property is routed by its method type, so an action shown in
					// both places is updated in both.
					if (adp.DisplayMethodType == DisplayMethodType.ToolStrip)
					{
						this._tseActions.UpdateUI(bEntityActionApplicable,rawentityaction);
					}
					else
					{
						this._browserGrid.UpdateContextMenus(bEntityActionApplicable, rawentityaction);
					}
				}
			}
		}
		
		
		/// <summary>
		/// This method sets up information related to the DMC - the information could be from the DB or from code. We have two main calls to ConfigureDMC
		/// During DMC initialization, user will pass in the DMC Name, so we pass that in
		/// When user double clicks on a drilldown, we need to invoke the ConfigureDMC again, but with the destination information
		/// </summary>
		/// 
		private void ConfigureDMC(string sDmcName)
		{
			//Step0a:Keep the current dmc config as the old one
			if (_dmcConfig != null)
				_olddmcConfig = _dmcConfig;

			//Step0b:Keep the current raw entity actions as the old ones
			if (_lstRawEntityActions != null)
				_lstoldRawEntityActions = _lstRawEntityActions;

			//Step 1: Populate the _dmcConfig with all the related informaiton
			_dmcConfig = new DMCConfiguration(sDmcName, _metaDataConnectionType.ToString(), _filterConnectionType.ToString(), _dataConnectionType.ToString());
			
			// The header builders called below read these flags, so they must be set before
			// InitializeHeaderControls.
			_bNavigation = _dmcConfig.ShowNavigation;
			_bBreadcrumbs = _dmcConfig.ShowBreadCrumbs;
			_bFilter = _dmcConfig.ShowFilter;
			_bSearch = _dmcConfig.ShowSearch;						
			//Step 2: Generate Raw EntityActions object
			_lstRawEntityActions = GenerateEntityActions();

			//Step 3: Replace Custom String Tokens with the right stuff
			ReplaceCustomStringTokens();
			
			// Subscribes to the new configuration's query builder; the old one is detached further
			// down once the new wiring is complete.
			RegisterQBEvents();
 			// Rebuilding the toolbar disposes the old one, which detaches this control from the
 			// previous action list; the new list is subscribed on the next line.
 			InitializeHeaderControls();
			RegisterEntityActionEvents();
			
			// An empty title only hides the label; its text keeps its earlier value, and
			// BuildJumpCriteria uses that text for breadcrumbs.
			if (String.IsNullOrEmpty(_dmcConfig.WindowTitle))
				this.lblTitle.Visible = false;
			else
			{
				this.lblTitle.Text = _dmcConfig.WindowTitle;
				this.lblTitle.Visible = true;
			}

			// Only on a reconfiguration: the name is updated to the new level, and the previous
			// configuration's query builder handlers are detached before it is disposed.
			if (_olddmcConfig != null)
			{
				DataMaintenanceName = sDmcName;
				UnregisterQBEvents();
				_olddmcConfig.Dispose();
			}
		}

		/// <summary>
		/// Toolbar, filter controls and navigation bar are rebuilt or toggled in that order on
		/// every configuration.
		/// </summary>
		private void InitializeHeaderControls()
		{
			CreateActionsToolbar();
			CreateFilterAndSearchControls();
			ShowHideNavigationControls();
		}

		/// <summary>
		/// The toolbar is created fresh for each configuration and replaces the previous one in
		/// pnlActions.
		/// </summary>
		private void CreateActionsToolbar()
		{
			ActionsToolbar ucActions = new ActionsToolbar();
			ucActions.Dock = DockStyle.Fill;
			ucActions.Name = "tseActions";
			ucActions.TabIndex = 4;

			// Subscribed before CreateUIElementsFromActions runs, so the handler is in place if
			// that call raises it.
			ucActions.SetCustomToolStripItems += this.OnSetCustomToolStripItems;
			ucActions.CreateUIElementsFromActions();
			RegisterActionToolbarEvents(ucActions);
			// The new toolbar is added before the old one is disposed, and the field is switched
			// only afterwards, because DisposeActionToolbar acts on the field.
			this.pnlActions.Controls.Add(ucActions);
			DisposeActionToolbar();
			_tseActions = ucActions;
		}

		void CreateFilterAndSearchControls()
		{
			// With both filter and search off the old control is disposed, the field is cleared
			// and the panel is hidden.
			if ((!_bFilter) && (!_bSearch))
			{
				pnlFilterSearch.Visible = false;
				DisposeFilterControls();
				_ucFilterSearch = null;
				return;
			}

			FilterAndSearchControl ucFilterSearch = new FilterAndSearchControl();
			ucFilterSearch.BackColor = System.Drawing.Color.Transparent;
			ucFilterSearch.Dock = DockStyle.Fill;
			ucFilterSearch.Name = "ucFilterSearch";
			ucFilterSearch.TabIndex = 1;
			RegisterFilterAndSearchEvents(ucFilterSearch);
			
			ucFilterSearch.ShowFilter = _bFilter;
			ucFilterSearch.ShowSearch = _bSearch;
			this.pnlFilterSearch.Controls.Add(ucFilterSearch);
			// Same replace-then-dispose order as the toolbar: DisposeFilterControls still sees the
			// old control through the field.
			DisposeFilterControls();
			_ucFilterSearch = ucFilterSearch;
			pnlFilterSearch.Visible = true;
		}

		void ShowHideNavigationControls()
		{
			// The navigation control itself is kept; only the panel visibility and which parts
			// show change.
			if ((!_bNavigation) && (!_bBreadcrumbs))
			{
				this.pnlNavigation.Visible = false;
				return;
			}

			this.uNavigation.ShowBreadCrumbs = _bBreadcrumbs;
			this.uNavigation.ShowNavigationButtons = _bNavigation;
			pnlNavigation.Visible = true;
		}

		/// <summary>
		/// Create a 'RefreshGrid' toolstrip button on the grid's ActionsToolbar
		/// </summary>
		///
		private void CreateRefreshButton(ToolStripInitializationInformationEventArgs e)
		{
			// The button's click runs RefreshBrowserData through OnRefreshClicked, as does the F5
			// context menu item.
			ToolStripButton refreshButton = new ToolStripButton();
			refreshButton.Name = "RefreshGrid";
			refreshButton.Text = Resources.RefreshButtonText;
			refreshButton.AutoToolTip = false;
			refreshButton.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
			refreshButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			refreshButton.Image = Resources.Refresh;
			e.CustomToolStripItems.Add(refreshButton);
			refreshButton.Click += this.OnRefreshClicked;
		}

		/// <summary>
		/// Registers for events that the grid supports (and browser grid is listening to)
		/// </summary>
		///
		private void RegisterGridEvents(BrowserGridSyncfusion grid)
		{
			// These handlers connect grid events to this control's action, refresh, menu,
			// accelerator and tab-order logic.
			grid.RequestInformationForAgents += this.OnRequestInformationForAgents;
			grid.RefreshGridData += this.OnRefreshClicked;
			grid.ActionPerformed += this.OnActionPerformed;
			grid.SetCustomContextMenus += this.OnSetCustomContextMenus;
			grid.UpdateActionState += this.OnUpdateActionState;
			grid.PerformActionOnAccelerator+=this.OnPerformActionOnAccelerator;
			grid.NextControlInTabOrder += this.OnNextControlInTabOrder;
		}

		/// <summary>
		/// Unregisters for events that the grid supports (and browser grid is listening to)
		/// </summary>
		///
		private void UnregisterGridEvents()
		{
			// Called from DisposeGrid while the field still refers to the old grid.
			_browserGrid.RequestInformationForAgents -= this.OnRequestInformationForAgents;
			_browserGrid.RefreshGridData -= this.OnRefreshClicked;
			_browserGrid.ActionPerformed -= this.OnActionPerformed;
			_browserGrid.SetCustomContextMenus -= this.OnSetCustomContextMenus;
			_browserGrid.UpdateActionState -= this.OnUpdateActionState;
		}

		/// <summary>
		/// Register to listen to events on the Query Builder component that the DMC is interested in
		/// </summary>
		///
		private void RegisterQBEvents()
		{
			// EntityRefreshed drives the grid rebuild; ProvideSearchableColumns feeds the basic
			// search.
			_dmcConfig.QueryBuilder.EntityRefreshed += this.QueryBuilder_EntityRefreshed;
			_dmcConfig.QueryBuilder.ProvideSearchableColumns += this.OnProvideSearchableColumns;
		}

		private void UnregisterQBEvents()
		{
			// Acts on the previous configuration, so it may only run after ConfigureDMC has moved
			// the old configuration into that field.
			_olddmcConfig.QueryBuilder.EntityRefreshed -= this.QueryBuilder_EntityRefreshed;
			_olddmcConfig.QueryBuilder.ProvideSearchableColumns -= this.OnProvideSearchableColumns;
		}


		/// <summary>
		/// Register Events for ActionsToolbar
		/// </summary>
		///
		private void RegisterActionToolbarEvents(ActionsToolbar tseActions)
		{
			// Toolbar clicks go through the same OnActionPerformed path as grid actions.
			tseActions.ActionPerformed += this.OnActionPerformed;
		}

		/// <summary>
		/// Unregister Events for ActionsToolbar
		/// </summary>
		///
		private void UnregisterActionToolbarEvents()
		{
			// Called from DisposeActionToolbar while the field still refers to the old toolbar.
			_tseActions.ActionPerformed -= this.OnActionPerformed;
		}

		/// <summary>
		/// Register to listen to IActionEvents and IActionDataEvents
		/// </summary>
		///
		private void RegisterEntityActionEvents()
		{
			// Each action is checked separately for the three optional interfaces, so an action
			// may get any combination of these handlers.
			foreach(EntityAction rawentityaction in _lstRawEntityActions)
			{
				IActionEvents objEvents = rawentityaction.Action as IActionEvents;
				if (objEvents != null)
				{
					objEvents.UpdateData += this.OnUpdateData;
					objEvents.InformationRequiredForAction += this.OnInformationRequiredForAction;
					objEvents.InformationRequiredtoCheckActionAvailability += this.OnInformationRequiredtoCheckActionAvailability;
				}

				IActionDataEvents objDataEvents = rawentityaction.Action as IActionDataEvents;
				if (objDataEvents != null)
				{
					objDataEvents.RowSelectionChanged += this.OnRowSelectionChanged;
					objDataEvents.QueryRowPosition += this.OnQueryRowPosition;
					objDataEvents.RefreshData += this.OnRefreshData;
				}

				INotifyDrillDownAction objDrillDown = rawentityaction.Action as INotifyDrillDownAction;
				if (objDrillDown != null)
				{
					objDrillDown.DrillDownActionInvoked += this.OnDrillDownActionInvoked;
				}

				if (RegisterAdditionalActionEvents != null)
				{
					RegisterAdditionalActionEvents(this, new EntityActionEventArgs(rawentityaction));
				}
			}
		}

		/// <summary>
		/// Unregister to listen to IActionEvents and IActionDataEvents
		/// </summary>
		///
		private void UnregisterActionEvents()
		{
			// Mirrors RegisterEntityActionEvents for the previous configuration's actions.
			foreach(EntityAction rawentityaction in _lstoldRawEntityActions)
			{
				IActionEvents objEvents = rawentityaction.Action as IActionEvents;
				if (objEvents != null)
				{
					objEvents.UpdateData -= this.OnUpdateData;
					objEvents.InformationRequiredForAction -= this.OnInformationRequiredForAction;
					objEvents.InformationRequiredtoCheckActionAvailability -= this.OnInformationRequiredtoCheckActionAvailability;
				}

				IActionDataEvents objDataEvents = rawentityaction.Action as IActionDataEvents;
				if (objDataEvents != null)
				{
					objDataEvents.RowSelectionChanged -= this.OnRowSelectionChanged;
					objDataEvents.QueryRowPosition -= this.OnQueryRowPosition;
					objDataEvents.RefreshData -= this.OnRefreshData;
				}

				INotifyDrillDownAction objDrillDown = rawentityaction.Action as INotifyDrillDownAction;
				if (objDrillDown != null)
				{
					objDrillDown.DrillDownActionInvoked -= this.OnDrillDownActionInvoked;
				}

				if (UnRegisterAdditionalActionEvents != null)
				{
					UnRegisterAdditionalActionEvents(this, new EntityActionEventArgs(rawentityaction));
				}
			}
		}

		/// <summary>
		/// Registers for events that the filter and search controls support (and Data Maintenance Frame is listening to)
		/// </summary>
		///
		private void RegisterFilterAndSearchEvents(FilterAndSearchControl ucFilterSearch)
		{
			// The filter control asks for its query builder, filter name and session through these
			// events rather than receiving them up front.
			ucFilterSearch.InitializationInformationRequested += this.ucFilterSearch_InitializationInformationRequested;
			ucFilterSearch.CIAInformationRequested += this.ucFilterSearch_CIAInformationRequested;
		}

		private void UnregisterFilterAndSearchEvents()
		{
			_ucFilterSearch.InitializationInformationRequested -= this.ucFilterSearch_InitializationInformationRequested;
			_ucFilterSearch.CIAInformationRequested -= this.ucFilterSearch_CIAInformationRequested;
		}

		/// <summary>
		/// Handle this event to refresh grid and message board (to tell SettingsCoordinator to save settings)
		/// </summary>
		///
		private void QueryBuilder_EntityRefreshed(object sender, EntityRefreshEventArgs e)
		{
			//diretly send message refresh message - the saving button clicked only goeas thru if grid is visible
			if (_taskSession != null && _browserGrid != null)
			{
				// The save message is sent only when a grid already exists, so the first load does
				// not trigger it.
				_taskSession.MessageBoard(WorkingSetScope.Self).SendMessage(new Sage.Messaging.MessageTypeDescriptor(Constants.RaiseSaveforSettingsCoordinator).Xml,null);
			}
			// Every refresh builds a new grid around the view carried by the event.
			GenerateBrowserView(e.View);
		}

		/// <summary>
		/// Handle this event to return columns for the basic search control
		/// </summary>
		///
		private void OnProvideSearchableColumns(object sender, SearchableColumnsEventArgs e)
		{
			// Only bound columns not hidden in the grid are offered, by mapping name; a hidden
			// column is left out even though it is bound.
			foreach (GridBoundColumn gridcolumn in _browserGrid.GridControl.Binder.InternalColumns)
			{
				if (_browserGrid.GridControl.Model.Cols.Hidden[gridcolumn.MappingName] == true)
					continue;

				e.Columns.Add(gridcolumn.MappingName);
			}
		}

		/// <summary>
		/// Handle this event to initialize Filters the first time it is clicked (since filter is now lazy loaded). Initialize badge information as well
		/// </summary>
		///
		private void ucFilterSearch_InitializationInformationRequested(object sender, InitializeFilterEventArgs e)
		{
			// Supplies the current configuration's query builder and filter name, so after a
			// drill-down the filter works on the new level.
			e.QBReference = _dmcConfig.QueryBuilder;
			e.FilterReferenceName = _dmcConfig.FilterReferenceName;
			e.TaskSession = _taskSession;
		}

		/// <summary>
		/// Handle this event to provide extra initialization parameters to FilterSearchControl
		/// </summary>
		///
		private void ucFilterSearch_CIAInformationRequested(object sender, ControlInitializationAgentInformationEventArgs e)
		{
			// Passes the values most recently received from RequiredInformationToInitializeDMC.
			e.MetaDataLoader = _metadataLoader;
			e.TaskSession = _taskSession;
			e.StringFormatter = _formatter;
		}

		/// <summary>
		/// Handle this event to handle an EntityAction raised from the DMCF
		/// </summary>
		///
		private void OnActionPerformed(object sender, EntityActionEventArgs e)
		{
			// Availability is checked again just before Perform, and the action id is stored first
			// so a drill-down raised during Perform finds its jump.
			if ((e.CurrentEntityAction != null) && (e.CurrentEntityAction.Action.Available()))
			{
				_currentEar_ea_id = e.CurrentEntityAction.EAREntityActionId;
				e.CurrentEntityAction.Action.Perform();
			}
		}

		/// <summary>
		/// Handle this event to perform action on accelerator receipt.
		/// </summary>
		///
		private void OnPerformActionOnAccelerator(object sender, KeyEventArgs e)
		{
			//iterate over all the entity actions to find the action
			foreach(EntityAction rawentityaction in _lstRawEntityActions)
			{
				foreach(ActionDisplayProperty adp in rawentityaction.ActionDisplayProperties)
				{
					// A display property qualifies when no modifier is pressed or its shortcut
					// shares a modifier with the pressed ones.
					if (String.Compare(((Keys)e.Modifiers).ToString(),Keys.None.ToString(),true) == 0 || (adp.ShortcutKey & e.Modifiers) != 0)						
					{
						//If this case was not true,we need to skip this entity action
						//now remove the modifier and get the remaining key code in string format
						if (String.Compare(((Keys)((int)adp.ShortcutKey & ~(int)e.Modifiers)).ToString(),e.KeyCode.ToString(),true) == 0)
						{
							//if the modifier matches
							EntityActionEventArgs actionargs = new EntityActionEventArgs(rawentityaction);
							this.OnActionPerformed(sender,actionargs);
							e.Handled = true;
							// Stops at the first matching display property; the outer check below
							// then stops the action loop, so the first matching action wins.
							break;
						}
					}
				}
				if (e.Handled)
					break;
			}
		}

		private void OnNextControlInTabOrder(object sender, NextControlInTabOrderEventArgs e)
		{
			// The host answers first; only unhandled requests fall back to this control and its
			// grid.
			if (this.NextControlInTabOrder != null)
				NextControlInTabOrder(this, e);
			if (!e.Handled)
			{
				e.ParentControl = this;
				e.CurrentControl = this._browserGrid;
				e.Handled = true;
			}
		}
		private void OnRefreshData(object sender, EventArgs e)
		{
			RefreshBrowserData();
		}

		/// <summary>
		/// Handle this event to provide the EntityAction with the correct information about the current row selection
		/// </summary>
		///
		private void OnQueryRowPosition(object sender, QueryRowPositionEventArgs e)
		{
			// Grid row 0 is the header, so an index of 0 or less means the row is not among the
			// data rows.
			int iRowIndex = GridUtility.GetRowIndexFromDataRow(_browserGrid.GridControl, e.DataRowofInterest);
			
			if (iRowIndex <= 0)
			{
				e.PositionInformation = DataRowPosition.Unknown;
				return;
			}

			int iRowCount = _browserGrid.GridControl.Model.RowCount;

			// With five rows, index 1 gives AtLowerBoundary, 5 gives AtUpperBoundary and 3 gives
			// WithinBoundaries; a single-row grid gives InRange for index 1. Any other index
			// leaves the position as the caller set it.
			if(iRowIndex == 1)
			{
				if ((iRowCount == iRowIndex))
				{
					e.PositionInformation = DataRowPosition.InRange;
				}
				else
				{
					e.PositionInformation = DataRowPosition.AtLowerBoundary;
				}
				return;
			}

			if ((iRowCount == iRowIndex))
			{
				e.PositionInformation = DataRowPosition.AtUpperBoundary;
			}
			else
				if (iRowCount > iRowIndex)
			{
				e.PositionInformation = DataRowPosition.WithinBoundaries;
			}
		}

		/// <summary>
		/// Handle this event to set the row selection in response to the EntityAction request
		/// </summary>
		///
		private void OnRowSelectionChanged(object sender, RowSelectionChangeEventArgs e)
		{
			// An empty grid cancels the request, so the action knows no row can be selected.
			int iRowCount = _browserGrid.GridControl.Model.RowCount;
			if (iRowCount <= 0)
			{
				e.Cancel = true;
				return;
			}

			// The current index is read before the selection is cleared.
			int iCurrentRow =  GridUtility.GetRowIndexFromDataRow(_browserGrid.GridControl, e.CurrentRow);
			// Unselect all rows
			_browserGrid.GridControl.Selections.Clear();

			//Direction to navigate
			switch(e.RowNavigationDirection)
			{
				case NavigationDirection.First:
					iCurrentRow = 1; //the starting row is 1 (since grid is essentially a table with one header row at index 0 and data from index 1
					break;
				case NavigationDirection.Previous:
					iCurrentRow--;
					// Reaching the first row rewrites the direction to First, so the action learns
					// it is at the top; for example moving back from row 2 yields row 1 and First.
					if (iCurrentRow <= 1)
					{
						e.RowNavigationDirection = NavigationDirection.First;
						iCurrentRow = 1;
					}
					break;

				case NavigationDirection.Next:
					iCurrentRow++;
					// Reaching the last row rewrites the direction to Last; with ten rows, moving
					// on from row 9 yields row 10 and Last.
					if (iCurrentRow >= iRowCount)
					{
						e.RowNavigationDirection = NavigationDirection.Last;
						iCurrentRow = iRowCount;
					}
					break;
				case NavigationDirection.Last:
					iCurrentRow = iRowCount;
					break;
			}

			// The data row at the new index is returned to the action, and that row becomes the
			// only selection.
			e.CurrentRow = GridUtility.GetDataRowFromRowIndex(_browserGrid.GridControl, iCurrentRow);
			GridUtility.SelectSingleRow(_browserGrid.GridControl, iCurrentRow);
		}

		/// <summary>
		/// Handle this event to check for and modify for Drill Down actions
		/// </summary>
		///
		private void OnDrillDownActionInvoked(object sender, EventArgs e)
		{
			// All jumps are scanned and the last one whose id matches wins; with no match the jump
			// stays null and ExecuteDrilldown does nothing.
			DMCJump currentDrillDownJump = null;

			foreach(DMCJump drilldownjump in _dmcConfig.DrillDownCollection)
			{
				if (drilldownjump.EAREntityActionId == _currentEar_ea_id)
				{
					currentDrillDownJump = drilldownjump;
				}
			}

			ExecuteDrilldown(currentDrillDownJump);
		}
		
		/// <summary>
		/// Handle this event to update the underlying entity
		/// </summary>
		///
		private void OnUpdateData(object sender, EventArgs e)
		{
			// Sends the whole data set behind the grid's table to a newly created entity service.
			EntityServiceFactory.Create(new WorkingSet().GetValue<ISession>(Constants.Session) as ISession).UpdateEntity(GridUtility.GetDataTableFromDataSource(_browserGrid.GridControl).DataSet);
		}

		/// <summary>
		/// Handle this event to provide the EntityAction with information it needs to 'Perform' the requested action
		/// </summary>
		/// 
		private void OnInformationRequiredForAction(object sender, ActionEventArgs e)
		{
			// The selected columns are always reported as null; the task session comes from the
			// host when it subscribes, otherwise from this control.
			e.DataView = _browserGrid.GridDataView;
			e.SelectedRows = GridUtility.GetSelectedDataRowCollection(_browserGrid.GridControl);
			e.SelectedColumns = null;
			
			if (ProvideAdditionalInformationForAction != null)
			{
				TaskSessionEventArgs origin = new TaskSessionEventArgs(_taskSession);
				ProvideAdditionalInformationForAction(sender,origin);
				e.TaskSession = origin.TaskSession;
			}
			else
			{
				e.TaskSession = _taskSession;
			}
		}

		/// <summary>
		/// Handle this event to provide the EntityAction with information it needs to 'Check Availability' of the action
		/// </summary>
		/// 
		private void OnInformationRequiredtoCheckActionAvailability(object sender, ActionEventArgs e)
		{
			// Same as OnInformationRequiredForAction except that no data view is passed for an
			// availability check.
			e.SelectedRows = GridUtility.GetSelectedDataRowCollection(_browserGrid.GridControl);
			e.SelectedColumns = null;
			
			if (ProvideAdditionalInformationForAction != null)
			{
				TaskSessionEventArgs origin = new TaskSessionEventArgs(_taskSession);
				ProvideAdditionalInformationForAction(sender,origin);
				e.TaskSession = origin.TaskSession;
			}
			else
			{
				e.TaskSession = _taskSession;
			}
		
		}

		/// <summary>
		/// Refreshed browser grid
		/// </summary>
		///
		private void OnRefreshClicked(object sender, EventArgs e)
		{
			// Shared by the toolbar button, the F5 menu item and the grid's refresh event.
			RefreshBrowserData();
		}

		/// <summary>
		/// Handle this event to select all rows
		/// </summary>
		///
		private void OnSelectAll(object sender, EventArgs e)
		{
			// Offered only in single, multiple and extended selection modes.
			GridUtility.SelectAllRows(_browserGrid.GridControl);
		}

		/// <summary>
		/// Handle this event to select no row
		/// </summary>
		///
		private void OnSelectNone(object sender, EventArgs e)
		{
			// Offered only in extended multiple selection mode.
			GridUtility.UnselectAllRows(_browserGrid.GridControl);
		}

		/// <summary>
		/// Raises the SetCustomToolStripItems event before Refresh button is generated
		/// </summary>
		///
		private void OnSetCustomToolStripItems(object sender, ToolStripInitializationInformationEventArgs e)
		{
			// Host items are added first, then the Refresh button; the action list is attached
			// last.
			if(SetCustomToolStripItems!=null)
				SetCustomToolStripItems(sender, e);
			CreateRefreshButton(e);

			//Pass in the list of RawEntityActions
			e.RawEntityActionsCollection = _lstRawEntityActions;
		}

		/// <summary>
		/// Raises the RequestInformationForAgents event
		/// </summary>
		///
		private void OnRequestInformationForAgents(object sender, SelectionGridAgentInfoEventArgs e)
		{
			// The selection mode is taken from the args only when a host subscribes.
			if (RequestInformationForAgents != null)
			{
				RequestInformationForAgents(sender, e);

				//Set the custom row selection model
				_selectionMode = e.RowSelectionMode;
			}
		}

		#region UI specific EventHandlers
		/// <summary>
		/// Going back to a breadcrumb reconfigures to the stored destination and replays the
		/// criteria values captured when that breadcrumb was built, skipping empty values; the
		/// starting name is not changed.
		/// </summary>
		void uNavigation_NavigationObjectChanged(object sender, NavigationEventArgs e)
		{
			NavigationObject destNavigationObject = e.NavigatedToObject as NavigationObject;
			if (destNavigationObject == null)
				return;
			
			DMCJump destJumpObject = destNavigationObject.ReferenceObject as DMCJump;
			if (destJumpObject == null)
				return;

			InitializeDMC(destJumpObject.DestinationDMCName);

			//Build Criteria based on the criteria fields
			foreach(DMCJumpCriteriaColumn jump in destJumpObject.CriteriaColumnsCollection)
			{
				if (!String.IsNullOrEmpty(jump.CriteriaValue))
				{
					_dmcConfig.QueryBuilder.AddCriteria(DataMaintenanceName, _dmcConfig.FilterReferenceName, jump.DestinationCriteriaColumn, FilterReferenceDataSet.ComparisonOperator.Equal, jump.CriteriaValue);
				}
			}
			ExecuteQuery();
		}
		#endregion
		
		/// <summary>
		/// Execute Drilldown
		/// </summary>
		///
		private void ExecuteDrilldown(DMCJump currentJump)
		{
			// A null jump means no drill-down matched the performed action.
			if (currentJump == null)
				return;

			// Only when leaving the first level is a root breadcrumb added; passing false records
			// the row values for display without adding criteria to the current query builder.
			if (_DataMaintenanceName == _startingDmcName)
			{
				// For breadcrumb navigation, we need to show the previous level as the root
				DMCJump rootDrillDown = new DMCJump();
				rootDrillDown.DestinationDMCName = _DataMaintenanceName;
				BuildJumpCriteria(rootDrillDown, false, _dmcConfig.ColumnDisplayConfigurationCollection);
			}

			// ConfigureDMC does not replace the grid, so the next call still reads the selected
			// row of the source grid, matched through the source level's column configuration.
			InitializeDMC(currentJump.DestinationDMCName);
			BuildJumpCriteria(currentJump, true, _olddmcConfig.ColumnDisplayConfigurationCollection);

			// The grid switches to the destination level only when this query's refresh arrives.
			ExecuteQuery();
		}

		/// <summary>
		/// Execute Query
		/// </summary>
		///
		private void ExecuteQuery()
		{
			// Reattaches the task session before the filter is initialized or the query runs.
			if (_dmcConfig != null)
				_dmcConfig.QueryBuilder.TaskSessionReference = _taskSession;
			if (_ucFilterSearch!=null)
				_ucFilterSearch.InitializeFilterAndSearch(_filterConnectionType.ToString());
			// When the filter is shown this method does not call ExecuteQuery itself.
			if (!_dmcConfig.ShowFilter)
			{
				_dmcConfig.QueryBuilder.ExecuteQuery();
			}
		}

		/// <summary>
		/// Builds the criteria for the jump.
		/// </summary>
		/// <param name="currentJump">The current jump.</param>
		/// <param name="bBuildCriteria">if set to <c>true</c>, Call the query builder to build criteria.
		/// If false we need to show all the data, so we fake criteria showing.</param>
		private void BuildJumpCriteria(DMCJump currentJump, bool bBuildCriteria, Collection<ColumnDisplayConfiguration> cdcCollection)
		{
			//Create the navigation object with the current label title and jump
			NavigationObject navObject = new NavigationObject();
			// The breadcrumb label starts from the title currently shown, that is, the level being
			// left.
			navObject.DisplayText = this.lblTitle.Text;
			navObject.ReferenceObject = currentJump;
			
			//Go through all the Criteria Columns
			//  Find Column Name AND CurrentRow and retrieve the underling data istance to find the underlying RowValue
			//  We need all the column names to do Breadcrumb display
			//  We need to add criteria only for those columns that the criteria is defined for
			//Edge case note: If they are sorted by a certain column, the GetCellValue call will return the wrong RowValue
			if (currentJump != null)
			{
				// Criteria are built only if the jump defines criteria columns and a row is
				// selected; otherwise the breadcrumb shows the title alone.
				if (currentJump.CriteriaColumnsCollection.Count > 0)
				{
					int currentRow = GridUtility.GetSelectedRow(_browserGrid.GridControl);
					if (currentRow > -1)
					{
						string strBreadCrumbDisplay = null;
						Dictionary<string, string> criteriaDisplayCollection = new Dictionary<string, string>();

						foreach(DMCJumpCriteriaColumn jump in currentJump.CriteriaColumnsCollection)
						{
							foreach(ColumnDisplayConfiguration columndisplay in cdcCollection)
							{
								// Criteria columns are matched by configuration name, then located
								// in the grid by column name; the cell value is stored on the jump
								// so breadcrumb navigation can replay it later.
								if (columndisplay.ColumnDisplayConfigurationName == jump.SourceCriteriaColumn)
								{
									int iColumnIndex = GridUtility.GetColumnIndex(_browserGrid.GridControl, columndisplay.ColumnName);
									object objCellValue = _browserGrid.GridControl[currentRow, iColumnIndex].CellValue;
									jump.CriteriaValue = objCellValue.ToString();

									// Root breadcrumbs skip this, so their display dictionary
									// stays empty when passed to CriteriaDisplayOverride.
									if (bBuildCriteria)
									{
										_dmcConfig.QueryBuilder.AddCriteria(DataMaintenanceName, _dmcConfig.FilterReferenceName, jump.DestinationCriteriaColumn, FilterReferenceDataSet.ComparisonOperator.Equal, jump.CriteriaValue);
										criteriaDisplayCollection.Add(jump.DestinationCriteriaColumn, jump.CriteriaValue);
									}

									// Row 0 holds the column captions, so a caption Customer and
									// value 1001 give "Customer 1001" before the comma is
									// appended.
									strBreadCrumbDisplay = _browserGrid.GridControl[0, iColumnIndex].CellValue.ToString() + " " + jump.CriteriaValue;
									
									if (String.IsNullOrEmpty(strBreadCrumbDisplay))
										break;

									strBreadCrumbDisplay = strBreadCrumbDisplay + ",";
									break;
								}
							}
						}

						//Add to BreadCrumb Control and Trim last ","
						if (!String.IsNullOrEmpty(strBreadCrumbDisplay))
						{
							// Drops the trailing comma, so with a title Customers the label
							// becomes "Customers for: Customer 1001".
							strBreadCrumbDisplay =  strBreadCrumbDisplay.Remove(strBreadCrumbDisplay.Length-1);
							if (CriteriaDisplayOverride != null)
							{
								CriteriaDisplayEventArgs e = new CriteriaDisplayEventArgs();
								e.CriteriaCollection = criteriaDisplayCollection;
								e.CurrentDmcName = currentJump.DestinationDMCName;
								CriteriaDisplayOverride(this, e);
								strBreadCrumbDisplay = e.CriteriaDisplayString;
							}
							navObject.DisplayText = navObject.DisplayText + " for: " + strBreadCrumbDisplay;
						}
					}
				}
			}

			// The breadcrumb is registered under the destination name of the jump.
			uNavigation.AddNavigationObject(currentJump.DestinationDMCName, navObject);
		}
		#region Component Designer generated code
		
		/// <summary>
		/// Only the designer container is disposed here; controls in the panels are disposed by the
		/// base class with the control tree.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlDataView = new System.Windows.Forms.Panel();
            this.pnlMain = new Syncfusion.Windows.Forms.Tools.GradientPanel();
            this.pnlDMP = new System.Windows.Forms.Panel();
            this.pnlBrowser = new Syncfusion.Windows.Forms.Tools.GradientPanel();
            this.pnlActions = new System.Windows.Forms.Panel();
            this.pnlNavigation = new System.Windows.Forms.Panel();
            this.uNavigation = new Sage.Windows.Forms.DataMaintenanceControl.NavigationAndBreadcrumbControl();
            this.pnlHeader = new Syncfusion.Windows.Forms.Tools.GradientPanel();
            this.pnlFilterSearch = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlRightBuffer = new System.Windows.Forms.Panel();
            this.pnlLeftBuffer = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.pnlDMP.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlBrowser)).BeginInit();
            this.pnlBrowser.SuspendLayout();
            this.pnlNavigation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).BeginInit();
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlDataView
            // 
            this.pnlDataView.BackColor = System.Drawing.SystemColors.Window;
            this.pnlDataView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDataView.Location = new System.Drawing.Point(0, 27);
            this.pnlDataView.Name = "pnlDataView";
            this.pnlDataView.Size = new System.Drawing.Size(636, 387);
            this.pnlDataView.TabIndex = 4;
            // 
            // pnlMain
            // 
            this.pnlMain.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Empty);
            this.pnlMain.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.pnlMain.BorderColor = System.Drawing.Color.Black;
            this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlMain.Controls.Add(this.pnlDMP);
            this.pnlMain.Controls.Add(this.pnlHeader);
            this.pnlMain.Controls.Add(this.pnlRightBuffer);
            this.pnlMain.Controls.Add(this.pnlLeftBuffer);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(648, 479);
            this.pnlMain.TabIndex = 13;
            // 
            // pnlDMP
            // 
            this.pnlDMP.BackColor = System.Drawing.Color.Transparent;
            this.pnlDMP.Controls.Add(this.pnlBrowser);
            this.pnlDMP.Controls.Add(this.pnlNavigation);
            this.pnlDMP.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDMP.Location = new System.Drawing.Point(6, 35);
            this.pnlDMP.Name = "pnlDMP";
            this.pnlDMP.Size = new System.Drawing.Size(636, 444);
            this.pnlDMP.TabIndex = 12;
            // 
            // pnlBrowser
            // 
            this.pnlBrowser.BackgroundColor = new Syncfusion.Drawing.BrushInfo();
            this.pnlBrowser.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.pnlBrowser.BorderColor = System.Drawing.Color.Black;
            this.pnlBrowser.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlBrowser.Controls.Add(this.pnlDataView);
            this.pnlBrowser.Controls.Add(this.pnlActions);
            this.pnlBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBrowser.Location = new System.Drawing.Point(0, 30);
            this.pnlBrowser.Name = "pnlBrowser";
            this.pnlBrowser.Size = new System.Drawing.Size(636, 414);
            this.pnlBrowser.TabIndex = 1;
            // 
            // pnlActions
            // 
            this.pnlActions.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlActions.Location = new System.Drawing.Point(0, 0);
            this.pnlActions.Name = "pnlActions";
            this.pnlActions.Size = new System.Drawing.Size(636, 27);
            this.pnlActions.TabIndex = 13;
            // 
            // pnlNavigation
            // 
            this.pnlNavigation.BackColor = System.Drawing.Color.Transparent;
            this.pnlNavigation.Controls.Add(this.uNavigation);
            this.pnlNavigation.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNavigation.Location = new System.Drawing.Point(0, 0);
            this.pnlNavigation.Name = "pnlNavigation";
            this.pnlNavigation.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
            this.pnlNavigation.Size = new System.Drawing.Size(636, 30);
            this.pnlNavigation.TabIndex = 15;
            // 
            // uNavigation
            // 
            this.uNavigation.AutoSize = true;
            this.uNavigation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.uNavigation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uNavigation.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.uNavigation.Location = new System.Drawing.Point(0, 5);
            this.uNavigation.Name = "uNavigation";
            this.uNavigation.ShowBreadCrumbs = true;
            this.uNavigation.ShowNavigationButtons = true;
            this.uNavigation.Size = new System.Drawing.Size(636, 20);
            this.uNavigation.TabIndex = 0;
            this.uNavigation.TabStop = false;
            this.uNavigation.NavigationObjectChanged += new System.EventHandler<Sage.Windows.Forms.SyncfusionExtensions.NavigationEventArgs>(this.uNavigation_NavigationObjectChanged);
            this.uNavigation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPerformActionOnAccelerator);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Transparent;
            this.pnlHeader.BackgroundColor = new Syncfusion.Drawing.BrushInfo(System.Drawing.Color.Transparent);
            this.pnlHeader.Border3DStyle = System.Windows.Forms.Border3DStyle.Flat;
            this.pnlHeader.BorderColor = System.Drawing.Color.Black;
            this.pnlHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.pnlHeader.Controls.Add(this.pnlFilterSearch);
            this.pnlHeader.Controls.Add(this.lblTitle);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(6, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(636, 35);
            this.pnlHeader.TabIndex = 0;
            // 
            // pnlFilterSearch
            // 
            this.pnlFilterSearch.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlFilterSearch.Location = new System.Drawing.Point(87, 0);
            this.pnlFilterSearch.Name = "pnlFilterSearch";
            this.pnlFilterSearch.Size = new System.Drawing.Size(549, 35);
            this.pnlFilterSearch.TabIndex = 11;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoEllipsis = true;
            this.lblTitle.AutoSize = true;
            this.lblTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.lblTitle.Location = new System.Drawing.Point(0, 0);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Padding = new System.Windows.Forms.Padding(0, 7, 40, 0);
            this.lblTitle.Size = new System.Drawing.Size(87, 26);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Title";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlRightBuffer
            // 
            this.pnlRightBuffer.BackColor = System.Drawing.Color.Transparent;
            this.pnlRightBuffer.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlRightBuffer.Location = new System.Drawing.Point(642, 0);
            this.pnlRightBuffer.Name = "pnlRightBuffer";
            this.pnlRightBuffer.Size = new System.Drawing.Size(6, 479);
            this.pnlRightBuffer.TabIndex = 14;
            // 
            // pnlLeftBuffer
            // 
            this.pnlLeftBuffer.BackColor = System.Drawing.Color.Transparent;
            this.pnlLeftBuffer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlLeftBuffer.Location = new System.Drawing.Point(0, 0);
            this.pnlLeftBuffer.Name = "pnlLeftBuffer";
            this.pnlLeftBuffer.Size = new System.Drawing.Size(6, 479);
            this.pnlLeftBuffer.TabIndex = 13;
            // 
            // DataMaintenanceControlFrameSyncfusion
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlMain);
            this.Name = "DataMaintenanceControlFrameSyncfusion";
            this.Size = new System.Drawing.Size(648, 479);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnPerformActionOnAccelerator);
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.pnlDMP.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlBrowser)).EndInit();
            this.pnlBrowser.ResumeLayout(false);
            this.pnlNavigation.ResumeLayout(false);
            this.pnlNavigation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlHeader)).EndInit();
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion

	}
	#pragma warning restore CS0618
}
