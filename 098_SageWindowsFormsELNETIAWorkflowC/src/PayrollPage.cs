/*
 * Builds the payroll workflow page. The constructor first calls InitializeComponent, which creates
 * the task buttons, section labels, divider panels and LinePoint controls, then sets the
 * description and link files, makes the assistance container taller and hides the direct-deposit
 * button for one culture. Each LinePoint is anchored to a side of a button or left free, and the
 * points link into chains through NextPoint, with ArrowCap and Dashed set for each point.
 */
using System;
using System.Threading;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows.Forms.Controls.Elements;
using Sage.Windows.Forms.Controls;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	public class PayrollPage : WorkflowApplicationBasePage
	{
		private WorkflowButton imbEnterCheck;
		private WorkflowButton imbEnterTime;
		private Label lblOr;
		private Label lblCommonWorkflowTasks;
		private Panel pnlCommonAdditional;
		private Label lblAdditionalTasks;
		private Panel pnlEntrySetup;
		private Label lblSetupTasks;
		private WorkflowButton imbPrintChecks;
		private WorkflowButton imbPost;
		private AdditionalButton imbGenerateDirectDeposits;
		private AdditionalButton imbChangeTime;
		private AdditionalButton imbVoidChecks;
		private SetupButton imbEmployees;
		private SetupButton imbPays;
		private SetupButton imbDeductions;
		private SetupButton imbFringes;
		private WorkflowButton imbProcessPayroll;
		private LinePoint pntEnterCheck1;
		private LinePoint pntEnterCheck2;
		private LinePoint pntEnterCheck3;
		private LinePoint pntEnterCheck4;
		private LinePoint pntEnterTime1;
		private LinePoint pntProcessPayroll1;
		private LinePoint pntProcessPayroll2;
		private LinePoint pntPrintCheck2;
		private LinePoint pntPrintCheck3;
		private LinePoint pntPost1;
		private LinePoint pntProcessPayroll3;
		private LinePoint pntProcessPayroll4;
		private IContainer components = null;

		/// <summary>
		/// Compared with the culture name using exact, case-sensitive string equality, so "en-CA"
		/// matches but "fr-CA" or "en-US" do not.
		/// </summary>
		private const string ENGLISH_CANADA = "en-CA";

		#region Constructor/Destructor
		/// <summary>
		/// Creates a new Payroll Workflow Center instance
		/// </summary>
		public PayrollPage(object objReference) : base(objReference)
		{	
			// Must run first, because the lines below use imbGenerateDirectDeposits and the
			// inherited link controls, which the code reaches only after the form is built.
			InitializeComponent();
		
			Description = "Follow these workflow tasks to process your payroll. Click on an item below to open the task.";

			// Setting the Reports and Inquires and Assistance and links
			llbReportsAndInquiries.XmlLinkFile = "PayrollReportLinks.xml";
			llbAssistance.XmlLinkFile = "PayrollHelpLinks.xml";

			// Keeps the width and adds 60 pixels of height, so a container 100 pixels tall becomes
			// 160.
			conAssistance.Size = new Size(conAssistance.Width, conAssistance.Height + 60);
			// Hiding buttons because English Canada does not have Direct Deposits
			if(Thread.CurrentThread.CurrentCulture.Name.Equals(ENGLISH_CANADA))
				this.imbGenerateDirectDeposits.Hide();
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true. The base class is
			// always called so it can clean up its own resources.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.imbEnterCheck = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
            this.imbEnterTime = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
            this.lblOr = new System.Windows.Forms.Label();
            this.imbProcessPayroll = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
            this.lblCommonWorkflowTasks = new System.Windows.Forms.Label();
            this.pnlCommonAdditional = new System.Windows.Forms.Panel();
            this.lblAdditionalTasks = new System.Windows.Forms.Label();
            this.pnlEntrySetup = new System.Windows.Forms.Panel();
            this.lblSetupTasks = new System.Windows.Forms.Label();
            this.imbPrintChecks = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
            this.imbPost = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
            this.imbGenerateDirectDeposits = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
            this.imbChangeTime = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
            this.imbVoidChecks = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
            this.imbEmployees = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
            this.imbPays = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
            this.imbDeductions = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
            this.imbFringes = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
            this.pntEnterCheck1 = new LinePoint();
            this.pntEnterCheck2 = new LinePoint();
            this.pntEnterCheck3 = new LinePoint();
            this.pntEnterCheck4 = new LinePoint();
            this.pntPost1 = new LinePoint();
            this.pntProcessPayroll3 = new LinePoint();
            this.pntProcessPayroll1 = new LinePoint();
            this.pntProcessPayroll2 = new LinePoint();
            this.pntPrintCheck2 = new LinePoint();
            this.pntEnterTime1 = new LinePoint();
            this.pntProcessPayroll4 = new LinePoint();
            this.pntPrintCheck3 = new LinePoint();
            this.SuspendLayout();
            // 
            // conAssistance
            // 
            this.conAssistance.Name = "conAssistance";
            // 
            // imbEnterCheck
            // 
            this.imbEnterCheck.Caption = "Enter [8IP]";
            this.imbEnterCheck.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbEnterCheck.Location = new System.Drawing.Point(16, 72);
            this.imbEnterCheck.Name = "imbEnterCheck";
            this.imbEnterCheck.ProviderFile = "PRProvider.acx";
            this.imbEnterCheck.Size = new System.Drawing.Size(98, 57);
            this.imbEnterCheck.TabIndex = 3;
            this.imbEnterCheck.TaskID = "97b4b8ed-1ae3-4027-8f17-6bec58986e45";
            this.imbEnterCheck.TaskXml = "";
            // 
            // imbEnterTime
            // 
            this.imbEnterTime.Caption = "Enter Time";
            this.imbEnterTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbEnterTime.Location = new System.Drawing.Point(16, 168);
            this.imbEnterTime.Name = "imbEnterTime";
            this.imbEnterTime.ProviderFile = "PRProvider.acx";
            this.imbEnterTime.Size = new System.Drawing.Size(98, 57);
            this.imbEnterTime.TabIndex = 4;
            this.imbEnterTime.TaskID = "cd464df1-33f2-4006-9592-a945486ad161";
            this.imbEnterTime.TaskXml = "";
            // 
            // lblOr
            // 
            this.lblOr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblOr.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblOr.Location = new System.Drawing.Point(48, 138);
            this.lblOr.Name = "lblOr";
            this.lblOr.Size = new System.Drawing.Size(24, 16);
            this.lblOr.TabIndex = 5;
            this.lblOr.Text = "Or";
            // 
            // imbProcessPayroll
            // 
            this.imbProcessPayroll.Caption = "Process Payroll";
            this.imbProcessPayroll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbProcessPayroll.Location = new System.Drawing.Point(144, 120);
            this.imbProcessPayroll.Name = "imbProcessPayroll";
            this.imbProcessPayroll.ProviderFile = "PRProvider.acx";
            this.imbProcessPayroll.Size = new System.Drawing.Size(98, 57);
            this.imbProcessPayroll.TabIndex = 6;
            this.imbProcessPayroll.TaskID = "1f5a6376-b56b-4348-b863-01048aa2d594";
            this.imbProcessPayroll.TaskXml = "";
            // 
            // lblCommonWorkflowTasks
            // 
            this.lblCommonWorkflowTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCommonWorkflowTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblCommonWorkflowTasks.Location = new System.Drawing.Point(8, 8);
            this.lblCommonWorkflowTasks.Name = "lblCommonWorkflowTasks";
            this.lblCommonWorkflowTasks.Size = new System.Drawing.Size(232, 23);
            this.lblCommonWorkflowTasks.TabIndex = 31;
            this.lblCommonWorkflowTasks.Text = "Common Workflow Tasks";
            // 
            // pnlCommonAdditional
            // 
            this.pnlCommonAdditional.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlCommonAdditional.Location = new System.Drawing.Point(8, 296);
            this.pnlCommonAdditional.Name = "pnlCommonAdditional";
            this.pnlCommonAdditional.Size = new System.Drawing.Size(504, 1);
            this.pnlCommonAdditional.TabIndex = 32;
            // 
            // lblAdditionalTasks
            // 
            this.lblAdditionalTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAdditionalTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblAdditionalTasks.Location = new System.Drawing.Point(8, 304);
            this.lblAdditionalTasks.Name = "lblAdditionalTasks";
            this.lblAdditionalTasks.Size = new System.Drawing.Size(232, 23);
            this.lblAdditionalTasks.TabIndex = 33;
            this.lblAdditionalTasks.Text = "Additional Tasks";
            // 
            // pnlEntrySetup
            // 
            this.pnlEntrySetup.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlEntrySetup.Location = new System.Drawing.Point(8, 384);
            this.pnlEntrySetup.Name = "pnlEntrySetup";
            this.pnlEntrySetup.Size = new System.Drawing.Size(504, 1);
            this.pnlEntrySetup.TabIndex = 34;
            // 
            // lblSetupTasks
            // 
            this.lblSetupTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSetupTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblSetupTasks.Location = new System.Drawing.Point(8, 392);
            this.lblSetupTasks.Name = "lblSetupTasks";
            this.lblSetupTasks.Size = new System.Drawing.Size(232, 23);
            this.lblSetupTasks.TabIndex = 35;
            this.lblSetupTasks.Text = "Setup Tasks";
            // 
            // imbPrintChecks
            // 
            this.imbPrintChecks.Caption = "Print [8PI]";
            this.imbPrintChecks.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbPrintChecks.Location = new System.Drawing.Point(272, 120);
            this.imbPrintChecks.Name = "imbPrintChecks";
            this.imbPrintChecks.ProviderFile = "PRProvider.acx";
            this.imbPrintChecks.Size = new System.Drawing.Size(98, 57);
            this.imbPrintChecks.TabIndex = 36;
            this.imbPrintChecks.TaskID = "f124cce6-e77c-4946-9eb0-e713db3d3ad3";
            this.imbPrintChecks.TaskXml = "";
            // 
            // imbPost
            // 
            this.imbPost.Caption = "Post";
            this.imbPost.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbPost.Location = new System.Drawing.Point(400, 120);
            this.imbPost.Name = "imbPost";
            this.imbPost.ProviderFile = "PRProvider.acx";
            this.imbPost.Size = new System.Drawing.Size(98, 57);
            this.imbPost.TabIndex = 37;
            this.imbPost.TaskID = "b4e51b62-8549-46fb-847f-2b28e2965ee7";
            this.imbPost.TaskXml = "";
            // 
            // imbGenerateDirectDeposits
            // 
            this.imbGenerateDirectDeposits.Caption = "Generate Direct Deposits";
            this.imbGenerateDirectDeposits.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbGenerateDirectDeposits.Location = new System.Drawing.Point(248, 328);
            this.imbGenerateDirectDeposits.Name = "imbGenerateDirectDeposits";
            this.imbGenerateDirectDeposits.ProviderFile = "PRProvider.acx";
            this.imbGenerateDirectDeposits.Size = new System.Drawing.Size(98, 45);
            this.imbGenerateDirectDeposits.TabIndex = 38;
            this.imbGenerateDirectDeposits.TaskID = "75322379-8db0-48ca-826c-bb8a88bac137";
            this.imbGenerateDirectDeposits.TaskXml = "";
            // 
            // imbChangeTime
            // 
            this.imbChangeTime.Caption = "Change Unposted Time";
            this.imbChangeTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbChangeTime.Location = new System.Drawing.Point(8, 328);
            this.imbChangeTime.Name = "imbChangeTime";
            this.imbChangeTime.ProviderFile = "PRProvider.acx";
            this.imbChangeTime.Size = new System.Drawing.Size(98, 45);
            this.imbChangeTime.TabIndex = 39;
            this.imbChangeTime.TaskID = "acbbc59d-610c-4afc-9f52-c502496bc11e";
            this.imbChangeTime.TaskXml = "";
            // 
            // imbVoidChecks
            // 
            this.imbVoidChecks.Caption = "Void [8PI]";
            this.imbVoidChecks.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbVoidChecks.Location = new System.Drawing.Point(128, 328);
            this.imbVoidChecks.Name = "imbVoidChecks";
            this.imbVoidChecks.ProviderFile = "PRProvider.acx";
            this.imbVoidChecks.Size = new System.Drawing.Size(98, 45);
            this.imbVoidChecks.TabIndex = 40;
            this.imbVoidChecks.TaskID = "ac0cbaea-4dc8-418f-b907-bc7aba6555c3";
            this.imbVoidChecks.TaskXml = "";
            // 
            // imbEmployees
            // 
            this.imbEmployees.Caption = "[28PI]";
            this.imbEmployees.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbEmployees.Location = new System.Drawing.Point(8, 416);
            this.imbEmployees.Name = "imbEmployees";
            this.imbEmployees.ProviderFile = "PRProvider.acx";
            this.imbEmployees.Size = new System.Drawing.Size(98, 45);
            this.imbEmployees.TabIndex = 41;
            this.imbEmployees.TaskID = "134f798d-49e8-497b-bf3c-6da9a38ad815";
            this.imbEmployees.TaskXml = "";
            // 
            // imbPays
            // 
            this.imbPays.Caption = "Pays";
            this.imbPays.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbPays.Location = new System.Drawing.Point(128, 416);
            this.imbPays.Name = "imbPays";
            this.imbPays.ProviderFile = "PRProvider.acx";
            this.imbPays.Size = new System.Drawing.Size(98, 45);
            this.imbPays.TabIndex = 42;
            this.imbPays.TaskID = "19c96444-1619-4b9a-ab6b-d07f409a03d7";
            this.imbPays.TaskXml = "";
            // 
            // imbDeductions
            // 
            this.imbDeductions.Caption = "Deductions";
            this.imbDeductions.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbDeductions.Location = new System.Drawing.Point(248, 416);
            this.imbDeductions.Name = "imbDeductions";
            this.imbDeductions.ProviderFile = "PRProvider.acx";
            this.imbDeductions.Size = new System.Drawing.Size(98, 45);
            this.imbDeductions.TabIndex = 43;
            this.imbDeductions.TaskID = "7816a1be-7708-40c0-bd21-fdbc605037cf";
            this.imbDeductions.TaskXml = "";
            // 
            // imbFringes
            // 
            this.imbFringes.Caption = "Fringes";
            this.imbFringes.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.imbFringes.Location = new System.Drawing.Point(368, 416);
            this.imbFringes.Name = "imbFringes";
            this.imbFringes.ProviderFile = "PRProvider.acx";
            this.imbFringes.Size = new System.Drawing.Size(98, 45);
            this.imbFringes.TabIndex = 44;
            this.imbFringes.TaskID = "06c28d9b-e7f2-4a2c-a498-23630da6921f";
            this.imbFringes.TaskXml = "";
            // 
            // pntEnterCheck1
            // 
            this.pntEnterCheck1.AnchorControl = this.imbEnterCheck;
            this.pntEnterCheck1.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntEnterCheck1.ArrowCap = false;
            this.pntEnterCheck1.BackColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck1.Dashed = false;
            this.pntEnterCheck1.ForeColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck1.HorizontalShadowHeight = 5;
            this.pntEnterCheck1.Location = new System.Drawing.Point(115, 98);
            this.pntEnterCheck1.Name = "pntEnterCheck1";
            this.pntEnterCheck1.NextPoint = this.pntEnterCheck2;
            this.pntEnterCheck1.Size = new System.Drawing.Size(1, 1);
            this.pntEnterCheck1.TabIndex = 45;
            this.pntEnterCheck1.VerticalShadowWidth = 2;
            // 
            // pntEnterCheck2
            // 
            this.pntEnterCheck2.AnchorControl = null;
            this.pntEnterCheck2.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntEnterCheck2.ArrowCap = false;
            this.pntEnterCheck2.BackColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck2.Dashed = true;
            this.pntEnterCheck2.ForeColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck2.HorizontalShadowHeight = 5;
            this.pntEnterCheck2.Location = new System.Drawing.Point(128, 98);
            this.pntEnterCheck2.Name = "pntEnterCheck2";
            this.pntEnterCheck2.NextPoint = this.pntEnterCheck3;
            this.pntEnterCheck2.Size = new System.Drawing.Size(1, 1);
            this.pntEnterCheck2.TabIndex = 46;
            this.pntEnterCheck2.VerticalShadowWidth = 2;
            // 
            // pntEnterCheck3
            // 
            this.pntEnterCheck3.AnchorControl = null;
            this.pntEnterCheck3.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntEnterCheck3.ArrowCap = false;
            this.pntEnterCheck3.BackColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck3.Dashed = true;
            this.pntEnterCheck3.ForeColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck3.HorizontalShadowHeight = 5;
            this.pntEnterCheck3.Location = new System.Drawing.Point(384, 98);
            this.pntEnterCheck3.Name = "pntEnterCheck3";
            this.pntEnterCheck3.NextPoint = this.pntEnterCheck4;
            this.pntEnterCheck3.Size = new System.Drawing.Size(1, 1);
            this.pntEnterCheck3.TabIndex = 47;
            this.pntEnterCheck3.VerticalShadowWidth = 2;
            // 
            // pntEnterCheck4
            // 
            this.pntEnterCheck4.AnchorControl = null;
            this.pntEnterCheck4.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntEnterCheck4.ArrowCap = true;
            this.pntEnterCheck4.BackColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck4.Dashed = false;
            this.pntEnterCheck4.ForeColor = System.Drawing.Color.Transparent;
            this.pntEnterCheck4.HorizontalShadowHeight = 5;
            this.pntEnterCheck4.Location = new System.Drawing.Point(384, 146);
            this.pntEnterCheck4.Name = "pntEnterCheck4";
            this.pntEnterCheck4.NextPoint = this.pntPost1;
            this.pntEnterCheck4.Size = new System.Drawing.Size(1, 1);
            this.pntEnterCheck4.TabIndex = 48;
            this.pntEnterCheck4.VerticalShadowWidth = 2;
            // 
            // pntPost1
            // 
            this.pntPost1.AnchorControl = this.imbPost;
            this.pntPost1.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.LEFT;
            this.pntPost1.ArrowCap = false;
            this.pntPost1.BackColor = System.Drawing.Color.Transparent;
            this.pntPost1.Dashed = false;
            this.pntPost1.ForeColor = System.Drawing.Color.Transparent;
            this.pntPost1.HorizontalShadowHeight = 5;
            this.pntPost1.Location = new System.Drawing.Point(399, 146);
            this.pntPost1.Name = "pntPost1";
            this.pntPost1.NextPoint = null;
            this.pntPost1.Size = new System.Drawing.Size(1, 1);
            this.pntPost1.TabIndex = 56;
            this.pntPost1.VerticalShadowWidth = 2;
            // 
            // pntProcessPayroll3
            // 
            this.pntProcessPayroll3.AnchorControl = null;
            this.pntProcessPayroll3.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntProcessPayroll3.ArrowCap = true;
            this.pntProcessPayroll3.BackColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll3.Dashed = false;
            this.pntProcessPayroll3.ForeColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll3.HorizontalShadowHeight = 5;
            this.pntProcessPayroll3.Location = new System.Drawing.Point(128, 146);
            this.pntProcessPayroll3.Name = "pntProcessPayroll3";
            this.pntProcessPayroll3.NextPoint = this.pntProcessPayroll1;
            this.pntProcessPayroll3.Size = new System.Drawing.Size(1, 1);
            this.pntProcessPayroll3.TabIndex = 57;
            this.pntProcessPayroll3.VerticalShadowWidth = 2;
            // 
            // pntProcessPayroll1
            // 
            this.pntProcessPayroll1.AnchorControl = this.imbProcessPayroll;
            this.pntProcessPayroll1.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.LEFT;
            this.pntProcessPayroll1.ArrowCap = false;
            this.pntProcessPayroll1.BackColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll1.Dashed = false;
            this.pntProcessPayroll1.ForeColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll1.HorizontalShadowHeight = 5;
            this.pntProcessPayroll1.Location = new System.Drawing.Point(143, 146);
            this.pntProcessPayroll1.Name = "pntProcessPayroll1";
            this.pntProcessPayroll1.NextPoint = null;
            this.pntProcessPayroll1.Size = new System.Drawing.Size(1, 1);
            this.pntProcessPayroll1.TabIndex = 50;
            this.pntProcessPayroll1.VerticalShadowWidth = 2;
            // 
            // pntProcessPayroll2
            // 
            this.pntProcessPayroll2.AnchorControl = this.imbProcessPayroll;
            this.pntProcessPayroll2.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntProcessPayroll2.ArrowCap = true;
            this.pntProcessPayroll2.BackColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll2.Dashed = false;
            this.pntProcessPayroll2.ForeColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll2.HorizontalShadowHeight = 5;
            this.pntProcessPayroll2.Location = new System.Drawing.Point(243, 146);
            this.pntProcessPayroll2.Name = "pntProcessPayroll2";
            this.pntProcessPayroll2.NextPoint = this.pntPrintCheck2;
            this.pntProcessPayroll2.Size = new System.Drawing.Size(1, 1);
            this.pntProcessPayroll2.TabIndex = 51;
            this.pntProcessPayroll2.VerticalShadowWidth = 2;
            // 
            // pntPrintCheck2
            // 
            this.pntPrintCheck2.AnchorControl = this.imbPrintChecks;
            this.pntPrintCheck2.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.LEFT;
            this.pntPrintCheck2.ArrowCap = false;
            this.pntPrintCheck2.BackColor = System.Drawing.Color.Transparent;
            this.pntPrintCheck2.Dashed = false;
            this.pntPrintCheck2.ForeColor = System.Drawing.Color.Transparent;
            this.pntPrintCheck2.HorizontalShadowHeight = 5;
            this.pntPrintCheck2.Location = new System.Drawing.Point(271, 146);
            this.pntPrintCheck2.Name = "pntPrintCheck2";
            this.pntPrintCheck2.NextPoint = null;
            this.pntPrintCheck2.Size = new System.Drawing.Size(1, 1);
            this.pntPrintCheck2.TabIndex = 54;
            this.pntPrintCheck2.VerticalShadowWidth = 2;
            // 
            // pntEnterTime1
            // 
            this.pntEnterTime1.AnchorControl = this.imbEnterTime;
            this.pntEnterTime1.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntEnterTime1.ArrowCap = false;
            this.pntEnterTime1.BackColor = System.Drawing.Color.Transparent;
            this.pntEnterTime1.Dashed = false;
            this.pntEnterTime1.ForeColor = System.Drawing.Color.Transparent;
            this.pntEnterTime1.HorizontalShadowHeight = 5;
            this.pntEnterTime1.Location = new System.Drawing.Point(115, 194);
            this.pntEnterTime1.Name = "pntEnterTime1";
            this.pntEnterTime1.NextPoint = this.pntProcessPayroll4;
            this.pntEnterTime1.Size = new System.Drawing.Size(1, 1);
            this.pntEnterTime1.TabIndex = 49;
            this.pntEnterTime1.VerticalShadowWidth = 2;
            this.pntEnterTime1.Load += new System.EventHandler(this.pntEnterTime1_Load);
            // 
            // pntProcessPayroll4
            // 
            this.pntProcessPayroll4.AnchorControl = null;
            this.pntProcessPayroll4.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntProcessPayroll4.ArrowCap = false;
            this.pntProcessPayroll4.BackColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll4.Dashed = false;
            this.pntProcessPayroll4.ForeColor = System.Drawing.Color.Transparent;
            this.pntProcessPayroll4.HorizontalShadowHeight = 5;
            this.pntProcessPayroll4.Location = new System.Drawing.Point(128, 194);
            this.pntProcessPayroll4.Name = "pntProcessPayroll4";
            this.pntProcessPayroll4.NextPoint = this.pntEnterCheck2;
            this.pntProcessPayroll4.Size = new System.Drawing.Size(1, 1);
            this.pntProcessPayroll4.TabIndex = 58;
            this.pntProcessPayroll4.VerticalShadowWidth = 2;
            // 
            // pntPrintCheck3
            // 
            this.pntPrintCheck3.AnchorControl = this.imbPrintChecks;
            this.pntPrintCheck3.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
            this.pntPrintCheck3.ArrowCap = false;
            this.pntPrintCheck3.BackColor = System.Drawing.Color.Transparent;
            this.pntPrintCheck3.Dashed = false;
            this.pntPrintCheck3.ForeColor = System.Drawing.Color.Transparent;
            this.pntPrintCheck3.HorizontalShadowHeight = 5;
            this.pntPrintCheck3.Location = new System.Drawing.Point(371, 146);
            this.pntPrintCheck3.Name = "pntPrintCheck3";
            this.pntPrintCheck3.NextPoint = this.pntEnterCheck4;
            this.pntPrintCheck3.Size = new System.Drawing.Size(1, 1);
            this.pntPrintCheck3.TabIndex = 55;
            this.pntPrintCheck3.VerticalShadowWidth = 2;
            // 
            // PayrollPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.pntProcessPayroll4);
            this.Controls.Add(this.pntProcessPayroll3);
            this.Controls.Add(this.pntPost1);
            this.Controls.Add(this.pntPrintCheck3);
            this.Controls.Add(this.pntPrintCheck2);
            this.Controls.Add(this.pntProcessPayroll2);
            this.Controls.Add(this.pntProcessPayroll1);
            this.Controls.Add(this.pntEnterTime1);
            this.Controls.Add(this.pntEnterCheck4);
            this.Controls.Add(this.pntEnterCheck3);
            this.Controls.Add(this.pntEnterCheck2);
            this.Controls.Add(this.pntEnterCheck1);
            this.Controls.Add(this.imbFringes);
            this.Controls.Add(this.imbDeductions);
            this.Controls.Add(this.imbPays);
            this.Controls.Add(this.imbEmployees);
            this.Controls.Add(this.imbVoidChecks);
            this.Controls.Add(this.imbChangeTime);
            this.Controls.Add(this.imbGenerateDirectDeposits);
            this.Controls.Add(this.imbPost);
            this.Controls.Add(this.imbPrintChecks);
            this.Controls.Add(this.lblSetupTasks);
            this.Controls.Add(this.pnlEntrySetup);
            this.Controls.Add(this.lblAdditionalTasks);
            this.Controls.Add(this.pnlCommonAdditional);
            this.Controls.Add(this.lblCommonWorkflowTasks);
            this.Controls.Add(this.imbProcessPayroll);
            this.Controls.Add(this.lblOr);
            this.Controls.Add(this.imbEnterTime);
            this.Controls.Add(this.imbEnterCheck);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "PayrollPage";
            this.Controls.SetChildIndex(this.conAssistance, 0);
            this.Controls.SetChildIndex(this.imbEnterCheck, 0);
            this.Controls.SetChildIndex(this.imbEnterTime, 0);
            this.Controls.SetChildIndex(this.lblOr, 0);
            this.Controls.SetChildIndex(this.imbProcessPayroll, 0);
            this.Controls.SetChildIndex(this.lblCommonWorkflowTasks, 0);
            this.Controls.SetChildIndex(this.pnlCommonAdditional, 0);
            this.Controls.SetChildIndex(this.lblAdditionalTasks, 0);
            this.Controls.SetChildIndex(this.pnlEntrySetup, 0);
            this.Controls.SetChildIndex(this.lblSetupTasks, 0);
            this.Controls.SetChildIndex(this.imbPrintChecks, 0);
            this.Controls.SetChildIndex(this.imbPost, 0);
            this.Controls.SetChildIndex(this.imbGenerateDirectDeposits, 0);
            this.Controls.SetChildIndex(this.imbChangeTime, 0);
            this.Controls.SetChildIndex(this.imbVoidChecks, 0);
            this.Controls.SetChildIndex(this.imbEmployees, 0);
            this.Controls.SetChildIndex(this.imbPays, 0);
            this.Controls.SetChildIndex(this.imbDeductions, 0);
            this.Controls.SetChildIndex(this.imbFringes, 0);
            this.Controls.SetChildIndex(this.pntEnterCheck1, 0);
            this.Controls.SetChildIndex(this.pntEnterCheck2, 0);
            this.Controls.SetChildIndex(this.pntEnterCheck3, 0);
            this.Controls.SetChildIndex(this.pntEnterCheck4, 0);
            this.Controls.SetChildIndex(this.pntEnterTime1, 0);
            this.Controls.SetChildIndex(this.pntProcessPayroll1, 0);
            this.Controls.SetChildIndex(this.pntProcessPayroll2, 0);
            this.Controls.SetChildIndex(this.pntPrintCheck2, 0);
            this.Controls.SetChildIndex(this.pntPrintCheck3, 0);
            this.Controls.SetChildIndex(this.pntPost1, 0);
            this.Controls.SetChildIndex(this.pntProcessPayroll3, 0);
            this.Controls.SetChildIndex(this.pntProcessPayroll4, 0);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Attached to pntEnterTime1.Load in InitializeComponent. The body is empty, so loading
        /// that point runs no extra work.
        /// </summary>
        private void pntEnterTime1_Load(object sender, EventArgs e)
        {
        }
    }
}
