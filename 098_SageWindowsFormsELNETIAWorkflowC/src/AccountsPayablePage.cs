/*
 * Builds a workflow page for vendor invoices and payments: designer code places task buttons in
 * three labelled bands (common workflow, additional, setup) separated by one-pixel panels. Each
 * button carries a provider file and task identifier, and chains of LinePoint controls linked
 * through NextPoint draw the arrows between the main workflow buttons. The constructor lays out
 * the controls first, then sets the page description and the XML link files of inherited link
 * lists.
 */
using System;
using Sage.Configuration;
using Sage.Windows.Forms;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for AccountsPayablePage.
	/// </summary>
	public class AccountsPayablePage : WorkflowApplicationBasePage
	{
		private WorkflowButton imbEnterInvoices;
		private WorkflowButton imbSelectInvoices;
		private WorkflowButton imbPrintChecks;
		private WorkflowButton imbQuickCheck;
		private AdditionalButton imbChangeInvoices;
		private AdditionalButton imbVoidChecks;
		private AdditionalButton imbRecurringInvoices;
		private SetupButton imbVendors;
		private SetupButton imbSetupRecurringInvoices;
		private System.Windows.Forms.Panel pnlEntrySetup;
		private System.Windows.Forms.Panel pnlCommonAdditional;
		private SetupButton imbTaxes;
		private SetupButton imbTaxGroups;
		private System.Windows.Forms.Label lblCommonWorkflowTasks;
		private System.Windows.Forms.Label lblAdditionalTasks;
		private System.Windows.Forms.Label lblSetupTasks;
		/// <summary>
		/// LinePoint chains follow NextPoint: EnterInvoices1 to 2 draws a solid arrow from Enter to
		/// Select, 5 to 3 to 4 a dashed route dropping from y 106 to 194 into Quick Check, and
		/// SelectInvoices1 to 2 runs from Select to Print.
		/// </summary>
		private LinePoint pntEnterInvoices1;
		private LinePoint pntEnterInvoices2;
		private LinePoint pntEnterInvoices3;
		private LinePoint pntEnterInvoices4;
		private LinePoint pntSelectInvoices1;
		private LinePoint pntSelectInvoices2;
		private LinePoint pntEnterInvoices5;
		private System.Windows.Forms.Label lblOr;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Initializes a new instance of the <see cref="AccountsPayablePage"/> class.
		/// </summary>
		/// <param name="objReference">The obj reference.</param>
		public AccountsPayablePage(object objReference) : base(objReference)
		{
			InitializeComponent();
			
			Description = "Follow these workflow tasks to process your vendor invoices and print [8P]. Click on an item below to open the task.";

			// Load the report and help links.
			llbReportsAndInquiries.XmlLinkFile = "AccountsPayableReportLinks.xml";
			llbAssistance.XmlLinkFile = "AccountsPayableHelpLinks.xml";			
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only when disposing is true; the base call runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
                    components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			this.imbEnterInvoices = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
			this.imbSelectInvoices = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
			this.imbPrintChecks = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
			this.imbQuickCheck = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
			this.imbChangeInvoices = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
			this.imbVoidChecks = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
			this.imbRecurringInvoices = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
			this.imbVendors = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
			this.imbSetupRecurringInvoices = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
			this.pnlEntrySetup = new System.Windows.Forms.Panel();
			this.pnlCommonAdditional = new System.Windows.Forms.Panel();
			this.imbTaxes = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
			this.imbTaxGroups = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
			this.lblCommonWorkflowTasks = new System.Windows.Forms.Label();
			this.lblAdditionalTasks = new System.Windows.Forms.Label();
			this.lblSetupTasks = new System.Windows.Forms.Label();
			this.pntEnterInvoices1 = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint();
			this.pntEnterInvoices2 = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint();
			this.pntEnterInvoices3 = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint();
			this.pntEnterInvoices4 = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint();
			this.pntSelectInvoices1 = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint();
			this.pntSelectInvoices2 = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint();
			this.pntEnterInvoices5 = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint();
			this.lblOr = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// conAssistance
			// 
			this.conAssistance.Name = "conAssistance";
			// 
			// imbEnterInvoices
			// 
			this.imbEnterInvoices.Caption = "Enter [3IP] ";
			this.imbEnterInvoices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbEnterInvoices.Location = new System.Drawing.Point(48, 80);
			this.imbEnterInvoices.Name = "imbEnterInvoices";
			this.imbEnterInvoices.ProviderFile = "APProvider.acx";
			this.imbEnterInvoices.Size = new System.Drawing.Size(98, 57);
			this.imbEnterInvoices.TabIndex = 0;
			this.imbEnterInvoices.TaskID = "713ece74-f4f6-481d-8984-090080c49835";
			this.imbEnterInvoices.TaskXml = "";
			// 
			// imbSelectInvoices
			// 
			this.imbSelectInvoices.Caption = "Select [3IP]   to Pay";
			this.imbSelectInvoices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbSelectInvoices.Location = new System.Drawing.Point(208, 80);
			this.imbSelectInvoices.Name = "imbSelectInvoices";
			this.imbSelectInvoices.ProviderFile = "APProvider.acx";
			this.imbSelectInvoices.Size = new System.Drawing.Size(98, 57);
			this.imbSelectInvoices.TabIndex = 1;
			this.imbSelectInvoices.TaskID = "348957d4-bc94-4da8-b575-bef9c92d3583";
			this.imbSelectInvoices.TaskXml = "";
			// 
			// imbPrintChecks
			// 
			this.imbPrintChecks.Caption = "Print [8PI]";
			this.imbPrintChecks.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbPrintChecks.Location = new System.Drawing.Point(368, 80);
			this.imbPrintChecks.Name = "imbPrintChecks";
			this.imbPrintChecks.ProviderFile = "APProvider.acx";
			this.imbPrintChecks.Size = new System.Drawing.Size(98, 57);
			this.imbPrintChecks.TabIndex = 2;
			this.imbPrintChecks.TaskID = "4ddbb106-fbf7-4487-b222-b94053d70293";
			this.imbPrintChecks.TaskXml = "";
			// 
			// imbQuickCheck
			// 
			this.imbQuickCheck.Caption = "Manual / Quick [8PI]";
			this.imbQuickCheck.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbQuickCheck.Location = new System.Drawing.Point(368, 168);
			this.imbQuickCheck.Name = "imbQuickCheck";
			this.imbQuickCheck.ProviderFile = "APProvider.acx";
			this.imbQuickCheck.Size = new System.Drawing.Size(98, 57);
			this.imbQuickCheck.TabIndex = 3;
			this.imbQuickCheck.TaskID = "4e97f583-2085-42a5-a437-b3119101bd6e";
			this.imbQuickCheck.TaskXml = "";
			// 
			// imbChangeInvoices
			// 
			this.imbChangeInvoices.Caption = "Change [3IP]   ";
			this.imbChangeInvoices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbChangeInvoices.Location = new System.Drawing.Point(8, 328);
			this.imbChangeInvoices.Name = "imbChangeInvoices";
			this.imbChangeInvoices.ProviderFile = "APProvider.acx";
			this.imbChangeInvoices.Size = new System.Drawing.Size(98, 45);
			this.imbChangeInvoices.TabIndex = 4;
			this.imbChangeInvoices.TaskID = "c9f4eec9-4567-4b98-b6b6-6bc2f2c1c58f";
			this.imbChangeInvoices.TaskXml = "";
			// 
			// imbVoidChecks
			// 
			this.imbVoidChecks.Caption = "Void Payments";
			this.imbVoidChecks.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbVoidChecks.Location = new System.Drawing.Point(128, 328);
			this.imbVoidChecks.Name = "imbVoidChecks";
			this.imbVoidChecks.ProviderFile = "APProvider.acx";
			this.imbVoidChecks.Size = new System.Drawing.Size(98, 45);
			this.imbVoidChecks.TabIndex = 5;
			this.imbVoidChecks.TaskID = "214e391b-a950-4974-8202-c3d69181fe30";
			this.imbVoidChecks.TaskXml = "";
			// 
			// imbRecurringInvoices
			// 
			this.imbRecurringInvoices.Caption = "Recurring [3IP]";
			this.imbRecurringInvoices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbRecurringInvoices.Location = new System.Drawing.Point(248, 328);
			this.imbRecurringInvoices.Name = "imbRecurringInvoices";
			this.imbRecurringInvoices.ProviderFile = "APProvider.acx";
			this.imbRecurringInvoices.Size = new System.Drawing.Size(98, 45);
			this.imbRecurringInvoices.TabIndex = 6;
			this.imbRecurringInvoices.TaskID = "83c492fc-a35a-4359-a6b6-1fc7e46f380b";
			this.imbRecurringInvoices.TaskXml = "";
			// 
			// imbVendors
			// 
			this.imbVendors.Caption = "[6IP]";
			this.imbVendors.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbVendors.Location = new System.Drawing.Point(8, 416);
			this.imbVendors.Name = "imbVendors";
			this.imbVendors.ProviderFile = "APProvider.acx";
			this.imbVendors.Size = new System.Drawing.Size(98, 45);
			this.imbVendors.TabIndex = 7;
			this.imbVendors.TaskID = "20aab56a-f8c4-48ac-8537-8481f6be34ed";
			this.imbVendors.TaskXml = "";
			// 
			// imbSetupRecurringInvoices
			// 
			this.imbSetupRecurringInvoices.Caption = "Setup Recurring [3IP]";
			this.imbSetupRecurringInvoices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbSetupRecurringInvoices.Location = new System.Drawing.Point(128, 416);
			this.imbSetupRecurringInvoices.Name = "imbSetupRecurringInvoices";
			this.imbSetupRecurringInvoices.ProviderFile = "APProvider.acx";
			this.imbSetupRecurringInvoices.Size = new System.Drawing.Size(98, 45);
			this.imbSetupRecurringInvoices.TabIndex = 8;
			this.imbSetupRecurringInvoices.TaskID = "5160a2a3-49f4-4900-9331-2b86c650ec81";
			this.imbSetupRecurringInvoices.TaskXml = "";
			this.imbSetupRecurringInvoices.Load += new System.EventHandler(this.imbSetupRecurringInvoices_Load);
			// 
			// pnlEntrySetup
			// 
			this.pnlEntrySetup.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlEntrySetup.Location = new System.Drawing.Point(8, 384);
			this.pnlEntrySetup.Name = "pnlEntrySetup";
			this.pnlEntrySetup.Size = new System.Drawing.Size(504, 1);
			this.pnlEntrySetup.TabIndex = 11;
			// 
			// pnlCommonAdditional
			// 
			this.pnlCommonAdditional.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlCommonAdditional.Location = new System.Drawing.Point(8, 296);
			this.pnlCommonAdditional.Name = "pnlCommonAdditional";
			this.pnlCommonAdditional.Size = new System.Drawing.Size(504, 1);
			this.pnlCommonAdditional.TabIndex = 12;
			// 
			// imbTaxes
			// 
			this.imbTaxes.Caption = "Taxes";
			this.imbTaxes.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbTaxes.Location = new System.Drawing.Point(248, 416);
			this.imbTaxes.Name = "imbTaxes";
			this.imbTaxes.ProviderFile = "APProvider.acx";
			this.imbTaxes.Size = new System.Drawing.Size(98, 45);
			this.imbTaxes.TabIndex = 28;
			this.imbTaxes.TaskID = "87130145-0e28-4b90-a17e-1960acf9b6cd";
			this.imbTaxes.TaskXml = "";
			// 
			// imbTaxGroups
			// 
			this.imbTaxGroups.Caption = "Tax Groups";
			this.imbTaxGroups.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.imbTaxGroups.Location = new System.Drawing.Point(368, 416);
			this.imbTaxGroups.Name = "imbTaxGroups";
			this.imbTaxGroups.ProviderFile = "APProvider.acx";
			this.imbTaxGroups.Size = new System.Drawing.Size(98, 45);
			this.imbTaxGroups.TabIndex = 29;
			this.imbTaxGroups.TaskID = "a597737c-2eed-48fd-ab74-a0e66de44be1";
			this.imbTaxGroups.TaskXml = "";
			// 
			// lblCommonWorkflowTasks
			// 
			this.lblCommonWorkflowTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblCommonWorkflowTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblCommonWorkflowTasks.Location = new System.Drawing.Point(8, 8);
			this.lblCommonWorkflowTasks.Name = "lblCommonWorkflowTasks";
			this.lblCommonWorkflowTasks.Size = new System.Drawing.Size(232, 23);
			this.lblCommonWorkflowTasks.TabIndex = 30;
			this.lblCommonWorkflowTasks.Text = "Common Workflow Tasks";
			// 
			// lblAdditionalTasks
			// 
			this.lblAdditionalTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblAdditionalTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblAdditionalTasks.Location = new System.Drawing.Point(8, 304);
			this.lblAdditionalTasks.Name = "lblAdditionalTasks";
			this.lblAdditionalTasks.Size = new System.Drawing.Size(232, 23);
			this.lblAdditionalTasks.TabIndex = 31;
			this.lblAdditionalTasks.Text = "Additional Tasks";
			// 
			// lblSetupTasks
			// 
			this.lblSetupTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSetupTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblSetupTasks.Location = new System.Drawing.Point(8, 392);
			this.lblSetupTasks.Name = "lblSetupTasks";
			this.lblSetupTasks.Size = new System.Drawing.Size(232, 23);
			this.lblSetupTasks.TabIndex = 32;
			this.lblSetupTasks.Text = "Setup Tasks";
			// 
			// pntEnterInvoices1
			// 
			this.pntEnterInvoices1.AnchorControl = this.imbEnterInvoices;
			this.pntEnterInvoices1.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
			this.pntEnterInvoices1.ArrowCap = true;
			this.pntEnterInvoices1.BackColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices1.Dashed = false;
			this.pntEnterInvoices1.ForeColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices1.HorizontalShadowHeight = 5;
			this.pntEnterInvoices1.Location = new System.Drawing.Point(147, 106);
			this.pntEnterInvoices1.Name = "pntEnterInvoices1";
			this.pntEnterInvoices1.NextPoint = this.pntEnterInvoices2;
			this.pntEnterInvoices1.Size = new System.Drawing.Size(1, 1);
			this.pntEnterInvoices1.TabIndex = 33;
			this.pntEnterInvoices1.VerticalShadowWidth = 2;
			// 
			// pntEnterInvoices2
			// 
			this.pntEnterInvoices2.AnchorControl = this.imbSelectInvoices;
			this.pntEnterInvoices2.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.LEFT;
			this.pntEnterInvoices2.ArrowCap = false;
			this.pntEnterInvoices2.BackColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices2.Dashed = false;
			this.pntEnterInvoices2.ForeColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices2.HorizontalShadowHeight = 5;
			this.pntEnterInvoices2.Location = new System.Drawing.Point(207, 106);
			this.pntEnterInvoices2.Name = "pntEnterInvoices2";
			this.pntEnterInvoices2.NextPoint = null;
			this.pntEnterInvoices2.Size = new System.Drawing.Size(1, 1);
			this.pntEnterInvoices2.TabIndex = 34;
			this.pntEnterInvoices2.VerticalShadowWidth = 2;
			// 
			// pntEnterInvoices3
			// 
			this.pntEnterInvoices3.AnchorControl = null;
			this.pntEnterInvoices3.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
			this.pntEnterInvoices3.ArrowCap = true;
			this.pntEnterInvoices3.BackColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices3.Dashed = true;
			this.pntEnterInvoices3.ForeColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices3.HorizontalShadowHeight = 5;
			this.pntEnterInvoices3.Location = new System.Drawing.Point(176, 194);
			this.pntEnterInvoices3.Name = "pntEnterInvoices3";
			this.pntEnterInvoices3.NextPoint = this.pntEnterInvoices4;
			this.pntEnterInvoices3.Size = new System.Drawing.Size(1, 1);
			this.pntEnterInvoices3.TabIndex = 35;
			this.pntEnterInvoices3.VerticalShadowWidth = 2;
			// 
			// pntEnterInvoices4
			// 
			this.pntEnterInvoices4.AnchorControl = this.imbQuickCheck;
			this.pntEnterInvoices4.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.LEFT;
			this.pntEnterInvoices4.ArrowCap = false;
			this.pntEnterInvoices4.BackColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices4.Dashed = false;
			this.pntEnterInvoices4.ForeColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices4.HorizontalShadowHeight = 5;
			this.pntEnterInvoices4.Location = new System.Drawing.Point(367, 194);
			this.pntEnterInvoices4.Name = "pntEnterInvoices4";
			this.pntEnterInvoices4.NextPoint = null;
			this.pntEnterInvoices4.Size = new System.Drawing.Size(1, 1);
			this.pntEnterInvoices4.TabIndex = 36;
			this.pntEnterInvoices4.VerticalShadowWidth = 2;
			// 
			// pntSelectInvoices1
			// 
			this.pntSelectInvoices1.AnchorControl = this.imbSelectInvoices;
			this.pntSelectInvoices1.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
			this.pntSelectInvoices1.ArrowCap = true;
			this.pntSelectInvoices1.BackColor = System.Drawing.Color.Transparent;
			this.pntSelectInvoices1.Dashed = false;
			this.pntSelectInvoices1.ForeColor = System.Drawing.Color.Transparent;
			this.pntSelectInvoices1.HorizontalShadowHeight = 5;
			this.pntSelectInvoices1.Location = new System.Drawing.Point(307, 106);
			this.pntSelectInvoices1.Name = "pntSelectInvoices1";
			this.pntSelectInvoices1.NextPoint = this.pntSelectInvoices2;
			this.pntSelectInvoices1.Size = new System.Drawing.Size(1, 1);
			this.pntSelectInvoices1.TabIndex = 37;
			this.pntSelectInvoices1.VerticalShadowWidth = 2;
			// 
			// pntSelectInvoices2
			// 
			this.pntSelectInvoices2.AnchorControl = this.imbPrintChecks;
			this.pntSelectInvoices2.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.LEFT;
			this.pntSelectInvoices2.ArrowCap = false;
			this.pntSelectInvoices2.BackColor = System.Drawing.Color.Transparent;
			this.pntSelectInvoices2.Dashed = false;
			this.pntSelectInvoices2.ForeColor = System.Drawing.Color.Transparent;
			this.pntSelectInvoices2.HorizontalShadowHeight = 5;
			this.pntSelectInvoices2.Location = new System.Drawing.Point(367, 106);
			this.pntSelectInvoices2.Name = "pntSelectInvoices2";
			this.pntSelectInvoices2.NextPoint = null;
			this.pntSelectInvoices2.Size = new System.Drawing.Size(1, 1);
			this.pntSelectInvoices2.TabIndex = 38;
			this.pntSelectInvoices2.VerticalShadowWidth = 2;
			// 
			// pntEnterInvoices5
			// 
			this.pntEnterInvoices5.AnchorControl = null;
			this.pntEnterInvoices5.AnchorLocation = Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint.AnchorSide.RIGHT;
			this.pntEnterInvoices5.ArrowCap = false;
			this.pntEnterInvoices5.BackColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices5.Dashed = true;
			this.pntEnterInvoices5.ForeColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices5.HorizontalShadowHeight = 5;
			this.pntEnterInvoices5.Location = new System.Drawing.Point(176, 106);
			this.pntEnterInvoices5.Name = "pntEnterInvoices5";
			this.pntEnterInvoices5.NextPoint = this.pntEnterInvoices3;
			this.pntEnterInvoices5.Size = new System.Drawing.Size(1, 1);
			this.pntEnterInvoices5.TabIndex = 39;
			this.pntEnterInvoices5.VerticalShadowWidth = 2;
			// 
			// lblOr
			// 
			this.lblOr.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblOr.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblOr.Location = new System.Drawing.Point(408, 144);
			this.lblOr.Name = "lblOr";
			this.lblOr.Size = new System.Drawing.Size(24, 16);
			this.lblOr.TabIndex = 40;
			this.lblOr.Text = "Or";
			// 
			// AccountsPayablePage
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.lblOr);
			this.Controls.Add(this.pntEnterInvoices5);
			this.Controls.Add(this.pntSelectInvoices2);
			this.Controls.Add(this.pntSelectInvoices1);
			this.Controls.Add(this.pntEnterInvoices4);
			this.Controls.Add(this.pntEnterInvoices3);
			this.Controls.Add(this.pntEnterInvoices2);
			this.Controls.Add(this.pntEnterInvoices1);
			this.Controls.Add(this.lblSetupTasks);
			this.Controls.Add(this.lblAdditionalTasks);
			this.Controls.Add(this.lblCommonWorkflowTasks);
			this.Controls.Add(this.imbTaxGroups);
			this.Controls.Add(this.imbTaxes);
			this.Controls.Add(this.pnlCommonAdditional);
			this.Controls.Add(this.pnlEntrySetup);
			this.Controls.Add(this.imbSetupRecurringInvoices);
			this.Controls.Add(this.imbVendors);
			this.Controls.Add(this.imbRecurringInvoices);
			this.Controls.Add(this.imbVoidChecks);
			this.Controls.Add(this.imbChangeInvoices);
			this.Controls.Add(this.imbQuickCheck);
			this.Controls.Add(this.imbPrintChecks);
			this.Controls.Add(this.imbSelectInvoices);
			this.Controls.Add(this.imbEnterInvoices);
			this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.Name = "AccountsPayablePage";
			this.Controls.SetChildIndex(this.conAssistance, 0);
			this.Controls.SetChildIndex(this.imbEnterInvoices, 0);
			this.Controls.SetChildIndex(this.imbSelectInvoices, 0);
			this.Controls.SetChildIndex(this.imbPrintChecks, 0);
			this.Controls.SetChildIndex(this.imbQuickCheck, 0);
			this.Controls.SetChildIndex(this.imbChangeInvoices, 0);
			this.Controls.SetChildIndex(this.imbVoidChecks, 0);
			this.Controls.SetChildIndex(this.imbRecurringInvoices, 0);
			this.Controls.SetChildIndex(this.imbVendors, 0);
			this.Controls.SetChildIndex(this.imbSetupRecurringInvoices, 0);
			this.Controls.SetChildIndex(this.pnlEntrySetup, 0);
			this.Controls.SetChildIndex(this.pnlCommonAdditional, 0);
			this.Controls.SetChildIndex(this.imbTaxes, 0);
			this.Controls.SetChildIndex(this.imbTaxGroups, 0);
			this.Controls.SetChildIndex(this.lblCommonWorkflowTasks, 0);
			this.Controls.SetChildIndex(this.lblAdditionalTasks, 0);
			this.Controls.SetChildIndex(this.lblSetupTasks, 0);
			this.Controls.SetChildIndex(this.pntEnterInvoices1, 0);
			this.Controls.SetChildIndex(this.pntEnterInvoices2, 0);
			this.Controls.SetChildIndex(this.pntEnterInvoices3, 0);
			this.Controls.SetChildIndex(this.pntEnterInvoices4, 0);
			this.Controls.SetChildIndex(this.pntSelectInvoices1, 0);
			this.Controls.SetChildIndex(this.pntSelectInvoices2, 0);
			this.Controls.SetChildIndex(this.pntEnterInvoices5, 0);
			this.Controls.SetChildIndex(this.lblOr, 0);
			this.ResumeLayout(false);
		}

		#endregion

		private void imbSetupRecurringInvoices_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}
