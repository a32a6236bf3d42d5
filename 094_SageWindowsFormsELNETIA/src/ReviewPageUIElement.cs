/*
 * Runs the review step of a wizard: on activation it shows a wait animation, disables Back and
 * Next, starts a CountThread and polls it with a 250 ms timer on the UI thread until it stops,
 * then builds the review panel. GetCountAndGridData fills three fields from the IReviewPage in the
 * working set: _numberOfEntities, _criteriaSummaryDataView and _reviewPageGridColumns.
 * InitializeReviewPanel reads those fields to show the count, a recommended-maximum warning, the
 * journal destination, an optional Yes/No confirmation and a grid that can be exported to Excel.
 * The host is driven only through the Enable/Disable and ChangeNextButtonText events: Next reads
 * START while this page is active and NEXT again after a successful deactivation.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using System.Resources;
using System.Reflection;
using System.ComponentModel;
using System.Collections.Specialized;
using System.Timers;

using Sage.AOF;
using Sage.Diagnostics;
using Sage.Business.ELNETIA;

using Sage.Windows.Forms.Controls;

namespace Sage.Windows.Forms.ELNETIA
{
	public class ReviewPageUIElement : UIElementsBase
	{
		//Fields

		private System.Windows.Forms.Label warningLbl;
		private System.Windows.Forms.Label entitiesLbl;
		private System.Windows.Forms.Panel warningPnl;
		private System.Windows.Forms.PictureBox entitiesPictureBox;
		private System.Windows.Forms.PictureBox warningPictureBox;
		private System.Windows.Forms.Panel criteriaSummaryPnl;
		private System.Windows.Forms.Panel instructionsPnl;
		private System.Windows.Forms.Label instructionsLbl;
		private System.Windows.Forms.Panel entitiesPnl;
		private System.Windows.Forms.Panel spacerPnl;
		private ResourceManager _resourceManager;
		private System.Windows.Forms.Panel waitProgressPnl;
		private Sage.Windows.Forms.Controls.WaitProgressControl waitProgressControl;
		/// <summary>
		/// Written by GetCountAndGridData. A value of 0 selects the nothing-meets warning, and
		/// exactly 1 selects the singular noun and MEETS.
		/// </summary>
		private int _numberOfEntities;
		/// <summary>
		/// Replaced on every activation, and the previous instance is disposed first.
		/// </summary>
		private CountThread _thread;
		private System.Windows.Forms.Panel reviewPagePnl;
		private System.Windows.Forms.Panel journalInfoPnl;
		private System.Windows.Forms.Label journalInfoLbl;
		private System.Windows.Forms.Panel confirmationOptionPnl;
		private System.Windows.Forms.Label confirmationOptionLbl;
		private System.Windows.Forms.RadioButton confirmationOptionRadioBtnYes;
		private System.Windows.Forms.RadioButton confirmationOptionRadioBtnNo;
		private System.Windows.Forms.Panel CriteriaSummaryTxtPnl;
		private System.Windows.Forms.TextBox criteriaSummaryTxt; 
		/// <summary>
		/// Polls _thread every 250 ms. It is disposed and nulled once the thread stops.
		/// </summary>
		private System.Timers.Timer _timer;
		/// <summary>
		/// Exists only while a grid has been built. It is created and disposed together with
		/// _selectionGridComponent.
		/// </summary>
		private Sage.AOF.TaskSession _taskSessionForGridExports;
		/// <summary>
		/// A null value means there is no grid, and CheckAndDisplayGrid then hides it.
		/// </summary>
		private DataView _criteriaSummaryDataView;
		private System.Windows.Forms.Panel CriteriaSummaryGridPnl;
		private System.Windows.Forms.Panel CriteriaSummaryGridSpacerPnl;
		private System.Windows.Forms.Panel CriteriaSummaryGridDataPnl;
		private System.Windows.Forms.Panel CriteriaSummaryGridHdrPnl;
		private Syncfusion.Windows.Forms.Grid.GridDataBoundGrid CriteriaSummaryDataBoundGrid;
		private System.Windows.Forms.Label CriteriaSummaryGridHdrLbl;
		private System.Windows.Forms.LinkLabel CriteriaSummaryGridHdrExportExcelLink;
		/// <summary>
		/// Each key is a grid mapping name, and the first value stored under that key is its header
		/// text.
		/// </summary>
		private System.Collections.Specialized.NameValueCollection _reviewPageGridColumns;

		private Sage.Windows.Forms.CompositeControls.SelectionGridComponent _selectionGridComponent;
		/// <summary>
		/// Replaced each time the selection grid component asks for agents.
		/// </summary>
		private Sage.Windows.Forms.AOF.GridExportToExcelAgentSyncfusion _gridExportToExcelAgent;

		//Events

		public event EventHandler DisableNext;
		public event EventHandler EnableNext;
		public event EventHandler DisableBack;
		public event EventHandler EnableBack;
		public event ChangeTextEventHandler ChangeNextButtonText;

		/// <summary>
		/// Initializes a new instance of the ReviewPageUIElement class.
		/// </summary>
		public ReviewPageUIElement(object workingSet)
			: base(workingSet)
		{
			// This call is required by the Windows.Forms form designer.
			InitializeComponent();

			// Set the default value so we can replace with actual values later in performing the transfer
			confirmationOptionRadioBtnNo.Checked = true;

			// All runtime text for labels and messages is formatted from this embedded
			// StringTable.
			_resourceManager = new ResourceManager("Sage.Windows.Forms.ELNETIA.StringTable", Assembly.GetExecutingAssembly());

			Description = _resourceManager.GetString( "REVIEW_SUBTITLE" );
		}

		/// <summary>
		/// Dispose of the resources (other than memory) used by the <see cref="ReviewPageUIElement"/>.
		/// </summary>
		/// <param name="disposing">
		/// <b>true</b> if managed resources should be disposed; otherwise, <b>false</b>.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReviewPageUIElement));

			this.entitiesLbl = new System.Windows.Forms.Label();
			this.warningLbl = new System.Windows.Forms.Label();
			this.warningPnl = new System.Windows.Forms.Panel();
			this.warningPictureBox = new System.Windows.Forms.PictureBox();
			this.entitiesPnl = new System.Windows.Forms.Panel();
			this.entitiesPictureBox = new System.Windows.Forms.PictureBox();
			this.criteriaSummaryPnl = new System.Windows.Forms.Panel();
			this.CriteriaSummaryGridPnl = new System.Windows.Forms.Panel();
			this.CriteriaSummaryGridDataPnl = new System.Windows.Forms.Panel();
			this.CriteriaSummaryDataBoundGrid = new Syncfusion.Windows.Forms.Grid.GridDataBoundGrid();
			this.CriteriaSummaryGridHdrPnl = new System.Windows.Forms.Panel();
			this.CriteriaSummaryGridHdrExportExcelLink = new System.Windows.Forms.LinkLabel();
			this.CriteriaSummaryGridHdrLbl = new System.Windows.Forms.Label();
			this.CriteriaSummaryGridSpacerPnl = new System.Windows.Forms.Panel();
			this.CriteriaSummaryTxtPnl = new System.Windows.Forms.Panel();
			this.criteriaSummaryTxt = new System.Windows.Forms.TextBox();
			this.instructionsPnl = new System.Windows.Forms.Panel();
			this.instructionsLbl = new System.Windows.Forms.Label();
			this.spacerPnl = new System.Windows.Forms.Panel();
			this.waitProgressPnl = new System.Windows.Forms.Panel();
			this.waitProgressControl = new Sage.Windows.Forms.Controls.WaitProgressControl();
			this.reviewPagePnl = new System.Windows.Forms.Panel();
			this.journalInfoPnl = new System.Windows.Forms.Panel();
			this.journalInfoLbl = new System.Windows.Forms.Label();
			this.confirmationOptionPnl = new System.Windows.Forms.Panel();
			this.confirmationOptionRadioBtnYes = new System.Windows.Forms.RadioButton();
			this.confirmationOptionRadioBtnNo = new System.Windows.Forms.RadioButton();
			this.confirmationOptionLbl = new System.Windows.Forms.Label();
			this.warningPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).BeginInit();
			this.entitiesPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.entitiesPictureBox)).BeginInit();
			this.criteriaSummaryPnl.SuspendLayout();
			this.CriteriaSummaryGridPnl.SuspendLayout();
			this.CriteriaSummaryGridDataPnl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.CriteriaSummaryDataBoundGrid)).BeginInit();
			this.CriteriaSummaryGridHdrPnl.SuspendLayout();
			this.CriteriaSummaryTxtPnl.SuspendLayout();
			this.instructionsPnl.SuspendLayout();
			this.waitProgressPnl.SuspendLayout();
			this.reviewPagePnl.SuspendLayout();
			this.journalInfoPnl.SuspendLayout();
			this.confirmationOptionPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// entitiesLbl
			// 
			this.entitiesLbl.Dock = DockStyle.Fill;
			this.entitiesLbl.Location = new System.Drawing.Point(36, 0);
			this.entitiesLbl.Name = "entitiesLbl";
			this.entitiesLbl.Size = new System.Drawing.Size(660, 46);
			this.entitiesLbl.TabIndex = 0;
			this.entitiesLbl.Text = "{0} {1}  meet the criteria and will be moved.";
			this.entitiesLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// warningLbl
			// 
			this.warningLbl.Dock = DockStyle.Fill;
			this.warningLbl.Location = new System.Drawing.Point(36, 0);
			this.warningLbl.Name = "warningLbl";
			this.warningLbl.Size = new System.Drawing.Size(658, 44);
			this.warningLbl.TabIndex = 1;
			this.warningLbl.Text = "Moving more than {0} {1} may take a long time. To reduce the number of {1}, click [Back] and change the criteria.";
			this.warningLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// warningPnl
			// 
			this.warningPnl.BackColor = System.Drawing.SystemColors.Info;
			this.warningPnl.BorderStyle = BorderStyle.FixedSingle;
			this.warningPnl.ForeColor = System.Drawing.SystemColors.ControlText;
			this.warningPnl.Controls.Add(this.warningLbl);
			this.warningPnl.Controls.Add(this.warningPictureBox);
			this.warningPnl.Dock = DockStyle.Top;
			this.warningPnl.Location = new System.Drawing.Point(0, 46);
			this.warningPnl.Name = "warningPnl";
			this.warningPnl.Size = new System.Drawing.Size(696, 46);
			this.warningPnl.TabIndex = 3;
			//
			// warningPictureBox
			//
			this.warningPictureBox.Dock = DockStyle.Left;
			this.warningPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("warningPictureBox.Image")));
			this.warningPictureBox.Location = new System.Drawing.Point(0, 0);
			this.warningPictureBox.Name = "warningPictureBox";
			this.warningPictureBox.Size = new System.Drawing.Size(36, 44);
			this.warningPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			this.warningPictureBox.TabIndex = 4;
			this.warningPictureBox.TabStop = false;
			// 
			// entitiesPnl
			// 
			this.entitiesPnl.Controls.Add(this.entitiesLbl);
			this.entitiesPnl.Controls.Add(this.entitiesPictureBox);
			this.entitiesPnl.Dock = DockStyle.Top;
			this.entitiesPnl.Location = new System.Drawing.Point(0, 0);
			this.entitiesPnl.Name = "entitiesPnl";
			this.entitiesPnl.Size = new System.Drawing.Size(696, 46);
			this.entitiesPnl.TabIndex = 4;
			//
			// entitiesPictureBox
			//
			this.entitiesPictureBox.Dock = DockStyle.Left;
			this.entitiesPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("entitiesPictureBox.Image")));
			this.entitiesPictureBox.Location = new System.Drawing.Point(0, 0);
			this.entitiesPictureBox.Name = "entitiesPictureBox";
			this.entitiesPictureBox.Size = new System.Drawing.Size(36, 46);
			this.entitiesPictureBox.SizeMode = PictureBoxSizeMode.CenterImage;
			this.entitiesPictureBox.TabIndex = 5;
			this.entitiesPictureBox.TabStop = false;
			this.entitiesPictureBox.Visible = false;
			
			// 
			// criteriaSummaryPnl
			// 
			this.criteriaSummaryPnl.BorderStyle = BorderStyle.FixedSingle;
			this.criteriaSummaryPnl.Controls.Add(this.CriteriaSummaryGridPnl);
			this.criteriaSummaryPnl.Controls.Add(this.CriteriaSummaryTxtPnl);
			this.criteriaSummaryPnl.Dock = DockStyle.Fill;
			this.criteriaSummaryPnl.Location = new System.Drawing.Point(0, 98);
			this.criteriaSummaryPnl.Name = "criteriaSummaryPnl";
			this.criteriaSummaryPnl.Size = new System.Drawing.Size(696, 198);
			this.criteriaSummaryPnl.TabIndex = 5;
			// 
			// CriteriaSummaryGridPnl
			// 
			this.CriteriaSummaryGridPnl.Controls.Add(this.CriteriaSummaryGridDataPnl);
			this.CriteriaSummaryGridPnl.Controls.Add(this.CriteriaSummaryGridHdrPnl);
			this.CriteriaSummaryGridPnl.Controls.Add(this.CriteriaSummaryGridSpacerPnl);
			this.CriteriaSummaryGridPnl.Dock = DockStyle.Bottom;
			this.CriteriaSummaryGridPnl.Location = new System.Drawing.Point(0, 56);
			this.CriteriaSummaryGridPnl.Name = "CriteriaSummaryGridPnl";
			this.CriteriaSummaryGridPnl.Size = new System.Drawing.Size(694, 140);
			this.CriteriaSummaryGridPnl.TabIndex = 7;
			// 
			// CriteriaSummaryGridDataPnl
			// 
			this.CriteriaSummaryGridDataPnl.Controls.Add(this.CriteriaSummaryDataBoundGrid);
			this.CriteriaSummaryGridDataPnl.Dock = DockStyle.Fill;
			this.CriteriaSummaryGridDataPnl.Location = new System.Drawing.Point(0, 27);
			this.CriteriaSummaryGridDataPnl.Name = "CriteriaSummaryGridDataPnl";
			this.CriteriaSummaryGridDataPnl.Size = new System.Drawing.Size(694, 113);
			this.CriteriaSummaryGridDataPnl.TabIndex = 3;
			// 
			// CriteriaSummaryDataBoundGrid
			// 
			this.CriteriaSummaryDataBoundGrid.AllowDragSelectedCols = true;
			this.CriteriaSummaryDataBoundGrid.Dock = DockStyle.Fill;
			this.CriteriaSummaryDataBoundGrid.Location = new System.Drawing.Point(0, 0);
			this.CriteriaSummaryDataBoundGrid.Name = "CriteriaSummaryDataBoundGrid";
			this.CriteriaSummaryDataBoundGrid.OptimizeInsertRemoveCells = true;
			this.CriteriaSummaryDataBoundGrid.ShowCurrentCellBorderBehavior = Syncfusion.Windows.Forms.Grid.GridShowCurrentCellBorder.GrayWhenLostFocus;
			this.CriteriaSummaryDataBoundGrid.Size = new System.Drawing.Size(694, 113);
			this.CriteriaSummaryDataBoundGrid.SmartSizeBox = false;
			this.CriteriaSummaryDataBoundGrid.SortBehavior = Syncfusion.Windows.Forms.Grid.GridSortBehavior.DoubleClick;
			this.CriteriaSummaryDataBoundGrid.TabIndex = 1;
			this.CriteriaSummaryDataBoundGrid.Text = "gridDataBoundGrid1";
			this.CriteriaSummaryDataBoundGrid.UseListChangedEvent = true;
			// 
			// CriteriaSummaryGridHdrPnl
			// 
			this.CriteriaSummaryGridHdrPnl.Controls.Add(this.CriteriaSummaryGridHdrExportExcelLink);
			this.CriteriaSummaryGridHdrPnl.Controls.Add(this.CriteriaSummaryGridHdrLbl);
			this.CriteriaSummaryGridHdrPnl.Dock = DockStyle.Top;
			this.CriteriaSummaryGridHdrPnl.Location = new System.Drawing.Point(0, 6);
			this.CriteriaSummaryGridHdrPnl.Name = "CriteriaSummaryGridHdrPnl";
			this.CriteriaSummaryGridHdrPnl.Size = new System.Drawing.Size(694, 21);
			this.CriteriaSummaryGridHdrPnl.TabIndex = 2;
			// 
			// CriteriaSummaryGridHdrExportExcelLink
			// 
			this.CriteriaSummaryGridHdrExportExcelLink.AutoSize = true;
			this.CriteriaSummaryGridHdrExportExcelLink.Dock = DockStyle.Right;
			this.CriteriaSummaryGridHdrExportExcelLink.Location = new System.Drawing.Point(616, 0);
			this.CriteriaSummaryGridHdrExportExcelLink.Name = "CriteriaSummaryGridHdrExportExcelLink";
			this.CriteriaSummaryGridHdrExportExcelLink.Size = new System.Drawing.Size(78, 13);
			this.CriteriaSummaryGridHdrExportExcelLink.TabIndex = 2;
			this.CriteriaSummaryGridHdrExportExcelLink.TabStop = true;
			this.CriteriaSummaryGridHdrExportExcelLink.Text = "Export to Excel";
			this.CriteriaSummaryGridHdrExportExcelLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.CriteriaSummaryGridHdrExportExcelLink_LinkClicked);
			// 
			// CriteriaSummaryGridHdrLbl
			// 
			this.CriteriaSummaryGridHdrLbl.AutoSize = true;
			this.CriteriaSummaryGridHdrLbl.Dock = DockStyle.Fill;
			this.CriteriaSummaryGridHdrLbl.Location = new System.Drawing.Point(0, 0);
			this.CriteriaSummaryGridHdrLbl.Name = "CriteriaSummaryGridHdrLbl";
			this.CriteriaSummaryGridHdrLbl.Size = new System.Drawing.Size(114, 13);
			this.CriteriaSummaryGridHdrLbl.TabIndex = 1;
			this.CriteriaSummaryGridHdrLbl.Text = "Selected to be moved:";
			// 
			// CriteriaSummaryGridSpacerPnl
			// 
			this.CriteriaSummaryGridSpacerPnl.Dock = DockStyle.Top;
			this.CriteriaSummaryGridSpacerPnl.Location = new System.Drawing.Point(0, 0);
			this.CriteriaSummaryGridSpacerPnl.Name = "CriteriaSummaryGridSpacerPnl";
			this.CriteriaSummaryGridSpacerPnl.Size = new System.Drawing.Size(694, 6);
			this.CriteriaSummaryGridSpacerPnl.TabIndex = 1;
			// 
			// CriteriaSummaryTxtPnl
			// 
			this.CriteriaSummaryTxtPnl.Controls.Add(this.criteriaSummaryTxt);
			this.CriteriaSummaryTxtPnl.Location = new System.Drawing.Point(0, 0);
			this.CriteriaSummaryTxtPnl.Name = "CriteriaSummaryTxtPnl";
			this.CriteriaSummaryTxtPnl.Size = new System.Drawing.Size(694, 56);
			this.CriteriaSummaryTxtPnl.TabIndex = 9;
			// 
			// criteriaSummaryTxt
			// 
			this.criteriaSummaryTxt.BackColor = System.Drawing.SystemColors.Window;
			this.criteriaSummaryTxt.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.criteriaSummaryTxt.Cursor = System.Windows.Forms.Cursors.Default;
			this.criteriaSummaryTxt.Dock = DockStyle.Fill;
			this.criteriaSummaryTxt.Location = new System.Drawing.Point(0, 0);
			this.criteriaSummaryTxt.Multiline = true;
			this.criteriaSummaryTxt.Name = "criteriaSummaryTxt";
			this.criteriaSummaryTxt.ReadOnly = true;
			this.criteriaSummaryTxt.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.criteriaSummaryTxt.Size = new System.Drawing.Size(694, 56);
			this.criteriaSummaryTxt.TabIndex = 7;
			this.criteriaSummaryTxt.TabStop = false;
			// 
			// instructionsPnl
			// 
			this.instructionsPnl.Controls.Add(this.instructionsLbl);
			this.instructionsPnl.Dock = DockStyle.Bottom;
			this.instructionsPnl.Location = new System.Drawing.Point(0, 393);
			this.instructionsPnl.Name = "instructionsPnl";
			this.instructionsPnl.Padding = new Padding(0, 3, 0, 0);
			this.instructionsPnl.Size = new System.Drawing.Size(696, 23);
			this.instructionsPnl.TabIndex = 7;
			// 
			// instructionsLbl
			// 
			this.instructionsLbl.Dock = DockStyle.Fill;
			this.instructionsLbl.Location = new System.Drawing.Point(0, 3);
			this.instructionsLbl.Name = "instructionsLbl";
			this.instructionsLbl.Size = new System.Drawing.Size(696, 20);
			this.instructionsLbl.TabIndex = 8;
			this.instructionsLbl.Text = "Click [Start] to move the selected data.";
			// 
			// spacerPnl
			// 
			this.spacerPnl.Dock = DockStyle.Top;
			this.spacerPnl.Location = new System.Drawing.Point(0, 92);
			this.spacerPnl.Name = "spacerPnl";
			this.spacerPnl.Size = new System.Drawing.Size(696, 6);
			this.spacerPnl.TabIndex = 8;
			this.spacerPnl.Visible = false;
			// 
			// waitProgressPnl
			// 
			this.waitProgressPnl.Controls.Add(this.waitProgressControl);
			this.waitProgressPnl.Dock = DockStyle.Top;
			this.waitProgressPnl.Location = new System.Drawing.Point(0, 0);
			this.waitProgressPnl.Name = "waitProgressPnl";
			this.waitProgressPnl.Size = new System.Drawing.Size(696, 40);
			this.waitProgressPnl.TabIndex = 9;
			// 
			// waitProgressControl
			// 
			this.waitProgressControl.ControlText = new string[0];
			this.waitProgressControl.Dock = DockStyle.Fill;
			this.waitProgressControl.Location = new System.Drawing.Point(0, 0);
			this.waitProgressControl.Name = "waitProgressControl";
			this.waitProgressControl.Size = new System.Drawing.Size(696, 40);
			this.waitProgressControl.TabIndex = 0;
			// 
			// reviewPagePnl
			// 
			this.reviewPagePnl.Controls.Add(this.criteriaSummaryPnl);
			this.reviewPagePnl.Controls.Add(this.journalInfoPnl);
			this.reviewPagePnl.Controls.Add(this.confirmationOptionPnl);
			this.reviewPagePnl.Controls.Add(this.instructionsPnl);
			this.reviewPagePnl.Controls.Add(this.spacerPnl);
			this.reviewPagePnl.Controls.Add(this.warningPnl);
			this.reviewPagePnl.Controls.Add(this.entitiesPnl);
			this.reviewPagePnl.Dock = DockStyle.Fill;
			this.reviewPagePnl.Location = new System.Drawing.Point(0, 40);
			this.reviewPagePnl.Name = "reviewPagePnl";
			this.reviewPagePnl.Size = new System.Drawing.Size(696, 416);
			this.reviewPagePnl.TabIndex = 9;
			// 
			// journalInfoPnl
			// 
			this.journalInfoPnl.Controls.Add(this.journalInfoLbl);
			this.journalInfoPnl.Dock = DockStyle.Bottom;
			this.journalInfoPnl.Location = new System.Drawing.Point(0, 296);
			this.journalInfoPnl.Name = "journalInfoPnl";
			this.journalInfoPnl.Padding = new Padding(0, 6, 0, 0);
			this.journalInfoPnl.Size = new System.Drawing.Size(696, 65);
			this.journalInfoPnl.TabIndex = 9;
			// 
			// journalInfoLbl
			// 
			this.journalInfoLbl.Dock = DockStyle.Fill;
			this.journalInfoLbl.Location = new System.Drawing.Point(0, 6);
			this.journalInfoLbl.Name = "journalInfoLbl";
			this.journalInfoLbl.Size = new System.Drawing.Size(696, 59);
			this.journalInfoLbl.TabIndex = 0;
			// 
			// confirmationOptionPnl
			// 
			this.confirmationOptionPnl.Controls.Add(this.confirmationOptionRadioBtnYes);
			this.confirmationOptionPnl.Controls.Add(this.confirmationOptionRadioBtnNo);
			this.confirmationOptionPnl.Controls.Add(this.confirmationOptionLbl);
			this.confirmationOptionPnl.Dock = DockStyle.Bottom;
			this.confirmationOptionPnl.Location = new System.Drawing.Point(0, 361);
			this.confirmationOptionPnl.Name = "confirmationOptionPnl";
			this.confirmationOptionPnl.Size = new System.Drawing.Size(696, 32);
			this.confirmationOptionPnl.TabIndex = 10;
			// 
			// confirmationOptionRadioBtnYes
			// 
			this.confirmationOptionRadioBtnYes.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			this.confirmationOptionRadioBtnYes.Location = new System.Drawing.Point(609, 0);
			this.confirmationOptionRadioBtnYes.Name = "confirmationOptionRadioBtnYes";
			this.confirmationOptionRadioBtnYes.Size = new System.Drawing.Size(44, 17);
			this.confirmationOptionRadioBtnYes.TabIndex = 2;
			this.confirmationOptionRadioBtnYes.TabStop = true;
			this.confirmationOptionRadioBtnYes.Text = "Yes";
			this.confirmationOptionRadioBtnYes.UseVisualStyleBackColor = true;
			// 
			// confirmationOptionRadioBtnNo
			// 
			this.confirmationOptionRadioBtnNo.Anchor = (AnchorStyles.Right | AnchorStyles.Top);
			this.confirmationOptionRadioBtnNo.Location = new System.Drawing.Point(657, 0);
			this.confirmationOptionRadioBtnNo.Name = "confirmationOptionRadioBtnNo";
			this.confirmationOptionRadioBtnNo.Size = new System.Drawing.Size(39, 17);
			this.confirmationOptionRadioBtnNo.TabIndex = 1;
			this.confirmationOptionRadioBtnNo.TabStop = true;
			this.confirmationOptionRadioBtnNo.Text = "No";
			this.confirmationOptionRadioBtnNo.UseVisualStyleBackColor = true;
			// 
			// confirmationOptionLbl
			// 
			this.confirmationOptionLbl.Anchor = (AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Left);
			this.confirmationOptionLbl.Location = new System.Drawing.Point(0, 0);
			this.confirmationOptionLbl.Name = "confirmationOptionLbl";
			this.confirmationOptionLbl.Size = new System.Drawing.Size(598, 35);
			this.confirmationOptionLbl.TabIndex = 0;
			this.confirmationOptionLbl.Text = "Once you click [Start], the process of moving the {0} will begin.  Are you ready to continue?";
			// 
			// ReviewPageUIElement
			// 
			this.Controls.Add(this.reviewPagePnl);
			this.Controls.Add(this.waitProgressPnl);
			this.Name = "ReviewPageUIElement";
			this.Size = new System.Drawing.Size(696, 456);
			this.warningPnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.warningPictureBox)).EndInit();
			this.entitiesPnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.entitiesPictureBox)).EndInit();
			this.criteriaSummaryPnl.ResumeLayout(false);
			this.CriteriaSummaryGridPnl.ResumeLayout(false);
			this.CriteriaSummaryGridDataPnl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.CriteriaSummaryDataBoundGrid)).EndInit();
			this.CriteriaSummaryGridHdrPnl.ResumeLayout(false);
			this.CriteriaSummaryGridHdrPnl.PerformLayout();
			this.CriteriaSummaryTxtPnl.ResumeLayout(false);
			this.CriteriaSummaryTxtPnl.PerformLayout();
			this.instructionsPnl.ResumeLayout(false);
			this.waitProgressPnl.ResumeLayout(false);
			this.reviewPagePnl.ResumeLayout(false);
			this.journalInfoPnl.ResumeLayout(false);
			this.confirmationOptionPnl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Initializes the wait progress control and status lable
		/// </summary>
		public override bool OnElementActivate() 
		{
			// Panel visibility is swapped inside one layout pass. Layout resumes before the
			// navigation events fire and the thread starts.
			this.SuspendLayout();

			// Next is relabelled START while this page is active. OnElementDeactivate restores
			// NEXT.
			if (null != this.ChangeNextButtonText)
			{
				string start = _resourceManager.GetString("START").ToString();
				this.ChangeNextButtonText(this, new ChangeTextEventArgs(start));
			}

			reviewPagePnl.Visible = false;
			waitProgressPnl.Visible = true;
			// HideGrid also docks the text panel to Fill, so a grid from an earlier activation is
			// not left visible under the wait panel.
			HideGrid();

			IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");

			string[] waitProgressControlText = new string[1];
			// The plural form of DataType fills the first placeholder of LOOKING.
			waitProgressControlText[0] = string.Format(_resourceManager.GetString("LOOKING"), 
				FormattingService.ModifyString(reviewPage.DataType, FormattingService.Modifier.PluralNoun));
			waitProgressControl.ControlText = waitProgressControlText;
			this.waitProgressControl.Start();

			this.ResumeLayout();

			// Navigation stays disabled until InitializeReviewPanel raises EnableNext and
			// EnableBack.
			if (null != this.DisableNext) 
			{
				this.DisableNext(this, new EventArgs());
			}
			if (null != this.DisableBack) 
			{
				this.DisableBack(this, new EventArgs());
			}

			// A CountThread left from an earlier activation is disposed and dropped before a new
			// one is created and invoked.
			if (null != this._thread)
			{
				this._thread.Dispose();
				this._thread = null;
			}
			this._thread = new CountThread(this);
			this._thread.Invoke();

			// A timer still running from an earlier activation is disposed, so it cannot call
			// InitializeReviewPage as well.
			if (this._timer != null)
			{
				this._timer.Dispose();
				this._timer = null;
			}

			this._timer = new System.Timers.Timer(250);
			this._timer.Elapsed += new ElapsedEventHandler(this.OnTimeElapsed);
			// With the control as SynchronizingObject, Elapsed is marshalled to the UI thread, so
			// OnTimeElapsed can touch controls directly.
			this._timer.SynchronizingObject = this;
			this._timer.Enabled = true;

			return base.OnElementActivate();
		}

		/// <summary>
		/// Validates the summary page based upon the specific 
		/// conditions of the operation being run.
		/// </summary>
		/// <param name="eDirection">Contains the direction wizard button pressed</param>
		/// <returns></returns>
		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection) 
		{
			// Only Forward is checked. Back skips validation but still restores the NEXT text.
			if (ElementDeactivationDirection.Forward == eDirection) 
			{
				bool bValid = true;

				IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");

				// When the confirmation option is shown, Yes must be chosen. Because the
				// constructor checks No, the user has to make an explicit choice.
				if (reviewPage.DisplayConfirmationOption && !confirmationOptionRadioBtnYes.Checked)
				{
					string reviewMustSelectYes = string.Format(_resourceManager.GetString("REVIEW_MUST_SELECT_YES"), 
						FormattingService.ModifyString(reviewPage.DataType, FormattingService.Modifier.PluralNoun));
					MessageBox.Show(this, reviewMustSelectYes,
						_resourceManager.GetString("REVIEW_ERROR"), MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}

				// Business validation runs last. A false result keeps the wizard on this page and
				// leaves the button reading START.
				bValid = reviewPage.Validate(WorkingSetReferenceAsObject);
				if (!bValid)
				{
					return false;
				}
			}

			if (null != this.ChangeNextButtonText)
			{
				string next = _resourceManager.GetString("NEXT").ToString();
				this.ChangeNextButtonText(this, new ChangeTextEventArgs(next));
			}

			return base.OnElementDeactivate(eDirection);
		}

		/// <summary>
		/// Fetches the count and grid data under a lock on the type object, so calls from every
		/// instance are serialized. Exceptions are logged and not rethrown, so a failure after the
		/// count leaves _numberOfEntities updated while the grid fields keep their earlier values.
		/// </summary>
		public void GetCountAndGridData()
		{
			VerboseTrace.WriteLine(this, "Invoked;  acquiring lock on typeof(ReviewPageUIElement)");
			try
			{
				lock (typeof(ReviewPageUIElement))
				{
					VerboseTrace.WriteLine(this, "Lock typeof(ReviewPageUIElement) acquired");

					PerfTimer myTimer = new PerfTimer(PerfTimer.OutputType.VerboseTrace);
					myTimer.Start();
					IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");
					_numberOfEntities = reviewPage.NumberOfEntities;
					VerboseTrace.WriteLine(
						this,
						"It took {0} seconds to count {1} {2}.",
						myTimer.IntervalTime,
						_numberOfEntities,
						FormattingService.ModifyString(reviewPage.DataType, FormattingService.Modifier.PluralNoun));

					string summaryDescription = string.Empty;
					NameValueCollection reviewPageGridColumns = null;
					// The description and the column map come back as out parameters. A null
					// DataView means no grid will be shown.
					_criteriaSummaryDataView = reviewPage.CriteriaSummaryGridData(out summaryDescription,out reviewPageGridColumns);
					// Only a non-null description replaces the header label. BeginInvoke is
					// asynchronous, so the label may change after this method returns.
					if (null != summaryDescription)
					{
						// The label update is posted to the UI thread from the count thread.
						this.BeginInvoke(new MethodInvoker(delegate { this.CriteriaSummaryGridHdrLbl.Text = summaryDescription; }));
					}
					// The map is stored even when null, and CheckAndDisplayGrid then adds no bound
					// columns.
					this._reviewPageGridColumns = reviewPageGridColumns;
					if (null != _criteriaSummaryDataView)
					{
						VerboseTrace.WriteLine(this, "It took {0} seconds to retrieve the grid data.", myTimer.IntervalTime);
					}
				}
			}
			catch (Exception ex)
			{
				ErrorTrace.WriteLine(this, ex.Message);
			}
			finally
			{
				VerboseTrace.WriteLine(this, "Exiting");
			}
		}

		#region Private methods
		/// <summary>
		/// Runs on the UI thread. The null check stops a tick that was already queued before
		/// disposal from building the review panel a second time.
		/// </summary>
		private void OnTimeElapsed(object source, System.Timers.ElapsedEventArgs e)
		{
			// Check thread, when thread is finished we can init the finished review page
			if (!_thread.ThreadRunning() && _timer != null)
			{
				_timer.Enabled = false;
				_timer.Dispose();
				_timer = null;

				this.InitializeReviewPage();
			}
		}

		/// <summary>
		/// Hiding the wait panel and building the review panel happen in a single layout pass.
		/// </summary>
		private void InitializeReviewPage()
		{
			this.SuspendLayout();

			HideTheWaitProgressPanel();
			InitializeReviewPanel();

			this.ResumeLayout();
		}

		private void HideTheWaitProgressPanel()
		{
			this.waitProgressControl.Stop();
			this.waitProgressPnl.Visible = false;
		}

		/// <summary>
		/// The buttons are enabled before the count is inspected, so the zero branch can disable
		/// Next again while Back stays enabled. For example, a count of 0 shows the nothing-meets
		/// warning and hides the confirmation and grid. A count of 1500 against a RecommendedMax of
		/// 1000 also shows the warning panel.
		/// </summary>
		private void InitializeReviewPanel()
		{
			ShowTheReviewPagePanel();
			EnableNavigationButtons();

			IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");
			// This text must be set before CheckAndDisplayGrid, which hides the text panel when
			// the text is empty.
			this.criteriaSummaryTxt.Text = reviewPage.CriteriaDescription;

			SetJournalInformationText();

			string dataType = GetDataType();

			if (this._numberOfEntities > 0)
			{
				ClearZeroEntriesWarning();
				SetEntitiesText(dataType);
				CheckRecommendedMaxAndDisplayWarning(dataType);
				CheckAndDisplayConfirmationOption(dataType);
				CheckAndDisplayGrid();
			}
			else
			{
				DisplayZeroEntriesWarning(dataType);
				HideRecommendedMaxWarning();
				HideConfirmationOption();
				HideGrid();

				if (null != DisableNext)
				{
					DisableNext(this, new EventArgs());
				}
			}
		}

		private void ShowTheReviewPagePanel()
		{
			this.reviewPagePnl.Visible = true;
			this.spacerPnl.Visible = false;
		}

		private void EnableNavigationButtons()
		{
			//We just finished counting so enable the next and back buttons
			if (EnableNext != null)
			{
				this.EnableNext(this, new EventArgs());
			}

			if (null != this.EnableBack)
			{
				this.EnableBack(this, new EventArgs());
			}
		}

		/// <summary>
		/// Only a count of exactly 1 keeps the singular noun. Counts of 0 and 2 both get the
		/// plural.
		/// </summary>
		private string GetDataType()
		{
			IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");
			string dataType = reviewPage.DataType;
			if (this._numberOfEntities != 1)
			{
				dataType = FormattingService.ModifyString(dataType, FormattingService.Modifier.PluralNoun);
			}
			return dataType;
		}

		private void DisplayZeroEntriesWarning(string dataType)
		{
			// Warning style: a 46 px panel with Info background, border and icon, plus the spacer
			// to separate it from the summary. Instructions are hidden.
			this.entitiesPnl.Size = new Size(this.entitiesLbl.Size.Width, 46);
			this.entitiesLbl.TextAlign = ContentAlignment.MiddleLeft;
			this.entitiesPnl.BackColor = SystemColors.Info;
			this.entitiesPnl.BorderStyle = BorderStyle.FixedSingle;
			this.entitiesPictureBox.Visible = true;
			this.spacerPnl.Visible = true;
			this.entitiesLbl.Text = string.Format(_resourceManager.GetString("NOTHING_MEETS_THE_CRITERIA"), dataType);
			this.instructionsLbl.Visible = false;
		}

		private void ClearZeroEntriesWarning()
		{
			// Normal style: a 23 px panel with Window background, no border and no icon. This
			// undoes DisplayZeroEntriesWarning except for the spacer.
			this.entitiesPnl.Size = new Size(this.entitiesLbl.Size.Width, 23);
			this.entitiesLbl.TextAlign = ContentAlignment.TopLeft;
			this.entitiesPnl.BackColor = SystemColors.Window;
			this.entitiesPnl.BorderStyle = BorderStyle.None;
			this.entitiesPictureBox.Visible = false;
			this.instructionsLbl.Visible = true;
		}

		private void SetEntitiesText(string dataType)
		{
			// MEET or MEETS is chosen by count. MET_THE_CRITERIA receives the count, the noun and
			// the verb as arguments 0, 1 and 2.
			string meets = _resourceManager.GetString("MEET");
			if (_numberOfEntities == 1)
			{
				meets = _resourceManager.GetString("MEETS");
			}
			StringBuilder entitiesText = new StringBuilder();
			IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");
			entitiesText.Append(string.Format(_resourceManager.GetString("MET_THE_CRITERIA"), _numberOfEntities, dataType, meets));
			this.entitiesLbl.Text = entitiesText.ToString();
		}

		private void SetJournalInformationText()
		{
			StringBuilder journalInfo = new StringBuilder();
			IJournal journal = (IJournal)WorkingSetReference().GetValue("IJournal");

			// Non-null Settings means journal output goes to a printer, so the printer name is
			// shown. Otherwise the file path is shown.
			if (journal.Settings != null)
			{
				journalInfo.Append(string.Format(_resourceManager.GetString("PRINTER_INFORMATION"), journal.Settings.PrinterName));
			}
			else
			{
				journalInfo.Append(string.Format(_resourceManager.GetString("FILE_INFORMATION"), journal.FilePath));
			}

			this.journalInfoLbl.Text = journalInfo.ToString();
		}

		private void CheckRecommendedMaxAndDisplayWarning(string dataType)
		{
			IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");
			// The comparison is strict: with RecommendedMax 500, a count of 500 shows no warning
			// and 501 does.
			if (this._numberOfEntities > reviewPage.RecommendedMax)
			{
				this.spacerPnl.Visible = true;
				this.warningLbl.Text = string.Format(_resourceManager.GetString("CRITERIA_WARNING"), reviewPage.RecommendedMax, dataType);
				this.warningPnl.Visible = true;
			}
			else
			{
				HideRecommendedMaxWarning();
			}
		}

		private void HideRecommendedMaxWarning()
		{
			this.warningPnl.Visible = false;
		}

		private void CheckAndDisplayConfirmationOption(string dataType)
		{
			IReviewPage reviewPage = (IReviewPage)WorkingSetReference().GetValue("IReviewPage");

			// The confirmation panel and the instructions panel are mutually exclusive, and
			// HideConfirmationOption reverses this.
			if (reviewPage.DisplayConfirmationOption)
			{
				this.confirmationOptionLbl.Text = string.Format(_resourceManager.GetString("REVIEW_CONFIRMATION"), dataType);
				this.confirmationOptionPnl.Visible = true;
				this.instructionsPnl.Visible = false;
			}
			else
			{
				HideConfirmationOption();
			}
		}

		private void HideConfirmationOption()
		{
			this.confirmationOptionPnl.Visible = false;
			this.instructionsPnl.Visible = true;
		}

		private void CheckAndDisplayGrid()
		{
			if (null != _criteriaSummaryDataView)
			{
				// Destroy the selection grid component - this needs to be done such that a new instance
				// gets created when we re-initialize it (i.e. going from Move-1 to Move-2).
				DisposeSelectionGridComponent();

				// This docking is the reverse of HideGrid: the text sits on top and the grid takes
				// the remaining space.
				this.CriteriaSummaryTxtPnl.Dock = DockStyle.Top;
				this.CriteriaSummaryGridPnl.Dock = DockStyle.Fill;

				// The criteria text panel is shown only when the description set in
				// InitializeReviewPanel is not empty.
				this.CriteriaSummaryTxtPnl.Visible = string.Empty != this.criteriaSummaryTxt.Text;

				// Set up column headers for Review Page grid.
				this.CriteriaSummaryDataBoundGrid.Binder.InternalColumns.Clear();
				// Both column collections are cleared, so columns from an earlier activation do
				// not accumulate.
				this.CriteriaSummaryDataBoundGrid.GridBoundColumns.Clear();
				if (null != this._reviewPageGridColumns)
				{
					// Each key becomes a bound column mapped by name, headed by the first value
					// stored under that key.
					for (int index = 0; index < this._reviewPageGridColumns.Count; index++)
					{
						Syncfusion.Windows.Forms.Grid.GridBoundColumn column = new Syncfusion.Windows.Forms.Grid.GridBoundColumn();
						column.MappingName = this._reviewPageGridColumns.GetKey(index);
						string[] vals = this._reviewPageGridColumns.GetValues(index);
						column.HeaderText = vals[0];  // Only 1 value for each key (mapping name)
						this.CriteriaSummaryDataBoundGrid.GridBoundColumns.Add(column);
					}
				}

				// The data source is bound after the columns are defined, so the grid uses these
				// columns.
				this.CriteriaSummaryDataBoundGrid.DataSource = this._criteriaSummaryDataView;
				this.CriteriaSummaryDataBoundGrid.Refresh();

				// Initialize the selection grid component - this needs to be performed such that
				// the default columns exist for the cloned grid component.
				InitializeSelectionGridComponent();

				this.CriteriaSummaryGridPnl.Visible = true;
			}
			else
			{
				HideGrid();
			}
		}

		/// <summary>
		/// Also used before counting starts, so the text panel fills the summary area whenever no
		/// grid is shown.
		/// </summary>
		private void HideGrid()
		{
			this.CriteriaSummaryGridPnl.Visible = false;
			this.CriteriaSummaryTxtPnl.Dock = DockStyle.Fill;
		}

		/// <summary>
		/// A fresh task session and component are created for each grid. If Activate fails, the
		/// error is only logged and the grid is still shown.
		/// </summary>
		private void InitializeSelectionGridComponent()
		{
			_taskSessionForGridExports = new Sage.AOF.TaskSession();
			_selectionGridComponent = new Sage.Windows.Forms.CompositeControls.SelectionGridComponent();
			_selectionGridComponent.GridControl = this.CriteriaSummaryDataBoundGrid;
			_selectionGridComponent.RequestedInformationForAgents += OnRequestedInformationForAgents;
			_selectionGridComponent.NextControlInTabOrder += OnNextControlInTabOrder;

			try
			{
				_selectionGridComponent.Activate(_taskSessionForGridExports);
			}
			catch (Exception ex)
			{
				ErrorTrace.WriteLine(this, ex.Message);
			}
		}

		/// <summary>
		/// Both objects are disposed and nulled together, so a later
		/// InitializeSelectionGridComponent starts from nothing.
		/// </summary>
		private void DisposeSelectionGridComponent()
		{
			if (null != _selectionGridComponent)
			{
				this._selectionGridComponent.Dispose();
				_selectionGridComponent = null;
			}
			if (null != this._taskSessionForGridExports)
			{
				this._taskSessionForGridExports.Dispose();
				_taskSessionForGridExports = null;
			}
		}

		private void CriteriaSummaryGridHdrExportExcelLink_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Posts an ExporttoExcelAll message on the session's message board. The export agent
			// added in OnRequestedInformationForAgents is the only agent this page registers.
			this._taskSessionForGridExports.MessageBoard().SendMessage(new Sage.Messaging.MessageTypeDescriptor("ExporttoExcelAll").Xml, this);
		}

		/// <summary>
		/// Sets extended multi-row selection and this module's FormattingService, and registers a
		/// new Excel export agent, replacing the stored reference.
		/// </summary>
		private void OnRequestedInformationForAgents(object sender, Sage.Windows.Forms.CompositeControls.SelectionGridAgentInfoEventArgs e)
		{
			e.RowSelectionMode = Sage.Windows.Forms.AOF.RowSelectionModes.MultiExtended;
			e.StringFormatter = new Sage.Business.ELNETIA.FormattingService();
			this._gridExportToExcelAgent = new Sage.Windows.Forms.AOF.GridExportToExcelAgentSyncfusion();
			e.GridAgentCollection.Add(this._gridExportToExcelAgent);
		}

		/// <summary>
		/// Tabbing is resolved against the parent form, with the grid as the current control.
		/// Setting Handled marks the request as answered here.
		/// </summary>
		private void OnNextControlInTabOrder(object sender, Sage.Windows.Forms.AOF.NextControlInTabOrderEventArgs e)
		{
			e.ParentControl = this.ParentForm;
			e.CurrentControl = CriteriaSummaryDataBoundGrid;
			e.Handled = true;
		}
		#endregion
	}
}
