/*
 * Builds a General Ledger workflow page with three rows of task buttons: common tasks, additional
 * tasks and setup tasks. One-pixel-high dark panels act as divider lines between the rows. Each
 * button carries a caption, a provider file and a task ID. The constructor runs the base
 * constructor first, then builds the controls, then sets the page text and the XML link files.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for GeneralLedgerPage.
	/// </summary>
	public class GeneralLedgerPage : WorkflowApplicationBasePage
    {
        /// <summary>
        /// The WorkflowButton fields form the top row at y 104, each 98 by 56.
        /// </summary>
        private WorkflowButton imbRecordEntry;
        private WorkflowButton imbBankTransfers;
        private System.Windows.Forms.Panel pnlCommonAdditional;
        private System.Windows.Forms.Label lblCommonWorkflowTasks;
        private System.Windows.Forms.Label lblAdditionalTasks;
        private System.Windows.Forms.Panel pnlEntrySetup;
        private System.Windows.Forms.Label lblSetupTasks;
        /// <summary>
        /// AdditionalButtons sit at y 312, below the first divider; SetupButtons sit at y 400,
        /// below the second.
        /// </summary>
        private Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton imbOpenClosePriorMonth;
        private Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton imbEditBankRegister;
        private Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton imbGLAccounts;
        private Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton imbBankAccounts;
        private Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton imbGLPost;
        private Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton imbCMPost;
        private WorkflowButton imbMonthlyTasks;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Initializes a new instance of the 
		/// Sage.Windows.Forms.ELNETIA.WorkflowCenters.GeneralLedgerPage object that contains a reference to the base application.
		/// </summary>
		public GeneralLedgerPage(object objReference) : base(objReference)
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();

			Description = "Follow these workflow tasks to print important General Ledger " + 
				"reports, make entries directly into the General Ledger application, and to transfer funds between " +
				"bank accounts. Click on an item below to open the task.";

			// llbReportsAndInquiries and llbAssistance come from the base page; each gets its own
			// XML link file name.
			llbReportsAndInquiries.XmlLinkFile = "GeneralLedgerReportLinks.xml";
			llbAssistance.XmlLinkFile = "GeneralLedgerHelpLinks.xml";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null and this check
				// skips the call.
				if(components != null)
				{
					components.Dispose();
				}
			}
			// Runs whether or not disposing is true, so base resources are always released.
			base.Dispose( disposing );
		}

		#region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.imbRecordEntry = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
            this.imbBankTransfers = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();
          
            this.pnlCommonAdditional = new System.Windows.Forms.Panel();
            this.lblCommonWorkflowTasks = new System.Windows.Forms.Label();
            this.lblAdditionalTasks = new System.Windows.Forms.Label();
            this.pnlEntrySetup = new System.Windows.Forms.Panel();
            this.lblSetupTasks = new System.Windows.Forms.Label();
            this.imbOpenClosePriorMonth = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
            this.imbEditBankRegister = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
            this.imbGLAccounts = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
            this.imbBankAccounts = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.SetupButton();
            this.imbGLPost = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
            this.imbCMPost = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.AdditionalButton();
            this.imbMonthlyTasks = new Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowButton();

            this.SuspendLayout();
            // 
            // conAssistance
            // 
            this.conAssistance.Name = "conAssistance";
            // 
            // imbRecordEntry
            // 
            this.imbRecordEntry.Caption = "Record Entries";
            this.imbRecordEntry.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbRecordEntry.Location = new System.Drawing.Point(64, 104);
            this.imbRecordEntry.Name = "imbRecordEntry";
            this.imbRecordEntry.ProviderFile = "GLProvider.acx";
            this.imbRecordEntry.Size = new System.Drawing.Size(98, 56);
            this.imbRecordEntry.TabIndex = 5;
            this.imbRecordEntry.TaskID = "c3042bd7-e7e9-47c0-96d8-1f69ccbf42d1";
            this.imbRecordEntry.TaskXml = "";
            // 
            // imbBankTransfers
            // 
            this.imbBankTransfers.Caption = "Bank Transfers";
            this.imbBankTransfers.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbBankTransfers.Location = new System.Drawing.Point(216, 104);
            this.imbBankTransfers.Name = "imbBankTransfers";
            this.imbBankTransfers.ProviderFile = "CMProvider.acx";
            this.imbBankTransfers.Size = new System.Drawing.Size(98, 56);
            this.imbBankTransfers.TabIndex = 6;
            this.imbBankTransfers.TaskID = "f4b067dd-257c-409f-b31f-5f22158ff99b";
            this.imbBankTransfers.TaskXml = "";
            // 
            // pnlCommonAdditional
            // 
            this.pnlCommonAdditional.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlCommonAdditional.Location = new System.Drawing.Point(8, 280);
            this.pnlCommonAdditional.Name = "pnlCommonAdditional";
            this.pnlCommonAdditional.Size = new System.Drawing.Size(504, 1);
            this.pnlCommonAdditional.TabIndex = 13;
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
            this.lblAdditionalTasks.Location = new System.Drawing.Point(8, 288);
            this.lblAdditionalTasks.Name = "lblAdditionalTasks";
            this.lblAdditionalTasks.Size = new System.Drawing.Size(232, 23);
            this.lblAdditionalTasks.TabIndex = 32;
            this.lblAdditionalTasks.Text = "Additional Tasks";
            // 
            // pnlEntrySetup
            // 
            this.pnlEntrySetup.BackColor = System.Drawing.SystemColors.ControlDark;
            this.pnlEntrySetup.Location = new System.Drawing.Point(8, 368);
            this.pnlEntrySetup.Name = "pnlEntrySetup";
            this.pnlEntrySetup.Size = new System.Drawing.Size(504, 1);
            this.pnlEntrySetup.TabIndex = 33;
            // 
            // lblSetupTasks
            // 
            this.lblSetupTasks.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSetupTasks.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.lblSetupTasks.Location = new System.Drawing.Point(8, 376);
            this.lblSetupTasks.Name = "lblSetupTasks";
            this.lblSetupTasks.Size = new System.Drawing.Size(232, 23);
            this.lblSetupTasks.TabIndex = 34;
            this.lblSetupTasks.Text = "Setup Tasks";
            // 
            // imbOpenClosePriorMonth
            // 
            this.imbOpenClosePriorMonth.Caption = "Open / Close Prior Month";
            this.imbOpenClosePriorMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbOpenClosePriorMonth.Location = new System.Drawing.Point(8, 312);
            this.imbOpenClosePriorMonth.Name = "imbOpenClosePriorMonth";
            this.imbOpenClosePriorMonth.ProviderFile = "GLProvider.acx";
            this.imbOpenClosePriorMonth.Size = new System.Drawing.Size(98, 44);
            this.imbOpenClosePriorMonth.TabIndex = 35;
            this.imbOpenClosePriorMonth.TaskID = "28ec1d94-644f-4611-a325-1e66d98f1ae7";
            this.imbOpenClosePriorMonth.TaskXml = "";
            // 
            // imbEditBankRegister
            // 
            this.imbEditBankRegister.Caption = "Edit Bank Register";
            this.imbEditBankRegister.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbEditBankRegister.Location = new System.Drawing.Point(128, 312);
            this.imbEditBankRegister.Name = "imbEditBankRegister";
            this.imbEditBankRegister.ProviderFile = "CMProvider.acx";
            this.imbEditBankRegister.Size = new System.Drawing.Size(98, 44);
            this.imbEditBankRegister.TabIndex = 36;
            this.imbEditBankRegister.TaskID = "62565c76-57ad-4214-9316-8828db7d1624";
            this.imbEditBankRegister.TaskXml = "";
            // 
            // imbGLAccounts
            // 
            this.imbGLAccounts.Caption = "General Ledger Accounts";
            this.imbGLAccounts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbGLAccounts.Location = new System.Drawing.Point(8, 400);
            this.imbGLAccounts.Name = "imbGLAccounts";
            this.imbGLAccounts.ProviderFile = "GLProvider.acx";
            this.imbGLAccounts.Size = new System.Drawing.Size(98, 44);
            this.imbGLAccounts.TabIndex = 37;
            this.imbGLAccounts.TaskID = "5abfc7b1-ef73-4c1e-8742-db1698f04a89";
            this.imbGLAccounts.TaskXml = "";
            // 
            // imbBankAccounts
            // 
            this.imbBankAccounts.Caption = "Bank Accounts";
            this.imbBankAccounts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbBankAccounts.Location = new System.Drawing.Point(128, 400);
            this.imbBankAccounts.Name = "imbBankAccounts";
            this.imbBankAccounts.ProviderFile = "CMProvider.acx";
            this.imbBankAccounts.Size = new System.Drawing.Size(98, 44);
            this.imbBankAccounts.TabIndex = 38;
            this.imbBankAccounts.TaskID = "0eed2e81-2efb-402b-9fdd-4ef43c61a75f";
            this.imbBankAccounts.TaskXml = "";
            // 
            // imbGLPost
            // 
            this.imbGLPost.Caption = "General Ledger Post";
            this.imbGLPost.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbGLPost.Location = new System.Drawing.Point(248, 312);
            this.imbGLPost.Name = "imbGLPost";
            this.imbGLPost.ProviderFile = "GLProvider.acx";
            this.imbGLPost.Size = new System.Drawing.Size(98, 44);
            this.imbGLPost.TabIndex = 39;
            this.imbGLPost.TaskID = "e3d6194f-483d-47a1-bd23-7987bc7537c7";
            this.imbGLPost.TaskXml = "";
            // 
            // imbCMPost
            // 
            this.imbCMPost.Caption = "Cash Management Post";
            this.imbCMPost.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbCMPost.Location = new System.Drawing.Point(368, 312);
            this.imbCMPost.Name = "imbCMPost";
            this.imbCMPost.ProviderFile = "CMProvider.acx";
            this.imbCMPost.Size = new System.Drawing.Size(98, 44);
            this.imbCMPost.TabIndex = 40;
            this.imbCMPost.TaskID = "847be50f-d5ff-4b55-92a9-2b7999ce4e59";
            this.imbCMPost.TaskXml = "";
            // 
            // imbMonthlyTasks
            // 
            this.imbMonthlyTasks.Caption = "MonthlyTasks";
            this.imbMonthlyTasks.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.imbMonthlyTasks.Location = new System.Drawing.Point(368, 104);
            this.imbMonthlyTasks.Name = "imbMonthlyTasks";
            this.imbMonthlyTasks.ProviderFile = "AdditionalTools.acx";
            this.imbMonthlyTasks.Size = new System.Drawing.Size(98, 56);
            this.imbMonthlyTasks.TabIndex = 41;
            this.imbMonthlyTasks.TaskID = "737DAE6C-ED44-4c26-971D-3B2630E7A00B";
            this.imbMonthlyTasks.TaskXml = "";
            // 
            // GeneralLedgerPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.imbMonthlyTasks);
            this.Controls.Add(this.imbCMPost);
            this.Controls.Add(this.imbGLPost);
            this.Controls.Add(this.imbBankAccounts);
            this.Controls.Add(this.imbGLAccounts);
            this.Controls.Add(this.imbEditBankRegister);
            this.Controls.Add(this.imbOpenClosePriorMonth);
            this.Controls.Add(this.lblSetupTasks);
            this.Controls.Add(this.pnlEntrySetup);
            this.Controls.Add(this.lblAdditionalTasks);
            this.Controls.Add(this.lblCommonWorkflowTasks);
            this.Controls.Add(this.pnlCommonAdditional);
            this.Controls.Add(this.imbBankTransfers);
            this.Controls.Add(this.imbRecordEntry);
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "GeneralLedgerPage";
            this.Controls.SetChildIndex(this.conAssistance, 0);
            this.Controls.SetChildIndex(this.imbRecordEntry, 0);
            this.Controls.SetChildIndex(this.imbBankTransfers, 0);
            this.Controls.SetChildIndex(this.pnlCommonAdditional, 0);
            this.Controls.SetChildIndex(this.lblCommonWorkflowTasks, 0);
            this.Controls.SetChildIndex(this.lblAdditionalTasks, 0);
            this.Controls.SetChildIndex(this.pnlEntrySetup, 0);
            this.Controls.SetChildIndex(this.lblSetupTasks, 0);
            this.Controls.SetChildIndex(this.imbOpenClosePriorMonth, 0);
            this.Controls.SetChildIndex(this.imbEditBankRegister, 0);
            this.Controls.SetChildIndex(this.imbGLAccounts, 0);
            this.Controls.SetChildIndex(this.imbBankAccounts, 0);
            this.Controls.SetChildIndex(this.imbGLPost, 0);
            this.Controls.SetChildIndex(this.imbCMPost, 0);
            this.Controls.SetChildIndex(this.imbMonthlyTasks, 0);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
