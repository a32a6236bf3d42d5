/*
 * Builds an accounts receivable workflow page on the shared workflow base page. The designer
 * method creates task buttons, heading labels, one-pixel divider panels and LinePoint markers,
 * places them by fixed pixel coordinates, and adds them to the page. The constructor then sets the
 * page description and the XML files for the inherited report and help link lists. Most task
 * buttons name a provider file and task ID. The two buttons for entering and recording instead
 * carry an inline task XML and leave both of those empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows;
using Sage.Windows.Forms.ELNETIA;
using static Sage.Business.ELNETIA.FormattingService;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	public class AccountsReceivablePage : WorkflowApplicationBasePage
	{
		/// <summary>
		/// Task buttons in three tiers: workflow buttons are 98x57, and the additional and setup
		/// buttons are 98x45.
		/// </summary>
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton imbQuickBill;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton imbEnterWorksheets;
		private System.Windows.Forms.Label lblSimpleTime;
		private System.Windows.Forms.Label lblProgressBilling;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton imbEnterInvoices;
		private System.Windows.Forms.Label lblManualEntry;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton imbPost;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton imbRecordCashReceipts;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton imbBillRetainage;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton imbAdjustments;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton imbCustomers;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton imbContacts;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton imbTaxes;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton imbTaxGroups;
		private System.Windows.Forms.Panel pnlCommonAdditional;
		private System.Windows.Forms.Panel pnlEntrySetup;
		private System.Windows.Forms.Label lblCommonWorkflowTasks;
		private System.Windows.Forms.Label lblAdditionalTasks;
		private System.Windows.Forms.Label lblSetupTasks;
		/// <summary>
		/// LinePoint markers link into chains through NextPoint. Some chains converge: both the
		/// quick bill chain and pntCNBased1 end at pntCNBased2, and both pntEnterInvoices2 and
		/// pntPost2 end at pntPost3.
		/// </summary>
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntEnterInvoices1;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntEnterInvoices2;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntQuickBill1;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntQuickBill2;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntCNBased1;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntCNBased2;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntPost1;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntPost2;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntPost3;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntCashReceipts1;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntCashReceipts2;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntBillRetain1;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntBillRetain2;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntBillRetain3;
		private Sage.Windows.Forms.ELNETIA.WorkflowCenters.LinePoint pntPost4;
		#region Required Designer Variable
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		/// <summary>
		/// InitializeComponent must run before the custom settings, because the designer layout is
		/// built there.
		/// </summary>
		public AccountsReceivablePage(object objReference) : base(objReference)
		{
			
			#region Required Windows Form Designer support
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			#endregion
			#region Window Text
			base.Description = "Follow these workflow tasks to bill customers and record cash receipts. Click on an item below to open the task.";
			#endregion
			//
			// Custom initialization
			//
			this.llbReportsAndInquiries.XmlLinkFile="AccountsReceivableReportLinks.xml";
			// The link lists are inherited controls, so their files can only be set once the base
			// constructor has run.
			this.llbAssistance.XmlLinkFile="AccountsReceivableHelpLinks.xml";

		}
		#region IDispose  
		/// <summary>
		/// Standard dispose pattern: the container is released only on an explicit dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Nothing assigns components in this class, so it stays null and this branch is
				// skipped.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Runs on both paths, so the base page can release its own resources.
			base.Dispose( disposing );
		}
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.imbQuickBill = new WorkflowButton();
			this.imbEnterWorksheets = new WorkflowButton();
			this.lblSimpleTime = new System.Windows.Forms.Label();
			this.lblProgressBilling = new System.Windows.Forms.Label();
			this.imbEnterInvoices = new WorkflowButton();
			this.lblManualEntry = new System.Windows.Forms.Label();
			this.imbPost = new WorkflowButton();
			this.imbRecordCashReceipts = new WorkflowButton();
			this.imbBillRetainage = new WorkflowButton();
			this.imbAdjustments = new AdditionalButton();
			this.imbCustomers = new SetupButton();
			this.imbContacts = new SetupButton();
			this.imbTaxes = new SetupButton();
			this.imbTaxGroups = new SetupButton();
			this.pnlCommonAdditional = new System.Windows.Forms.Panel();
			this.pnlEntrySetup = new System.Windows.Forms.Panel();
			this.lblCommonWorkflowTasks = new System.Windows.Forms.Label();
			this.lblAdditionalTasks = new System.Windows.Forms.Label();
			this.lblSetupTasks = new System.Windows.Forms.Label();
			this.pntEnterInvoices1 = new LinePoint();
			this.pntEnterInvoices2 = new LinePoint();
			this.pntPost3 = new LinePoint();
			this.pntQuickBill1 = new LinePoint();
			this.pntQuickBill2 = new LinePoint();
			this.pntCNBased2 = new LinePoint();
			this.pntCNBased1 = new LinePoint();
			this.pntPost1 = new LinePoint();
			this.pntPost2 = new LinePoint();
			this.pntCashReceipts1 = new LinePoint();
			this.pntCashReceipts2 = new LinePoint();
			this.pntBillRetain1 = new LinePoint();
			this.pntBillRetain2 = new LinePoint();
			this.pntBillRetain3 = new LinePoint();
			this.pntPost4 = new LinePoint();
			this.SuspendLayout();
			// 
			// conAssistance
			// 
			this.conAssistance.Name = "conAssistance";
			// 
			// imbQuickBill
			// 
			this.imbQuickBill.Caption = "Enter Quick Bill";
			this.imbQuickBill.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbQuickBill.Location = new System.Drawing.Point(112, 64);
			this.imbQuickBill.Name = "imbQuickBill";
			this.imbQuickBill.ProviderFile = "BLProvider.acx";
			this.imbQuickBill.Size = new System.Drawing.Size(98, 57);
			this.imbQuickBill.TabIndex = 1;
			this.imbQuickBill.TaskID = "4ac10305-ff21-4979-958a-c205d31b3d18";
			this.imbQuickBill.TaskXml = "";
			// 
			// imbEnterWorksheets
			// 
			this.imbEnterWorksheets.Caption = " Contract-Based [306IP]";
			this.imbEnterWorksheets.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbEnterWorksheets.Location = new System.Drawing.Point(112, 136);
			this.imbEnterWorksheets.Name = "imbEnterWorksheets";
			this.imbEnterWorksheets.ProviderFile = "BLProvider.acx";
			this.imbEnterWorksheets.Size = new System.Drawing.Size(98, 57);
			this.imbEnterWorksheets.TabIndex = 2;
			this.imbEnterWorksheets.TaskID = "e4e01a8a-5e0c-429e-8b78-5e7b76fece8f";
			this.imbEnterWorksheets.TaskXml = "";
			// 
			// lblSimpleTime
			// 
			this.lblSimpleTime.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSimpleTime.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblSimpleTime.Location = new System.Drawing.Point(24, 80);
			this.lblSimpleTime.Name = "lblSimpleTime";
			this.lblSimpleTime.Size = new System.Drawing.Size(80, 32);
			this.lblSimpleTime.TabIndex = 3;
			this.lblSimpleTime.Text = "Simple Time and Material";
			// 
			// lblProgressBilling
			// 
			this.lblProgressBilling.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProgressBilling.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblProgressBilling.Location = new System.Drawing.Point(24, 152);
			this.lblProgressBilling.Name = "lblProgressBilling";
			this.lblProgressBilling.Size = new System.Drawing.Size(80, 32);
			this.lblProgressBilling.TabIndex = 4;
			this.lblProgressBilling.Text = "Progress Billing";
			// 
			// imbEnterInvoices
			// 
			this.imbEnterInvoices.Caption = "Enter [306IP]";
			this.imbEnterInvoices.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbEnterInvoices.Location = new System.Drawing.Point(112, 208);
			this.imbEnterInvoices.Name = "imbEnterInvoices";
			this.imbEnterInvoices.ProviderFile = "";
			this.imbEnterInvoices.Size = new System.Drawing.Size(98, 57);
			this.imbEnterInvoices.TabIndex = 5;
			this.imbEnterInvoices.TaskID = "";
			this.imbEnterInvoices.TaskXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTasks\" Type=\"Sage.Appl" +
				"icationServices.UI.Desktop.SingleInstanceTask\" Codebase=\"[tsPath://shared]\"><Task" +
				"Info ID=\"AR:3000,EnterInvoices-Standardview\" ShortName=\"Standard view\" LongName=" +
				"\"AR > Enter [306IP] > Standard view\" Application=\"tsPath://Accounting.Workstat" +
				"ion/AR.EXE\" Arguments=\"\" WorkingDirectory=\"\" SolvinorTaskID=\"3104\" AppAbbreviat" +
				"ion=\"AR\" HasHub=\"false\" IsHosted=\"true\" IsModal=\"false\" NeedContextHelp=\"true\" " +
				"NeedPrint=\"false\" TaskArguments=\"\" WindowStrategy=\"WSMDIChild\" Description=\"\" Is" +
				"Sizable=\"true\" ReferenceID=\"c495aef5-af37-4dff-82ef-ed1d605218f4\"><TaskPolicies>" +
				"<ExecutePolicy ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTaskPolicies\" Type=\"S" +
				"age.ApplicationServices.UI.Desktop.DynamicTaskExecutePolicy\" Codebase=\"[tsPath:/" +
				"/shared]\" Action=\"Show\"><PolicyInfo><DynamicProvider ActivationType=\"DOT_NET\" A" +
				"ssembly=\"ARTaskInfoProviders\" Type=\"Sage.AR.ARInvoiceTasks\" /> </PolicyInfo></Ex" +
				"ecutePolicy><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsShellTaskPolicies\"" +
				" Type=\"Sage.UI.AppShell.FileExistsPolicy\" Action=\"Show\"><PolicyInfo><FileExistsI" +
				"nfo FileSpec=\"tsPath://Accounting.Workstation/AR.EXE\" /></PolicyInfo></TaskPolic" +
				"y><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTaskPolicies\" Type=\"S" +
				"age.ApplicationServices.UI.Desktop.DynamicTaskSecurityPolicy\" Codebase=\"[tsPath:" +
				"//shared]\" Action=\"Custom\"><PolicyInfo><SecurityInfo Solution=\"AR\" FeatureID=" +
				"\"3000,Enter Invoices - Standard view\" /> </PolicyInfo></TaskPolicy></TaskPolicie" +
				"s></TaskInfo></TaskElement>";
			// 
			// lblManualEntry
			// 
			this.lblManualEntry.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblManualEntry.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblManualEntry.Location = new System.Drawing.Point(24, 232);
			this.lblManualEntry.Name = "lblManualEntry";
			this.lblManualEntry.Size = new System.Drawing.Size(80, 16);
			this.lblManualEntry.TabIndex = 6;
			this.lblManualEntry.Text = "Manual Entry";
			// 
			// imbPost
			// 
			this.imbPost.Caption = "Post";
			this.imbPost.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbPost.Location = new System.Drawing.Point(256, 104);
			this.imbPost.Name = "imbPost";
			this.imbPost.ProviderFile = "ARProvider.acx";
			this.imbPost.Size = new System.Drawing.Size(98, 57);
			this.imbPost.TabIndex = 7;
			this.imbPost.TaskID = "1b7c0144-ee79-40f4-a994-23c8746b5a43";
			this.imbPost.TaskXml = "";
			// 
			// imbRecordCashReceipts
			// 
			this.imbRecordCashReceipts.Caption = "Record [307IP]";
			this.imbRecordCashReceipts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbRecordCashReceipts.Location = new System.Drawing.Point(408, 128);
			this.imbRecordCashReceipts.Name = "imbRecordCashReceipts";
			this.imbRecordCashReceipts.ProviderFile = "";
			this.imbRecordCashReceipts.Size = new System.Drawing.Size(98, 57);
			this.imbRecordCashReceipts.TabIndex = 8;
			this.imbRecordCashReceipts.TaskID = "";
			this.imbRecordCashReceipts.TaskXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTasks\" Type=\"Sage.Appl" +
				"icationServices.UI.Desktop.SingleInstanceTask\" Codebase=\"[tsPath://shared]\"><Ta" +
				"skInfo ID=\"AR:3000,EnterCashReceipts-Standard\" ShortName=\"Standard view\" LongNam" +
				"e=\"AR > Enter [307IP] > Standard view\" Application=\"tsPath://Accounting.Worksta" +
				"tion/AR.EXE\" Arguments=\"\" WorkingDirectory=\"\" SolvinorTaskID=\"3004\" AppAbbreviat" +
				"ion=\"AR\" HasHub=\"false\" IsHosted=\"true\" IsModal=\"false\" NeedContextHelp=\"true\" " +
				"NeedPrint=\"false\" TaskArguments=\"\" WindowStrategy=\"WSMDIChild\" Description=\"\" Is" +
				"Sizable=\"true\" ReferenceID=\"023948b8-fa77-4b62-b576-f526fe16a8e9\"><TaskPolicies>" +
				"<ExecutePolicy ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTaskPolicies\" Type=\"S" +
				"age.ApplicationServices.UI.Desktop.DynamicTaskExecutePolicy\" Codebase=\"[tsPath:/" +
				"/shared]\" Action=\"Show\"><PolicyInfo><DynamicProvider ActivationType=\"DOT_NET\" A" +
				"ssembly=\"ARTaskInfoProviders\" Type=\"Sage.AR.ARPaymentTasks\" /> </PolicyInfo></Ex" +
				"ecutePolicy><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsShellTaskPolicies\"" +
				" Type=\"Sage.UI.AppShell.FileExistsPolicy\" Action=\"Show\"><PolicyInfo><FileExistsI" +
				"nfo FileSpec=\"tsPath://Accounting.Workstation/AR.EXE\" /></PolicyInfo></TaskPolic" +
				"y><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTaskPolicies\" Type=\"S" +
				"age.ApplicationServices.UI.Desktop.DynamicTaskSecurityPolicy\" Codebase=\"[tsPath:" +
				"//shared]\" Action=\"Custom\"><PolicyInfo><SecurityInfo Solution=\"AR\" FeatureID=" +
				"\"3000,Enter Cash Receipts - Standard\" /></PolicyInfo></TaskPolicy></TaskPolicies" +
				"></TaskInfo></TaskElement>";
			// 
			// imbBillRetainage
			// 
			this.imbBillRetainage.Caption = "Bill [64I]";
			this.imbBillRetainage.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbBillRetainage.Location = new System.Drawing.Point(408, 192);
			this.imbBillRetainage.Name = "imbBillRetainage";
			this.imbBillRetainage.ProviderFile = "ARProvider.acx";
			this.imbBillRetainage.Size = new System.Drawing.Size(98, 57);
			this.imbBillRetainage.TabIndex = 9;
			this.imbBillRetainage.TaskID = "05380bf7-8523-4300-afc8-929730cc1239";
			this.imbBillRetainage.TaskXml = "";
			// 
			// imbAdjustments
			// 
			this.imbAdjustments.Caption = "[305IP]";
			this.imbAdjustments.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbAdjustments.Location = new System.Drawing.Point(8, 328);
			this.imbAdjustments.Name = "imbAdjustments";
			this.imbAdjustments.ProviderFile = "ARProvider.acx";
			this.imbAdjustments.Size = new System.Drawing.Size(98, 45);
			this.imbAdjustments.TabIndex = 10;
			this.imbAdjustments.TaskID = "74066c08-ca1d-499f-8c94-375e96da521c";
			this.imbAdjustments.TaskXml = "";
			// 
			// imbCustomers
			// 
			this.imbCustomers.Caption = "[300IP]";
			this.imbCustomers.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbCustomers.Location = new System.Drawing.Point(8, 416);
			this.imbCustomers.Name = "imbCustomers";
			this.imbCustomers.ProviderFile = "ARProvider.acx";
			this.imbCustomers.Size = new System.Drawing.Size(98, 45);
			this.imbCustomers.TabIndex = 15;
			this.imbCustomers.TaskID = "3a54ed9f-ed80-4391-aea7-dcd18c21ae40";
			this.imbCustomers.TaskXml = "";
			// 
			// imbContacts
			// 
			this.imbContacts.Caption = "[301IP]";
			this.imbContacts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbContacts.Location = new System.Drawing.Point(128, 416);
			this.imbContacts.Name = "imbContacts";
			this.imbContacts.ProviderFile = "ARProvider.acx";
			this.imbContacts.Size = new System.Drawing.Size(98, 45);
			this.imbContacts.TabIndex = 16;
			this.imbContacts.TaskID = "9b5fb27c-b817-4398-87fb-4bc193b4302a";
			this.imbContacts.TaskXml = "";
			// 
			// imbTaxes
			// 
			this.imbTaxes.Caption = "Taxes";
			this.imbTaxes.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbTaxes.Location = new System.Drawing.Point(248, 416);
			this.imbTaxes.Name = "imbTaxes";
			this.imbTaxes.ProviderFile = "ARProvider.acx";
			this.imbTaxes.Size = new System.Drawing.Size(98, 45);
			this.imbTaxes.TabIndex = 17;
			this.imbTaxes.TaskID = "79d22b6b-30fa-4ee2-ad11-406a3dbaab0d";
			this.imbTaxes.TaskXml = "";
			// 
			// imbTaxGroups
			// 
			this.imbTaxGroups.Caption = "Tax Groups";
			this.imbTaxGroups.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.imbTaxGroups.Location = new System.Drawing.Point(368, 416);
			this.imbTaxGroups.Name = "imbTaxGroups";
			this.imbTaxGroups.ProviderFile = "ARProvider.acx";
			this.imbTaxGroups.Size = new System.Drawing.Size(98, 45);
			this.imbTaxGroups.TabIndex = 18;
			this.imbTaxGroups.TaskID = "5039a559-1c7a-4657-b3ed-ff3e686e05a0";
			this.imbTaxGroups.TaskXml = "";
			// 
			// pnlCommonAdditional
			// 
			this.pnlCommonAdditional.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlCommonAdditional.Location = new System.Drawing.Point(8, 296);
			this.pnlCommonAdditional.Name = "pnlCommonAdditional";
			this.pnlCommonAdditional.Size = new System.Drawing.Size(504, 1);
			this.pnlCommonAdditional.TabIndex = 21;
			// 
			// pnlEntrySetup
			// 
			this.pnlEntrySetup.BackColor = System.Drawing.SystemColors.ControlDark;
			this.pnlEntrySetup.Location = new System.Drawing.Point(8, 384);
			this.pnlEntrySetup.Name = "pnlEntrySetup";
			this.pnlEntrySetup.Size = new System.Drawing.Size(504, 1);
			this.pnlEntrySetup.TabIndex = 22;
			// 
			// lblCommonWorkflowTasks
			// 
			this.lblCommonWorkflowTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblCommonWorkflowTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblCommonWorkflowTasks.Location = new System.Drawing.Point(8, 8);
			this.lblCommonWorkflowTasks.Name = "lblCommonWorkflowTasks";
			this.lblCommonWorkflowTasks.Size = new System.Drawing.Size(232, 23);
			this.lblCommonWorkflowTasks.TabIndex = 31;
			this.lblCommonWorkflowTasks.Text = "Common Workflow Tasks";
			// 
			// lblAdditionalTasks
			// 
			this.lblAdditionalTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAdditionalTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblAdditionalTasks.Location = new System.Drawing.Point(8, 304);
			this.lblAdditionalTasks.Name = "lblAdditionalTasks";
			this.lblAdditionalTasks.Size = new System.Drawing.Size(232, 23);
			this.lblAdditionalTasks.TabIndex = 32;
			this.lblAdditionalTasks.Text = "Additional Tasks";
			// 
			// lblSetupTasks
			// 
			this.lblSetupTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSetupTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
			this.lblSetupTasks.Location = new System.Drawing.Point(8, 392);
			this.lblSetupTasks.Name = "lblSetupTasks";
			this.lblSetupTasks.Size = new System.Drawing.Size(232, 23);
			this.lblSetupTasks.TabIndex = 33;
			this.lblSetupTasks.Text = "Setup Tasks";
			// 
			// pntEnterInvoices1
			// 
			this.pntEnterInvoices1.AnchorControl = this.imbEnterInvoices;
			this.pntEnterInvoices1.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntEnterInvoices1.ArrowCap = false;
			this.pntEnterInvoices1.BackColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices1.Dashed = false;
			this.pntEnterInvoices1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntEnterInvoices1.HorizontalShadowHeight = 5;
			this.pntEnterInvoices1.Location = new System.Drawing.Point(211, 234);
			this.pntEnterInvoices1.Name = "pntEnterInvoices1";
			this.pntEnterInvoices1.NextPoint = this.pntEnterInvoices2;
			this.pntEnterInvoices1.Size = new System.Drawing.Size(1, 1);
			this.pntEnterInvoices1.TabIndex = 34;
			this.pntEnterInvoices1.VerticalShadowWidth = 2;
			// 
			// pntEnterInvoices2
			// 
			this.pntEnterInvoices2.AnchorControl = null;
			this.pntEnterInvoices2.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntEnterInvoices2.ArrowCap = false;
			this.pntEnterInvoices2.BackColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices2.Dashed = false;
			this.pntEnterInvoices2.ForeColor = System.Drawing.Color.Transparent;
			this.pntEnterInvoices2.HorizontalShadowHeight = 5;
			this.pntEnterInvoices2.Location = new System.Drawing.Point(376, 234);
			this.pntEnterInvoices2.Name = "pntEnterInvoices2";
			this.pntEnterInvoices2.NextPoint = this.pntPost3;
			this.pntEnterInvoices2.Size = new System.Drawing.Size(1, 1);
			this.pntEnterInvoices2.TabIndex = 3;
			this.pntEnterInvoices2.VerticalShadowWidth = 2;
			// 
			// pntPost3
			// 
			this.pntPost3.AnchorControl = null;
			this.pntPost3.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntPost3.ArrowCap = false;
			this.pntPost3.BackColor = System.Drawing.Color.Transparent;
			this.pntPost3.Dashed = false;
			this.pntPost3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntPost3.HorizontalShadowHeight = 5;
			this.pntPost3.Location = new System.Drawing.Point(376, 130);
			this.pntPost3.Name = "pntPost3";
			this.pntPost3.NextPoint = null;
			this.pntPost3.Size = new System.Drawing.Size(1, 1);
			this.pntPost3.TabIndex = 41;
			this.pntPost3.VerticalShadowWidth = 2;
			// 
			// pntQuickBill1
			// 
			this.pntQuickBill1.AnchorControl = this.imbQuickBill;
			this.pntQuickBill1.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntQuickBill1.ArrowCap = false;
			this.pntQuickBill1.BackColor = System.Drawing.Color.Transparent;
			this.pntQuickBill1.Dashed = false;
			this.pntQuickBill1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntQuickBill1.HorizontalShadowHeight = 5;
			this.pntQuickBill1.Location = new System.Drawing.Point(211, 90);
			this.pntQuickBill1.Name = "pntQuickBill1";
			this.pntQuickBill1.NextPoint = this.pntQuickBill2;
			this.pntQuickBill1.Size = new System.Drawing.Size(1, 1);
			this.pntQuickBill1.TabIndex = 35;
			this.pntQuickBill1.VerticalShadowWidth = 2;
			// 
			// pntQuickBill2
			// 
			this.pntQuickBill2.AnchorControl = null;
			this.pntQuickBill2.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntQuickBill2.ArrowCap = false;
			this.pntQuickBill2.BackColor = System.Drawing.Color.Transparent;
			this.pntQuickBill2.Dashed = false;
			this.pntQuickBill2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntQuickBill2.HorizontalShadowHeight = 5;
			this.pntQuickBill2.Location = new System.Drawing.Point(232, 90);
			this.pntQuickBill2.Name = "pntQuickBill2";
			this.pntQuickBill2.NextPoint = this.pntCNBased2;
			this.pntQuickBill2.Size = new System.Drawing.Size(1, 1);
			this.pntQuickBill2.TabIndex = 36;
			this.pntQuickBill2.VerticalShadowWidth = 2;
			// 
			// pntCNBased2
			// 
			this.pntCNBased2.AnchorControl = null;
			this.pntCNBased2.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntCNBased2.ArrowCap = false;
			this.pntCNBased2.BackColor = System.Drawing.Color.Transparent;
			this.pntCNBased2.Dashed = false;
			this.pntCNBased2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntCNBased2.HorizontalShadowHeight = 5;
			this.pntCNBased2.Location = new System.Drawing.Point(232, 162);
			this.pntCNBased2.Name = "pntCNBased2";
			this.pntCNBased2.NextPoint = null;
			this.pntCNBased2.Size = new System.Drawing.Size(1, 1);
			this.pntCNBased2.TabIndex = 38;
			this.pntCNBased2.VerticalShadowWidth = 2;
			// 
			// pntCNBased1
			// 
			this.pntCNBased1.AnchorControl = this.imbEnterWorksheets;
			this.pntCNBased1.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntCNBased1.ArrowCap = false;
			this.pntCNBased1.BackColor = System.Drawing.Color.Transparent;
			this.pntCNBased1.Dashed = false;
			this.pntCNBased1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntCNBased1.HorizontalShadowHeight = 5;
			this.pntCNBased1.Location = new System.Drawing.Point(211, 162);
			this.pntCNBased1.Name = "pntCNBased1";
			this.pntCNBased1.NextPoint = this.pntCNBased2;
			this.pntCNBased1.Size = new System.Drawing.Size(1, 1);
			this.pntCNBased1.TabIndex = 37;
			this.pntCNBased1.VerticalShadowWidth = 2;
			// 
			// pntPost1
			// 
			this.pntPost1.AnchorControl = this.imbPost;
			this.pntPost1.AnchorLocation = LinePoint.AnchorSide.LEFT;
			this.pntPost1.ArrowCap = false;
			this.pntPost1.BackColor = System.Drawing.Color.Transparent;
			this.pntPost1.Dashed = false;
			this.pntPost1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntPost1.HorizontalShadowHeight = 5;
			this.pntPost1.Location = new System.Drawing.Point(255, 130);
			this.pntPost1.Name = "pntPost1";
			this.pntPost1.NextPoint = null;
			this.pntPost1.Size = new System.Drawing.Size(1, 1);
			this.pntPost1.TabIndex = 39;
			this.pntPost1.VerticalShadowWidth = 2;
			// 
			// pntPost2
			// 
			this.pntPost2.AnchorControl = this.imbPost;
			this.pntPost2.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntPost2.ArrowCap = false;
			this.pntPost2.BackColor = System.Drawing.Color.Transparent;
			this.pntPost2.Dashed = false;
			this.pntPost2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntPost2.HorizontalShadowHeight = 5;
			this.pntPost2.Location = new System.Drawing.Point(355, 130);
			this.pntPost2.Name = "pntPost2";
			this.pntPost2.NextPoint = this.pntPost3;
			this.pntPost2.Size = new System.Drawing.Size(1, 1);
			this.pntPost2.TabIndex = 40;
			this.pntPost2.VerticalShadowWidth = 2;
			// 
			// pntCashReceipts1
			// 
			this.pntCashReceipts1.AnchorControl = null;
			this.pntCashReceipts1.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntCashReceipts1.ArrowCap = true;
			this.pntCashReceipts1.BackColor = System.Drawing.Color.Transparent;
			this.pntCashReceipts1.Dashed = false;
			this.pntCashReceipts1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntCashReceipts1.HorizontalShadowHeight = 5;
			this.pntCashReceipts1.Location = new System.Drawing.Point(376, 154);
			this.pntCashReceipts1.Name = "pntCashReceipts1";
			this.pntCashReceipts1.NextPoint = this.pntCashReceipts2;
			this.pntCashReceipts1.Size = new System.Drawing.Size(1, 1);
			this.pntCashReceipts1.TabIndex = 42;
			this.pntCashReceipts1.VerticalShadowWidth = 2;
			// 
			// pntCashReceipts2
			// 
			this.pntCashReceipts2.AnchorControl = this.imbRecordCashReceipts;
			this.pntCashReceipts2.AnchorLocation = LinePoint.AnchorSide.LEFT;
			this.pntCashReceipts2.ArrowCap = false;
			this.pntCashReceipts2.BackColor = System.Drawing.Color.Transparent;
			this.pntCashReceipts2.Dashed = false;
			this.pntCashReceipts2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntCashReceipts2.HorizontalShadowHeight = 5;
			this.pntCashReceipts2.Location = new System.Drawing.Point(407, 154);
			this.pntCashReceipts2.Name = "pntCashReceipts2";
			this.pntCashReceipts2.NextPoint = null;
			this.pntCashReceipts2.Size = new System.Drawing.Size(1, 1);
			this.pntCashReceipts2.TabIndex = 43;
			this.pntCashReceipts2.VerticalShadowWidth = 2;
			// 
			// pntBillRetain1
			// 
			this.pntBillRetain1.AnchorControl = null;
			this.pntBillRetain1.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntBillRetain1.ArrowCap = false;
			this.pntBillRetain1.BackColor = System.Drawing.Color.Transparent;
			this.pntBillRetain1.Dashed = false;
			this.pntBillRetain1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntBillRetain1.HorizontalShadowHeight = 5;
			this.pntBillRetain1.Location = new System.Drawing.Point(392, 154);
			this.pntBillRetain1.Name = "pntBillRetain1";
			this.pntBillRetain1.NextPoint = this.pntBillRetain2;
			this.pntBillRetain1.Size = new System.Drawing.Size(1, 1);
			this.pntBillRetain1.TabIndex = 44;
			this.pntBillRetain1.VerticalShadowWidth = 2;
			// 
			// pntBillRetain2
			// 
			this.pntBillRetain2.AnchorControl = null;
			this.pntBillRetain2.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntBillRetain2.ArrowCap = true;
			this.pntBillRetain2.BackColor = System.Drawing.Color.Transparent;
			this.pntBillRetain2.Dashed = false;
			this.pntBillRetain2.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntBillRetain2.HorizontalShadowHeight = 5;
			this.pntBillRetain2.Location = new System.Drawing.Point(392, 218);
			this.pntBillRetain2.Name = "pntBillRetain2";
			this.pntBillRetain2.NextPoint = this.pntBillRetain3;
			this.pntBillRetain2.Size = new System.Drawing.Size(1, 1);
			this.pntBillRetain2.TabIndex = 45;
			this.pntBillRetain2.VerticalShadowWidth = 2;
			// 
			// pntBillRetain3
			// 
			this.pntBillRetain3.AnchorControl = this.imbBillRetainage;
			this.pntBillRetain3.AnchorLocation = LinePoint.AnchorSide.LEFT;
			this.pntBillRetain3.ArrowCap = false;
			this.pntBillRetain3.BackColor = System.Drawing.Color.Transparent;
			this.pntBillRetain3.Dashed = false;
			this.pntBillRetain3.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntBillRetain3.HorizontalShadowHeight = 5;
			this.pntBillRetain3.Location = new System.Drawing.Point(407, 218);
			this.pntBillRetain3.Name = "pntBillRetain3";
			this.pntBillRetain3.NextPoint = null;
			this.pntBillRetain3.Size = new System.Drawing.Size(1, 1);
			this.pntBillRetain3.TabIndex = 46;
			this.pntBillRetain3.VerticalShadowWidth = 2;
			// 
			// pntPost4
			// 
			this.pntPost4.AnchorControl = null;
			this.pntPost4.AnchorLocation = LinePoint.AnchorSide.RIGHT;
			this.pntPost4.ArrowCap = true;
			this.pntPost4.BackColor = System.Drawing.Color.Transparent;
			this.pntPost4.Dashed = false;
			this.pntPost4.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.pntPost4.HorizontalShadowHeight = 5;
			this.pntPost4.Location = new System.Drawing.Point(232, 130);
			this.pntPost4.Name = "pntPost4";
			this.pntPost4.NextPoint = this.pntPost1;
			this.pntPost4.Size = new System.Drawing.Size(1, 1);
			this.pntPost4.TabIndex = 47;
			this.pntPost4.VerticalShadowWidth = 2;
			// 
			// AccountsReceivablePage
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.pntPost4);
			this.Controls.Add(this.pntBillRetain3);
			this.Controls.Add(this.pntBillRetain2);
			this.Controls.Add(this.pntBillRetain1);
			this.Controls.Add(this.pntCashReceipts2);
			this.Controls.Add(this.pntCashReceipts1);
			this.Controls.Add(this.pntPost3);
			this.Controls.Add(this.pntPost2);
			this.Controls.Add(this.pntPost1);
			this.Controls.Add(this.pntCNBased2);
			this.Controls.Add(this.pntCNBased1);
			this.Controls.Add(this.pntQuickBill2);
			this.Controls.Add(this.pntQuickBill1);
			this.Controls.Add(this.pntEnterInvoices2);
			this.Controls.Add(this.pntEnterInvoices1);
			this.Controls.Add(this.lblSetupTasks);
			this.Controls.Add(this.lblAdditionalTasks);
			this.Controls.Add(this.lblCommonWorkflowTasks);
			this.Controls.Add(this.pnlEntrySetup);
			this.Controls.Add(this.pnlCommonAdditional);
			this.Controls.Add(this.imbTaxGroups);
			this.Controls.Add(this.imbTaxes);
			this.Controls.Add(this.imbContacts);
			this.Controls.Add(this.imbCustomers);
			this.Controls.Add(this.imbAdjustments);
			this.Controls.Add(this.imbBillRetainage);
			this.Controls.Add(this.imbRecordCashReceipts);
			this.Controls.Add(this.imbPost);
			this.Controls.Add(this.lblManualEntry);
			this.Controls.Add(this.imbEnterInvoices);
			this.Controls.Add(this.lblProgressBilling);
			this.Controls.Add(this.lblSimpleTime);
			this.Controls.Add(this.imbEnterWorksheets);
			this.Controls.Add(this.imbQuickBill);
			this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.Name = "AccountsReceivablePage";
			this.Controls.SetChildIndex(this.conAssistance, 0);
			this.Controls.SetChildIndex(this.imbQuickBill, 0);
			this.Controls.SetChildIndex(this.imbEnterWorksheets, 0);
			this.Controls.SetChildIndex(this.lblSimpleTime, 0);
			this.Controls.SetChildIndex(this.lblProgressBilling, 0);
			this.Controls.SetChildIndex(this.imbEnterInvoices, 0);
			this.Controls.SetChildIndex(this.lblManualEntry, 0);
			this.Controls.SetChildIndex(this.imbPost, 0);
			this.Controls.SetChildIndex(this.imbRecordCashReceipts, 0);
			this.Controls.SetChildIndex(this.imbBillRetainage, 0);
			this.Controls.SetChildIndex(this.imbAdjustments, 0);
			this.Controls.SetChildIndex(this.imbCustomers, 0);
			this.Controls.SetChildIndex(this.imbContacts, 0);
			this.Controls.SetChildIndex(this.imbTaxes, 0);
			this.Controls.SetChildIndex(this.imbTaxGroups, 0);
			this.Controls.SetChildIndex(this.pnlCommonAdditional, 0);
			this.Controls.SetChildIndex(this.pnlEntrySetup, 0);
			this.Controls.SetChildIndex(this.lblCommonWorkflowTasks, 0);
			this.Controls.SetChildIndex(this.lblAdditionalTasks, 0);
			this.Controls.SetChildIndex(this.lblSetupTasks, 0);
			this.Controls.SetChildIndex(this.pntEnterInvoices1, 0);
			this.Controls.SetChildIndex(this.pntEnterInvoices2, 0);
			this.Controls.SetChildIndex(this.pntQuickBill1, 0);
			this.Controls.SetChildIndex(this.pntQuickBill2, 0);
			this.Controls.SetChildIndex(this.pntCNBased1, 0);
			this.Controls.SetChildIndex(this.pntCNBased2, 0);
			this.Controls.SetChildIndex(this.pntPost1, 0);
			this.Controls.SetChildIndex(this.pntPost2, 0);
			this.Controls.SetChildIndex(this.pntPost3, 0);
			this.Controls.SetChildIndex(this.pntCashReceipts1, 0);
			this.Controls.SetChildIndex(this.pntCashReceipts2, 0);
			this.Controls.SetChildIndex(this.pntBillRetain1, 0);
			this.Controls.SetChildIndex(this.pntBillRetain2, 0);
			this.Controls.SetChildIndex(this.pntBillRetain3, 0);
			this.Controls.SetChildIndex(this.pntPost4, 0);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
