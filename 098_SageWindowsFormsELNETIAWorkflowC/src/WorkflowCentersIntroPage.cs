/*
 * Builds an introduction page whose link labels each start a workflow task in the host shell, and
 * whose two read-only rich text boxes show embedded RTF paragraphs. A click maps its label to a
 * fixed task ID, wraps it with the shared provider file into an EXECUTE_TASK_FROM_PROVIDER message
 * from WorkflowUtilities, and posts it on the shell's local message board. On Load, the paragraphs
 * are read from culture-dependent resource streams, and then the application links are enabled or
 * disabled by activating a LoadTask for each task. The shell is always obtained by casting
 * WorkingSetReferenceAsObject to IAppShell, both when sending and when checking links.
 */
using System;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.AOF;
using Sage.Formatting;
using Sage.Messaging;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
    /// <summary>
    /// Introduction page that links to the workflow centers.
    /// </summary>
    public class WorkflowCentersIntroPage : Sage.Windows.Forms.UIElementsBase
    {
        // Providers
        private const string WORKFLOW_PROVIDER_FILE = "AdditionalTools.acx";

        // Task IDs
        private const string AP_TASK_ID = "8E0A7C45-16FA-40c3-B3D8-6E796C04328D";
        private const string AR_TASK_ID = "5AC594EB-DCF6-457b-A51F-39C566C1EB10";
        private const string CM_GL_TASK_ID = "A4D0EC74-B919-4e96-BD39-8195202F68F9";
        private const string JC_CN_TASK_ID = "BC4FA17C-DBDB-41d2-9DF0-18191A5EB82F";
        private const string PR_TASK_ID = "33AF0952-A1F9-4c85-B56B-2DD36BC102D3";

        private const string MONTHLY_TASKS_TASK_ID = "737DAE6C-ED44-4c26-971D-3B2630E7A00B";

        // Resource keys
        private const string PAGE_TAG = "//WorkflowCentersIntroPage";
        /// <summary>
        /// Appended to PAGE_TAG, this forms the key "//WorkflowCentersIntroPage//Description" that
        /// the constructor looks up.
        /// </summary>
        private const string DESCRIPTION_TAG = "//Description";

        private System.Windows.Forms.LinkLabel llbAccountsPayable;
        private System.Windows.Forms.LinkLabel llbAccountsReceivable;
        private System.Windows.Forms.LinkLabel llbCashAndAccountManagement;
        private System.Windows.Forms.LinkLabel llbJobCostingAndContracts;
        private System.Windows.Forms.LinkLabel llbPayroll;
        private System.Windows.Forms.LinkLabel llbMonthlyTasks;
        private System.Windows.Forms.RichTextBox rtbParagraph1;
        private System.Windows.Forms.RichTextBox rtbParagraph2;
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// objReference goes to the base class; the methods below read WorkingSetReferenceAsObject
        /// and cast it to IAppShell.
        /// </summary>
        public WorkflowCentersIntroPage(Object objReference)
            : base(objReference)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            WorkflowCentersResources workflowCentersResources = new WorkflowCentersResources();
            // The description text is fetched once here, after the controls exist, and is not
            // refreshed later.
            this.Description = workflowCentersResources.TextService.GetText(PAGE_TAG + DESCRIPTION_TAG);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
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
            this.llbAccountsPayable = new System.Windows.Forms.LinkLabel();
            this.llbAccountsReceivable = new System.Windows.Forms.LinkLabel();
            this.llbCashAndAccountManagement = new System.Windows.Forms.LinkLabel();
            this.llbJobCostingAndContracts = new System.Windows.Forms.LinkLabel();
            this.llbPayroll = new System.Windows.Forms.LinkLabel();
            this.llbMonthlyTasks = new System.Windows.Forms.LinkLabel();
            this.rtbParagraph1 = new System.Windows.Forms.RichTextBox();
            this.rtbParagraph2 = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // llbAccountsPayable
            // 
            this.llbAccountsPayable.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbAccountsPayable.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbAccountsPayable.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbAccountsPayable.Location = new System.Drawing.Point(48, 168);
            this.llbAccountsPayable.Name = "llbAccountsPayable";
            this.llbAccountsPayable.Size = new System.Drawing.Size(392, 16);
            this.llbAccountsPayable.TabIndex = 1;
            this.llbAccountsPayable.TabStop = true;
            this.llbAccountsPayable.Text = "• Accounts Payable";
            this.llbAccountsPayable.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbAccountsPayable_LinkClicked);
            // 
            // llbAccountsReceivable
            // 
            this.llbAccountsReceivable.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbAccountsReceivable.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbAccountsReceivable.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbAccountsReceivable.Location = new System.Drawing.Point(48, 200);
            this.llbAccountsReceivable.Name = "llbAccountsReceivable";
            this.llbAccountsReceivable.Size = new System.Drawing.Size(392, 23);
            this.llbAccountsReceivable.TabIndex = 2;
            this.llbAccountsReceivable.TabStop = true;
            this.llbAccountsReceivable.Text = "• Accounts Receivable";
            this.llbAccountsReceivable.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbAccountsReceivable_LinkClicked);
            // 
            // llbCashAndAccountManagement
            // 
            this.llbCashAndAccountManagement.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbCashAndAccountManagement.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbCashAndAccountManagement.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbCashAndAccountManagement.Location = new System.Drawing.Point(48, 240);
            this.llbCashAndAccountManagement.Name = "llbCashAndAccountManagement";
            this.llbCashAndAccountManagement.Size = new System.Drawing.Size(392, 23);
            this.llbCashAndAccountManagement.TabIndex = 3;
            this.llbCashAndAccountManagement.TabStop = true;
            this.llbCashAndAccountManagement.Text = "• Cash and Account Management";
            this.llbCashAndAccountManagement.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCashAndAccountManagement_LinkClicked);
            // 
            // llbJobCostingAndContracts
            // 
            this.llbJobCostingAndContracts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbJobCostingAndContracts.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbJobCostingAndContracts.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbJobCostingAndContracts.Location = new System.Drawing.Point(48, 280);
            this.llbJobCostingAndContracts.Name = "llbJobCostingAndContracts";
            this.llbJobCostingAndContracts.Size = new System.Drawing.Size(392, 23);
            this.llbJobCostingAndContracts.TabIndex = 4;
            this.llbJobCostingAndContracts.TabStop = true;
            this.llbJobCostingAndContracts.Text = "• Job Costing and Contract Administration";
            this.llbJobCostingAndContracts.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbJobCostingAndContracts_LinkClicked);
            // 
            // llbPayroll
            // 
            this.llbPayroll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbPayroll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbPayroll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbPayroll.Location = new System.Drawing.Point(48, 320);
            this.llbPayroll.Name = "llbPayroll";
            this.llbPayroll.Size = new System.Drawing.Size(392, 23);
            this.llbPayroll.TabIndex = 5;
            this.llbPayroll.TabStop = true;
            this.llbPayroll.Text = "• Payroll";
            this.llbPayroll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbPayroll_LinkClicked);
            // 
            // llbMonthlyTasks
            // 
            this.llbMonthlyTasks.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbMonthlyTasks.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbMonthlyTasks.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbMonthlyTasks.Location = new System.Drawing.Point(48, 360);
            this.llbMonthlyTasks.Name = "llbMonthlyTasks";
            this.llbMonthlyTasks.Size = new System.Drawing.Size(392, 23);
            this.llbMonthlyTasks.TabIndex = 6;
            this.llbMonthlyTasks.TabStop = true;
            this.llbMonthlyTasks.Text = "• Monthly Tasks";
            this.llbMonthlyTasks.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbMonthlyTasks_LinkClicked);
            // 
            // rtbParagraph1
            // 
            this.rtbParagraph1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbParagraph1.CausesValidation = false;
            this.rtbParagraph1.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtbParagraph1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.rtbParagraph1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.rtbParagraph1.Location = new System.Drawing.Point(0, 0);
            this.rtbParagraph1.Name = "rtbParagraph1";
            this.rtbParagraph1.ReadOnly = true;
            this.rtbParagraph1.Size = new System.Drawing.Size(544, 152);
            this.rtbParagraph1.TabIndex = 9;
            this.rtbParagraph1.TabStop = false;
            this.rtbParagraph1.Text = "";
            // 
            // rtbParagraph2
            // 
            this.rtbParagraph2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbParagraph2.CausesValidation = false;
            this.rtbParagraph2.Cursor = System.Windows.Forms.Cursors.Default;
            this.rtbParagraph2.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.rtbParagraph2.Location = new System.Drawing.Point(0, 400);
            this.rtbParagraph2.Name = "rtbParagraph2";
            this.rtbParagraph2.ReadOnly = true;
            this.rtbParagraph2.Size = new System.Drawing.Size(544, 48);
            this.rtbParagraph2.TabIndex = 10;
            this.rtbParagraph2.TabStop = false;
            this.rtbParagraph2.Text = "";
            // 
            // WorkflowCentersIntroPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.rtbParagraph2);
            this.Controls.Add(this.rtbParagraph1);
            this.Controls.Add(this.llbMonthlyTasks);
            this.Controls.Add(this.llbPayroll);
            this.Controls.Add(this.llbJobCostingAndContracts);
            this.Controls.Add(this.llbCashAndAccountManagement);
            this.Controls.Add(this.llbAccountsReceivable);
            this.Controls.Add(this.llbAccountsPayable);
            this.Name = "WorkflowCentersIntroPage";
            this.Size = new System.Drawing.Size(544, 448);
            this.Load += new System.EventHandler(this.WorkflowCentersIntroPage_Load);
            this.ResumeLayout(false);
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Each of the six handlers maps its own label to one task ID and shares the same send
        /// path, so adding a link means adding a constant, a label and a handler like these.
        /// </summary>
        private void llbAccountsPayable_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this._SendWorkflowLinkMessage(AP_TASK_ID);
        }

        private void llbAccountsReceivable_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this._SendWorkflowLinkMessage(AR_TASK_ID);
        }

        private void llbCashAndAccountManagement_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this._SendWorkflowLinkMessage(CM_GL_TASK_ID);
        }

        private void llbJobCostingAndContracts_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this._SendWorkflowLinkMessage(JC_CN_TASK_ID);
        }

        private void llbPayroll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this._SendWorkflowLinkMessage(PR_TASK_ID);
        }

        private void llbMonthlyTasks_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this._SendWorkflowLinkMessage(MONTHLY_TASKS_TASK_ID);
        }
        #endregion

        #region Private Methods
        private void _SendWorkflowLinkMessage(string sTaskID)
        {
            // Every workflow link uses the same provider file; only the task ID differs between
            // links.
            this._SendLinkMessage(WorkflowCentersIntroPage.WORKFLOW_PROVIDER_FILE, sTaskID);
        }

        private void _SendLinkMessage(string sProviderFile, string sTaskID)
        {
            // A failed cast or post is caught here and reported in a message box, so the exception
            // does not escape the click handler.
            try
            {
                IAppShell objAppShell = (IAppShell)this.WorkingSetReferenceAsObject;
                // The message body names the provider and task, for example a TaskInfo element
                // with Provider='AdditionalTools.acx' and the clicked label's task ID.
                objAppShell.LocalMessageBoard.PostMessage(WorkflowUtilities.CreateExecuteTaskFromProviderMessage(sProviderFile, sTaskID), null, new Sage.Messaging.PostMessageReturnImpl());
            }
            catch (Exception ex)
            {
                MessageBox.Show("Exception in _SendLinkMessage: " + ex.Message);
            }
        }

        private void WorkflowCentersIntroPage_Load(object sender, System.EventArgs e)
        {
            // Each paragraph comes from WorkflowUtilities, which picks the culture-specific RTF
            // resource when one exists and otherwise the default one.
            this.rtbParagraph1.LoadFile(WorkflowUtilities.GetWorkflowPageResourceStream(
                                        System.Reflection.Assembly.GetExecutingAssembly(),
                                        "WorkflowCentersIntroParagraph1.rtf"), RichTextBoxStreamType.RichText);
            this.rtbParagraph2.LoadFile(WorkflowUtilities.GetWorkflowPageResourceStream(
                                        System.Reflection.Assembly.GetExecutingAssembly(),
                                        "WorkflowCentersIntroParagraph2.rtf"), RichTextBoxStreamType.RichText);

            // The link check runs on Load, after both paragraphs are filled, so it sees the shell
            // reference the page was built with.
            this._EnableDisableAppWorkflowLinkLabels();
        }

        /// <summary>
        /// The Monthly Tasks label is not passed here, so it keeps the enabled state set by the
        /// designer.
        /// </summary>
        private void _EnableDisableAppWorkflowLinkLabels()
        {
            this._EnableDisableLinkLabel(WorkflowCentersIntroPage.AP_TASK_ID, llbAccountsPayable);
            this._EnableDisableLinkLabel(WorkflowCentersIntroPage.AR_TASK_ID, llbAccountsReceivable);
            this._EnableDisableLinkLabel(WorkflowCentersIntroPage.CM_GL_TASK_ID, llbCashAndAccountManagement);
            this._EnableDisableLinkLabel(WorkflowCentersIntroPage.JC_CN_TASK_ID, llbJobCostingAndContracts);
            this._EnableDisableLinkLabel(WorkflowCentersIntroPage.PR_TASK_ID, llbPayroll);
        }

        /// <summary>
        /// A fresh LoadTask is built for each label and activated with a new WorkingSet. The label
        /// is clickable only when the task reports both Enabled and Visible; for example, Enabled
        /// true with Visible false disables it.
        /// </summary>
        private void _EnableDisableLinkLabel(string sTaskId, LinkLabel llbLinkLabel)
        {
            LoadTask objTask = new LoadTask();
            objTask.ProviderFile = WorkflowCentersIntroPage.WORKFLOW_PROVIDER_FILE;
            objTask.TaskID = sTaskId;
            objTask.AppShell = (Sage.UI.AppShell.IAppShell)this.WorkingSetReferenceAsObject;
            Sage.AOF.WorkingSet objWorkingSet = new Sage.AOF.WorkingSet();
            objTask.Activate(objWorkingSet);
            llbLinkLabel.Enabled = objTask.Enabled && objTask.Visible;
        }
        #endregion
    }
}
