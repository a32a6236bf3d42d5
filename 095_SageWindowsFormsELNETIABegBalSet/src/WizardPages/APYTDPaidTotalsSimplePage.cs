/*
 * Shows accounts-payable vendors in a grid so their year-to-date paid totals can be entered, then
 * writes the totals back. Outside preview mode, the first pre-activation caches the non-summary
 * vendor table, binds a sortable view of it to the grid, and activates the control and grid agents
 * through keys in the working set. Each activation locks vendor records in turn and disables the
 * grid at the first lock that fails. Each deactivation unlocks vendors and persists the table.
 * When the "current"/"apt" file check fails, the YTD Amount and 1099 columns are removed from the
 * grid, and before saving both are overwritten with each row's YTD Paid value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.AOF.MINOVIO;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.ELNETIA.Shared;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Business.AOF;
using Sage.Business.ELNETIA;
using Sage.Data.AOF;
using static Sage.Business.ELNETIA.FormattingService;
using Sage.Data.ELNETIA;
using SharedHelpers = Sage.Windows.Forms.ELNETIA.SetupCentral.SharedStaticHelpers;
using DataHelpers = Sage.Windows.Forms.ELNETIA.Shared.SharedDataHelpers;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	public class APYTDPaidTotalsSimplePage : UIElementsBase
	{
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid grdYTDTotals;
		private Sage.Windows.Forms.AOF.Design.GridAgentOrganizer gridAgentOrganizer;
		private Sage.Windows.Forms.AOF.GridFacilitiesAgent gridFacilitiesAgent;
		private Sage.Windows.Forms.AOF.AgentControlExtender agentControlExtender;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn VENDOR_GridBoundColumn_for_grdYTDTotals;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn VNAME_GridBoundColumn_for_grdYTDTotals;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn VTY1099_GridBoundColumn_for_grdYTDTotals;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn VYTDAMT_GridBoundColumn_for_grdYTDTotals;
		private Syncfusion.Windows.Forms.Grid.GridBoundColumn VYTDPD_GridBoundColumn_for_grdYTDTotals;
		private Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent controlInitializationAgent;
        private System.Windows.Forms.Panel pnlText;
        private RichTextBoxWithPrint rtcText;
        private System.ComponentModel.IContainer components;
		private Sage.Windows.Forms.AOF.GridValidationManagerAgentSyncfusion gridValidationManagerAgent;
		private Sage.Windows.Forms.AOF.GridFreezeColumnAgentSyncfusion gridFreezeColumnAgent;
		private Sage.Windows.Forms.AOF.GridCutCopyPasteAgentSyncfusion gridCutCopyPasteAgent;
		private Sage.Windows.Forms.AOF.GridColumnSaverAgentSyncfusion gridColumnSaverAgent;
		private Sage.Windows.Forms.AOF.GridColumnIndicatorsAgentSyncfusion gridColumnIndicatorsAgent;
		private Sage.Windows.Forms.AOF.GridFillDownAgentSyncfusion gridFillDownAgent;
		private Sage.Windows.Forms.AOF.GridUndoAgent gridUndoAgent;
		private System.Windows.Forms.Panel pnlCopyPasteInfo;
		private Sage.Windows.Forms.ELNETIA.SetupCentral.CutCopyPasteInfoControl cutCopyPasteInfoControl;
		private Sage.Windows.Forms.AOF.MINOVIO.GridDynamicStyleSetupAgent gridDynamicStyleSetupAgent;
		private Sage.AOF.WorkingSet _wSet;
		private System.Data.DataSet _apData;
		private string _sTextWhenAPTExists;
		private string _sTextWhenAPTDoesNotExist;
		/// <summary>
		/// Set by GetAPData. It decides which grid columns stay, which explanatory text is shown
		/// and whether totals are copied before saving.
		/// </summary>
		private bool _bCurrentAPTExists;

		/// <summary>
		/// Leaves _wSet null, so none of the lifecycle overrides can run on an instance built this
		/// way.
		/// </summary>
		private APYTDPaidTotalsSimplePage()
		{
			InitializeComponent();
		}

		public APYTDPaidTotalsSimplePage( object workingSet) : base(workingSet)
		{
			_wSet = WorkingSetReference();
			InitializeComponent();
		}

		public override bool OnElementActivate() 
		{
			// The unboxing cast needs "PreviewMode" to hold a bool in the working set; a missing
			// or null value throws here.
			if (!(bool)_wSet.GetValue("PreviewMode"))
			{
				LockAPVendor();
			}
			return base.OnElementActivate();
		}

		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			if (!(bool)_wSet.GetValue("PreviewMode"))
			{
				UnlockAPVendor();
				// Runs for every deactivation direction, because eDirection is not consulted, so
				// leaving the page backward also saves.
				UpdateAPData();
			}
			return base.OnElementDeactivate(eDirection);
		}

		/// <summary>
		/// Gets called only once per login session.
		/// </summary>
		public override bool OnOneTimePreActivate() 
		{
			if (!(bool)_wSet.GetValue("PreviewMode"))
			{
				BindControls();
			}
			// In preview mode BindControls is skipped and _bCurrentAPTExists stays false, so the
			// text for the missing-file case is shown.
			InitializeControlText();
			return base.OnOneTimePreActivate();
		}

		public override bool OnOneTimeInitialization()
		{
			return base.OnOneTimeInitialization ();
		}
        
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				if (gridAgentOrganizer != null)
				{
					gridAgentOrganizer.Dispose();
				}

                // Unlike gridAgentOrganizer, this agent is not created with the components
                // container, so it has to be disposed here explicitly.
                if (controlInitializationAgent != null)
                {
                    controlInitializationAgent.Dispose();
                }
			}
			base.Dispose( disposing );
		}

		#region Database interactions
        
		private void GetAPData()
		{			
			_bCurrentAPTExists = SharedHelpers.FileExists(_wSet, "current", "apt");

			// The DataSet is fetched only once and then reused. Edits made on earlier visits stay
			// in memory until they are persisted.
			if (_apData == null)
			{
				// Fills the "APVendors" table inside the working-set DataSet "APData". The next
				// line then reads that DataSet back.
				DataHelpers.RetrieveDataTable(_wSet, "APData", "AP_Entity_Commands:GetNonSummaryVendors", "APVendors");
				_apData = DataHelpers.RetrieveDataSet(_wSet, "APData");
			}
		}


		private void UpdateAPData()
		{
			if (_apData != null)
			{
				PopulateYTD_PurchasedAnd1099Paid();
				DataHelpers.PersistDataTable(_wSet, "APData", "AP_Entity_Commands:APUpdateVendorTotalsForSimplePage", "APVendors");
			}
		}
       

		private void PopulateYTD_PurchasedAnd1099Paid()
		{
			// Runs only in the case where BindGridToDatasource removed the YTD Amount and 1099
			// columns, so the user could edit only YTD Paid.
			if (!_bCurrentAPTExists && _apData.Tables.Contains("APVendors"))
			{
				DataTable vendors = _apData.Tables["APVendors"];
                
				foreach (DataRow row in vendors.Rows)
				{
					// The chained assignment copies YTD Paid into both hidden fields. For example,
					// VYTDPD 250.00 makes VTY1099 and VYTDAMT 250.00 too.
					row["VYTDAMT"] = row["VTY1099"] = row["VYTDPD"];
				}
			}
		}

		#endregion

		#region MINOVIO helpers

		private void BindGridToDatasource()
		{
			if ((_apData != null) && _apData.Tables.Contains("APVendors"))
			{
				DataTable vendors = _apData.Tables["APVendors"];
				SortableDataView sortView = new SortableDataView(new DataView(vendors));
				// Sorting on VENDOR uses SectionedComparer instead of the default comparison.
				sortView.SetComparer("VENDOR", new SectionedComparer());
				grdYTDTotals.DataSource = sortView;
				// The extender gets the underlying table, while the grid is bound to the sortable
				// view that wraps it.
				agentControlExtender.UseDataTable(vendors);

                VENDOR_GridBoundColumn_for_grdYTDTotals.ReadOnly = true;
                VNAME_GridBoundColumn_for_grdYTDTotals.ReadOnly = true;

				if (!_bCurrentAPTExists)
				{
					grdYTDTotals.GridBoundColumns.Remove(VYTDAMT_GridBoundColumn_for_grdYTDTotals);
					grdYTDTotals.GridBoundColumns.Remove(VTY1099_GridBoundColumn_for_grdYTDTotals);
				}
			}
		}

		private void BindControls()
		{
			// The grid organizer and column saver look up this coordinator by the key
			// "BegBalSettingsCoordinator", so it must exist before they are activated.
			if (!_wSet.Contains("BegBalSettingsCoordinator"))
			{
				SettingsCoordinator sc = new SettingsCoordinator();
				sc.BucketName = "BeginningBalancesBucket";
				_wSet.AddValue("BegBalSettingsCoordinator", sc);
			}

			GetAPData();
			BindGridToDatasource();

			// The agent reads its extender and container from the working-set keys named by its
			// own properties, so both must be set before Activate.
			_wSet.SetValue(controlInitializationAgent.ControlExtender, agentControlExtender);
			_wSet.SetValue(controlInitializationAgent.ControlContainer, Controls);
			// Must run before the grid organizer activates, because gridDynamicStyleSetupAgent in
			// its pipeline reads the "StyleCriteria" value.
			ConfigureGridStyle();

			controlInitializationAgent.Activate(_wSet);

			//Activate Grid agent here
			_wSet.SetValue(gridAgentOrganizer.GridName, this.grdYTDTotals);
			// The designer leaves the organizer with DelayActivation on and no working set, so the
			// set is assigned here before the explicit Activate.
			gridAgentOrganizer.workingSet = _wSet;
			gridAgentOrganizer.Activate();
		}

		private void ConfigureGridStyle()
		{
			ArrayList al = new ArrayList();
			StyleFilter sf = new StyleFilter();
			// The criterion "true" matches every row, so VENDOR and VNAME are always read-only and
			// shaded.
			sf.Criteria = "true";
			sf.Style.ReadOnly = true;
			sf.Style.BackColor = SystemColors.ControlLight;
			sf.ColumnSet.Add("VENDOR");
			sf.ColumnSet.Add("VNAME");
			al.Add (sf);
			_wSet.AddValue(gridDynamicStyleSetupAgent.StyleCriteria, al);
		}

		#endregion

		#region Control Initialization (Title to the page, text in the Rich Text Box and Column Headers)

		private void InitializeControlText()
		{
			TextService ts = _wSet.GetValue("TextService") as TextService;

			if (ts != null)
			{
				Description = ts.GetText("//APPages//YTDPaidTotalsSimplePage//PageDescription");
				_sTextWhenAPTExists = ts.GetText("//APPages//YTDPaidTotalsSimplePage//TextAPTExists");
				_sTextWhenAPTDoesNotExist = ts.GetText("//APPages//YTDPaidTotalsSimplePage//TextAPTNotExist");
				// The flag is only meaningful once GetAPData has run, which is why
				// OnOneTimePreActivate calls BindControls first.
				rtcText.Rtf = (_bCurrentAPTExists) ? _sTextWhenAPTExists : _sTextWhenAPTDoesNotExist;
			}
		}
		#endregion

		#region VendorLock

		private void LockAPVendor()
		{
			if (_apData.Tables.Contains("APVendors"))
			{
				DataTable dt = _apData.Tables["APVendors"];
				foreach (DataRow row in dt.Rows)
				{
					// The loop stops at the first failed lock. Records locked before it stay
					// locked until UnlockAPVendor runs on deactivation.
					if (LockAPVendorRecord((string)row["VENDOR"]) == false)
					{
						grdYTDTotals.Enabled = false;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Lock Vendor
		/// </summary>
		/// <param name="vendorID">Vendor ID refer to the VENDOR column in the vendors file</param>
		/// <returns>This function will return true if a record is locked in the vendors files with record identifier vendorID</returns>
		private bool LockAPVendorRecord(string vendorID)
		{
			try
			{
				ServiceProxy proxy = null;
				if (_wSet.Contains("ServiceProxy"))
				{
					proxy = _wSet.GetValue("ServiceProxy") as ServiceProxy;
				}

				// With no proxy in the working set, no lock is requested and the method still
				// reports success.
				if (proxy != null)
				{
					Hashtable results = null;
					string[] tables = new string[1];
					Hashtable values = new Hashtable();

					// The vendor ID goes through the working-set key "@vendorId" and is exported
					// as the command's parameter table.
					_wSet.SetValue("@vendorId", vendorID);

					values = _wSet.ExportValues(new string[]{"@vendorId"});

					tables[0] = "APM_MASTER_VENDOR";
					results = proxy.ExecuteAndReturn("AP_Entity_Commands:LockVendor",values, tables);
					// A null result counts as a failed lock.
					if (results == null) return false;
				}
				return true;
			}
				
			catch (Exception)
			{
				string msg = string.Format("Vendor is in use.", vendorID);
				// Any exception during locking shows this message and counts as a failed lock.
				MessageBox.Show(msg);
				return false; 
			}
		}

		/// <summary>
		/// Unlock the locked vendor records.
		/// </summary>
		private bool UnlockAPVendor()
		{
			try
			{
				ServiceProxy proxy = null;
				if (_wSet.Contains("ServiceProxy"))
				{
					proxy = _wSet.GetValue("ServiceProxy") as ServiceProxy;
				}

				if (proxy != null)
				{
					String[] tables = new string[1];
					tables[0] = "APM_MASTER_VENDOR";
					// The command is given only the table name, with no vendor IDs, and its result
					// is not inspected.
					Hashtable results = proxy.ExecuteAndReturn("AP_Entity_Commands:UnlockVendor", tables);
				}
				return true;
			}
			catch (Exception)
			{
				// Failures are swallowed. OnElementDeactivate ignores the return value and
				// continues to UpdateAPData.
				return false;
			}
		}

		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
            this.components = new System.ComponentModel.Container();
            this.pnlText = new System.Windows.Forms.Panel();
            this.rtcText = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
            this.pnlCopyPasteInfo = new System.Windows.Forms.Panel();
            this.cutCopyPasteInfoControl = new Sage.Windows.Forms.ELNETIA.SetupCentral.CutCopyPasteInfoControl();
            this.grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
            this.VENDOR_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VNAME_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VTY1099_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
            this.gridAgentOrganizer = new Sage.Windows.Forms.AOF.Design.GridAgentOrganizer( this.components);
            this.gridFacilitiesAgent = new Sage.Windows.Forms.AOF.GridFacilitiesAgent();
            this.gridFreezeColumnAgent = new Sage.Windows.Forms.AOF.GridFreezeColumnAgentSyncfusion();
            this.gridValidationManagerAgent = new Sage.Windows.Forms.AOF.GridValidationManagerAgentSyncfusion();
            this.gridUndoAgent = new Sage.Windows.Forms.AOF.GridUndoAgent();
            this.gridCutCopyPasteAgent = new Sage.Windows.Forms.AOF.GridCutCopyPasteAgentSyncfusion();
            this.gridColumnSaverAgent = new Sage.Windows.Forms.AOF.GridColumnSaverAgentSyncfusion();
            this.gridColumnIndicatorsAgent = new Sage.Windows.Forms.AOF.GridColumnIndicatorsAgentSyncfusion();
            this.gridFillDownAgent = new Sage.Windows.Forms.AOF.GridFillDownAgentSyncfusion();
            this.controlInitializationAgent = new Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent();
            this.agentControlExtender = new Sage.Windows.Forms.AOF.AgentControlExtender();
            this.gridDynamicStyleSetupAgent = new Sage.Windows.Forms.AOF.MINOVIO.GridDynamicStyleSetupAgent();
            this.pnlText.SuspendLayout();
            this.pnlCopyPasteInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdYTDTotals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAgentOrganizer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlText
            // 
            this.agentControlExtender.SetColumnName(this.pnlText, null);
            this.pnlText.Controls.Add(this.rtcText);
            this.pnlText.Controls.Add(this.pnlCopyPasteInfo);
            this.pnlText.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlText.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender.SetMappingName(this.pnlText, null);
            this.pnlText.Name = "pnlText";
            this.pnlText.Size = new System.Drawing.Size(496, 96);
            this.agentControlExtender.SetSourceTableName(this.pnlText, null);
            this.pnlText.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.pnlText, null);
            // 
            // rtcText
            // 
            this.rtcText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.agentControlExtender.SetColumnName(this.rtcText, null);
            this.rtcText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtcText.Location = new System.Drawing.Point(0, 0);
            this.agentControlExtender.SetMappingName(this.rtcText, null);
            this.rtcText.Name = "rtcText";
            this.rtcText.ProvideContextMenu = false;
            this.rtcText.ReadOnly = true;
            this.rtcText.Size = new System.Drawing.Size(496, 72);
            this.agentControlExtender.SetSourceTableName(this.rtcText, null);
            this.rtcText.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.rtcText, null);
            this.rtcText.TabStop = false;
            this.rtcText.Text = "";
            // 
            // pnlCopyPasteInfo
            // 
            this.agentControlExtender.SetColumnName(this.pnlCopyPasteInfo, null);
            this.pnlCopyPasteInfo.Controls.Add(this.cutCopyPasteInfoControl);
            this.pnlCopyPasteInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlCopyPasteInfo.Location = new System.Drawing.Point(0, 72);
            this.agentControlExtender.SetMappingName(this.pnlCopyPasteInfo, null);
            this.pnlCopyPasteInfo.Name = "pnlCopyPasteInfo";
            this.pnlCopyPasteInfo.Size = new System.Drawing.Size(496, 24);
            this.agentControlExtender.SetSourceTableName(this.pnlCopyPasteInfo, null);
            this.pnlCopyPasteInfo.TabIndex = 2;
            this.agentControlExtender.SetTableName(this.pnlCopyPasteInfo, null);
            // 
            // cutCopyPasteInfoControl
            // 
            this.agentControlExtender.SetColumnName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.Dock = System.Windows.Forms.DockStyle.Right;
            this.cutCopyPasteInfoControl.Location = new System.Drawing.Point(464, 0);
            this.agentControlExtender.SetMappingName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.Name = "cutCopyPasteInfoControl";
            this.cutCopyPasteInfoControl.Size = new System.Drawing.Size(32, 24);
            this.agentControlExtender.SetSourceTableName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.cutCopyPasteInfoControl, null);
            this.cutCopyPasteInfoControl.TabStop = false;
            // 
            // grdYTDTotals
            // 
            this.grdYTDTotals.AllowDragSelectedCols = true;
            this.agentControlExtender.SetColumnName(this.grdYTDTotals, null);
            this.grdYTDTotals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdYTDTotals.EnableAddNew = false;
            this.grdYTDTotals.EnableRemove = false;
            this.grdYTDTotals.GridBoundColumns.AddRange(new Syncfusion.Windows.Forms.Grid.GridBoundColumn[] {
            this.VENDOR_GridBoundColumn_for_grdYTDTotals,
            this.VNAME_GridBoundColumn_for_grdYTDTotals,
            this.VTY1099_GridBoundColumn_for_grdYTDTotals,
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals,
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals});
            this.grdYTDTotals.Location = new System.Drawing.Point(0, 96);
            this.agentControlExtender.SetMappingName(this.grdYTDTotals, null);
            this.grdYTDTotals.Name = "grdYTDTotals";
            this.grdYTDTotals.OptimizeInsertRemoveCells = true;
            this.grdYTDTotals.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
            this.grdYTDTotals.Size = new System.Drawing.Size(496, 328);
            this.grdYTDTotals.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
            this.agentControlExtender.SetSourceTableName(this.grdYTDTotals, "APM_MASTER_VENDOR");
            this.grdYTDTotals.TabIndex = 1;
            this.agentControlExtender.SetTableName(this.grdYTDTotals, "APVendors");
            this.grdYTDTotals.UseListChangedEvent = true;
            // 
            // VENDOR_GridBoundColumn_for_grdYTDTotals
            // 
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.HeaderText = "Vendor";
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.MappingName = "VENDOR";
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellType = "TextBox";
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(string);
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VENDOR_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VNAME_GridBoundColumn_for_grdYTDTotals
            // 
            this.VNAME_GridBoundColumn_for_grdYTDTotals.HeaderText = "Name";
            this.VNAME_GridBoundColumn_for_grdYTDTotals.MappingName = "VNAME";
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellType = "TextBox";
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(string);
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VNAME_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VTY1099_GridBoundColumn_for_grdYTDTotals
            // 
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.HeaderText = "%128 Amt Paid This Yr";
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.MappingName = "VTY1099";
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(double);
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.Format = "F";
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Maximum = double.MaxValue;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Minimum = double.MinValue;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.NumberRequired = true;
            this.VTY1099_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VYTDAMT_GridBoundColumn_for_grdYTDTotals
            // 
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.HeaderText = "YTD Amount";
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.MappingName = "VYTDAMT";
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(double);
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.Format = "F";
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Maximum = double.MaxValue;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Minimum = double.MinValue;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.NumberRequired = true;
            this.VYTDAMT_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // VYTDPD_GridBoundColumn_for_grdYTDTotals
            // 
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.HeaderText = "YTD Paid";
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.MappingName = "VYTDPD";
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.AutoSize = true;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.CellValueType = typeof(double);
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.Format = "F";
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ReadOnly = false;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.StrictValueType = true;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Maximum = double.MaxValue;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.Minimum = double.MinValue;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.ValidateValue.NumberRequired = true;
            this.VYTDPD_GridBoundColumn_for_grdYTDTotals.StyleInfo.WrapText = false;
            // 
            // gridAgentOrganizer
            // 
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridFacilitiesAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridFreezeColumnAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridValidationManagerAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridUndoAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridCutCopyPasteAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridColumnSaverAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridColumnIndicatorsAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridFillDownAgent);
            this.gridAgentOrganizer.ActivationPipeline.Add(this.gridDynamicStyleSetupAgent);
            this.gridAgentOrganizer.BucketName = "BegBalSettingsCoordinator";
            this.gridAgentOrganizer.ControlColumnsName = "ControlColumns";
            this.gridAgentOrganizer.DelayActivation = true;
            this.gridAgentOrganizer.Grid = this.grdYTDTotals;
            this.gridAgentOrganizer.GridName = "grdYTDTotals";
            this.gridAgentOrganizer.RequiredColumns.AddRange(new string[] {
            "VENDOR",
            "VNAME",
            "VTY1099",
            "VYTDAMT",
            "VYTDPD"});
            this.gridAgentOrganizer.RequiredColumnsName = "RequiredColumns";
            this.gridAgentOrganizer.SettingsCoordinatorName = "BegBalSettingsCoordinator";
            this.gridAgentOrganizer.workingSet = null;
            // 
            // gridFacilitiesAgent
            // 
            this.gridFacilitiesAgent.BufferColumn = "";
            this.gridFacilitiesAgent.ControlColumns = "ControlColumns";
            this.gridFacilitiesAgent.FillLastColumn = true;
            this.gridFacilitiesAgent.GridHelp = "GridHelp";
            this.gridFacilitiesAgent.InstanceName = "GridFacilitiesAgent";
            this.gridFacilitiesAgent.RequiredColumns = "RequiredColumns";
            this.gridFacilitiesAgent.RowHeaderWidth = 20;
            this.gridFacilitiesAgent.SelectAll = true;
            // 
            // gridFreezeColumnAgent
            // 
            this.gridFreezeColumnAgent.InstanceName = "GridFreezeColumnAgent";
            // 
            // gridValidationManagerAgent
            // 
            this.gridValidationManagerAgent.DataTableEventController = "DataTableEventController";
            this.gridValidationManagerAgent.InstanceName = "GridValidationManagerAgentSyncfusion";
            this.gridValidationManagerAgent.StickMessages = false;
            // 
            // gridUndoAgent
            // 
            this.gridUndoAgent.EnableRedo = true;
            this.gridUndoAgent.EnableUndo = true;
            this.gridUndoAgent.InstanceName = "GridUndoAgent";
            // 
            // gridCutCopyPasteAgent
            // 
            this.gridCutCopyPasteAgent.CopyOptions.EnabledOption = Sage.Windows.Forms.AOF.ClipboardEnabledOptions.WhenFacilitiesIsUserNavigable;
            this.gridCutCopyPasteAgent.CopyOptions.Show = true;
            this.gridCutCopyPasteAgent.CutOptions.EnabledOption = Sage.Windows.Forms.AOF.ClipboardEnabledOptions.WhenFacilitiesIsUserNavigable;
            this.gridCutCopyPasteAgent.CutOptions.Show = true;
            this.gridCutCopyPasteAgent.IncludeHiddenColumns = false;
            this.gridCutCopyPasteAgent.InstanceName = "GridCutCopyPasteAgent";
            this.gridCutCopyPasteAgent.PasteOptions.EnabledOption = Sage.Windows.Forms.AOF.ClipboardEnabledOptions.WhenFacilitiesIsUserNavigable;
            this.gridCutCopyPasteAgent.PasteOptions.Show = true;
            this.gridCutCopyPasteAgent.PasteWarningRowCountThreshold = 10;
            // 
            // gridColumnSaverAgent
            // 
            this.gridColumnSaverAgent.InstanceName = "GridColumnSaverAgent";
            this.gridColumnSaverAgent.SettingsCoordinator = "BegBalSettingsCoordinator";
            // 
            // gridColumnIndicatorsAgent
            // 
            this.gridColumnIndicatorsAgent.ControlColumns = "ControlColumns";
            this.gridColumnIndicatorsAgent.DisplayHiddenColumnIndicator = true;
            this.gridColumnIndicatorsAgent.DisplayLockColumnIndicator = true;
            this.gridColumnIndicatorsAgent.DisplayTip = true;
            this.gridColumnIndicatorsAgent.HiddenIndicatorColor = System.Drawing.Color.DarkGreen;
            this.gridColumnIndicatorsAgent.InstanceName = "GridColumnIndicatorsAgentSyncfusion";
            this.gridColumnIndicatorsAgent.LockIndicatorColor = System.Drawing.Color.RoyalBlue;
            // 
            // gridFillDownAgent
            // 
            this.gridFillDownAgent.EnabledForColumns.AddRange(new string[] {
            "VTY1099",
            "VYTDAMT",
            "VYTDPD"});
            this.gridFillDownAgent.InstanceName = "GridFillDownAgent";
            // 
            // controlInitializationAgent
            // 
            this.controlInitializationAgent.ControlContainer = "ControlContainer";
            this.controlInitializationAgent.ControlExtender = "ControlExtender";
            this.controlInitializationAgent.InstanceName = "ControlInitializationAgent";
            this.controlInitializationAgent.MetaDataConnectionType = Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent.MetaDataSource.Silverlight;
            // 
            // gridDynamicStyleSetupAgent
            // 
            this.gridDynamicStyleSetupAgent.Grid = "grdYTDTotals";
            this.gridDynamicStyleSetupAgent.InstanceName = "GridDynamicStyleSetupAgent";
            this.gridDynamicStyleSetupAgent.StyleCriteria = "StyleCriteria";
            // 
            // APYTDPaidTotalsSimplePage
            // 
            this.agentControlExtender.SetColumnName(this, null);
            this.Controls.Add(this.grdYTDTotals);
            this.Controls.Add(this.pnlText);
            this.agentControlExtender.SetMappingName(this, null);
            this.Name = "APYTDPaidTotalsSimplePage";
            this.Size = new System.Drawing.Size(496, 424);
            this.agentControlExtender.SetSourceTableName(this, null);
            this.agentControlExtender.SetTableName(this, null);
            this.pnlText.ResumeLayout(false);
            this.pnlCopyPasteInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdYTDTotals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridAgentOrganizer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.agentControlExtender)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
