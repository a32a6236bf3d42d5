/*
 * Builds a month-end tasks page with four bordered panels: bank reconciliation, account balance
 * reconciliation, a close-month grid and other tasks. Link targets are read from an XML file when
 * the control's Load event fires. They are matched to the page's LinkLabels by position, and each
 * click passes the attached link item to the app shell. Hovering a task link swaps its panel's
 * description label to that task's help text, and leaving restores it. The grid shows the current
 * month for Payroll, Job Cost, Contracts and General Ledger, fetched through a lazily built
 * EntityService on a pooled accounting connection. Refresh drops that connection and service and
 * reads the months again.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Sage.UI.Controls;
using Sage.UI.AppShell;
using Sage.Data;
using Sage.Data.AOF;
using Sage.Data.Pervasive;
using Sage.Data.ELNETIA;
using Sage.Business.AOF;
using Sage.Business.ELNETIA;
using Sage.ELNETIA.GeneralLedger.Public;
using Sage.ELNETIA.JobCost.Public;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.CommonLayoutControls;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Page control hosted by the app shell passed in as the working-set reference. It holds at
	/// most one accounting connection at a time and purges that connection from the pool on Refresh
	/// and on Dispose.
	/// </summary>
	public class MonthlyTasksPage : UIElementsBase
	{
		#region Constants

		/// <summary>
		/// Default text for the bank panel's description label while no bank link is hovered; both
		/// bank mouse-leave handlers restore it.
		/// </summary>
		private const string BANK_RECON_DEFAULT_TEXT = "Print this report to perform your monthly bank reconciliation, and then use the Reconciliation task" +
			" to clear the appropriate cash receipts and deposits. Move the mouse pointer over the task to learn more about" +
			" it.";
		/// <summary>
		/// Help shown while the Bank Reconciliation report link is hovered.
		/// </summary>
		private const string BANK_RECON_TEXT = "Print this report to identify whether there will be any outstanding transactions when you reconcile to bank statements. " +
			"Outstanding transactions are added and subtracted starting with the most recent bank statement balance (last reconciled balance). " +
			"The results appear as the Adjusted Balance on the report. The report’s Adjusted Balance and Register Balance should match.\n" + 
			"\nIf your bank statement and General Ledger period-end dates match, verify that the Register Balance as of Statement Date reconciles with General Ledger. " +
			"To do this, use the Year to Date Ledger for the bank’s cash accounts with an end date that matches the bank statement end date.\n" +
			"\nIf you have voided checks with void dates in a future period, reconcile " +
			"Register Balance Adjusted for Future Period Voids to General Ledger.";
		/// <summary>
		/// File name handed to LinkItemXmlNodeList. The order of its link nodes must match the
		/// order in which _GetLinkLabelControls returns the LinkLabels.
		/// </summary>
		private const string MONTHLY_TASKS_LINKS_FILE = "MonthlyTasksLinks.xml";
		/// <summary>
		/// Help shown while the Reconcile task link is hovered; it shares the bank panel's
		/// description label.
		/// </summary>
		private const string BANK_RECON_TASK_TEXT = "Use the Reconcile task to reconcile your Cash Management entries to your bank statement. " +
			"The Reconcile grid displays all checks, deposits, and miscellaneous entries posted to Cash Management. " +
			"In the Reconcile grid, you can change the reconciliation status of an entry to Reconciled.\n\n" +
			"Navigation tip: Press the SPACEBAR on your keyboard to mark an entry as Reconciled. Use the DOWN ARROW " +
			"on your keyboard to move from one entry to the next.";
		/// <summary>
		/// Default and hover texts for the account panel, swapped in and out by the tool and
		/// dashboard hover handlers.
		/// </summary>
		private const string ACCOUNT_RECON_DEFAULT_TEXT = "Use to perform your month-end account reconciliation between General Ledger and your subledger applications, such " +
			"as Accounts Payable. Move the mouse pointer over the task to learn more about it.";
		private const string ACCOUNT_RECON_DASHBOARD_TEXT = "Use the Reconciliation Dashboard report to display a summary reconciliation of General Ledger, Cash Management, " +
			"and Accounts Payable applications in one report. This report may take several minutes to process.";
		private const string ACCOUNT_RECON_TOOL_TEXT = "Use the Reconciliation Tool to step you through reconciliation of your core accounting applications. " +
			"It will also pinpoint the most common causes of out-of-balance reconciliations.";
		/// <summary>
		/// Default and hover texts for the other-tasks panel, used by the aging, recurring and auto
		/// reversing hover handlers.
		/// </summary>
		private const string OTHER_TASKS_DEFAULT_TEXT = "Use these tasks to perform extra processes, such as depreciation and accrual entries. Move the mouse pointer over the task to learn more about it.";
		private const string OTHER_TASKS_AGE_RECEIVABLES_TEXT = "This optional task generates Accounts Receivable aging balances that will be saved for each customer. " +
			"This task is optional because most aging reports do not require it. However, some reports are designed to reference these totals (for example, the AR Home Page provided with your Desktop reference these totals.)";
		private const string OTHER_TASKS_RECURRING_GL_TEXT = "Use this feature to eliminate the need to manually enter periodic entries, such as depreciation or prepaid insurance expense.  This feature automatically generates these for you after you initially setup the recurring entry.\n" + 
			"\nIf the Recurring Entries Setup table is not completed a \"file missing\" error message will be displayed.";
		private const string OTHER_TASKS_AUTO_REVERSING_TEXT = "Use to create temporary entries you will reverse in General Ledger at a later date. " +
			"For example, if on the 25th of the month you want to estimate expenses through the end of the month in order to produce financial statements, you could enter the estimate as an auto-reversing entry; " +
			"then after you print the financial statements, you can reverse the estimate (which prevents a duplicate entry) and enter the actual expenses when you receive them, and then  reprint financial statements. " +
			"If the Auto Reversing Entries Setup table is not completed a “file missing” error message will be displayed.";
		/// <summary>
		/// Assigned to the base Description property in the constructor.
		/// </summary>
		private const string MONTHLY_TASKS_SUBTITLE = "Use this page to perform your most common monthly tasks from one location.";
		private const string PR_APP_ABBREV = "PR";
		private const string JC_APP_ABBREV = "JC";
		private const string CN_APP_ABBREV = "CN";
		private const string GL_APP_ABBREV = "GL";
		private const string MULTIPLE_ENTITIES_TEXT = "Multiple Entities";
		/// <summary>
		/// Token text that is run through GlobalUtilities.ReplaceCustomTokens and placed between
		/// the GL month and the company prefix number.
		/// </summary>
		private const string PREFIX_TEXT = "[9.1I]: ";
		/// <summary>
		/// Shown in a current-month label when the application, its data file or the month value is
		/// unavailable. It also matches the designer's initial label text.
		/// </summary>
		private const string MONTH_NA_TEXT = "NA";
		/// <summary>
		/// File name and extension pairs given to the FileExists service command; an application's
		/// month is read only when its pair exists.
		/// </summary>
		private const string PRM_DATA_FILE = "master";
		private const string PRM_DATA_FILE_EXTENSION = "prm";
		private const string JCM_DATA_FILE = "master";
		private const string JCM_DATA_FILE_EXTENSION = "jcm";
		private const string CNS_DATA_FILE = "settings";
		private const string CNS_DATA_FILE_EXTENSION = "cns";
		private const string GLM_DATA_FILE = "master";
		private const string GLM_DATA_FILE_EXTENSION = "glm";
		#endregion

        #region Data Elements

        /// <summary>
        /// Created on first use of EntityService and reset to null by Refresh, so the service is
        /// rebuilt on the new connection.
        /// </summary>
        private Sage.Business.AOF.EntityService _entityService = null;
        private Panel pnlBankReconciliation;
        private Label lblBankReconciliation;
        private LinkLabel llbBankReconciliation;
        private LinkLabel llbReconcileTask;
        private Label llbBankReconciliationDynamic;
        private System.ComponentModel.IContainer components;
        private Panel pnlAccountBalanceReconciliation;
        private Label lblAccountBalanceReconciliation;
        private Label lblAccountBalanceReconciliationDynamic;
        private LinkLabel llbReconciliationDashboard;
        private LinkLabel llbReconciliationTool;
        private Panel pnlOtherTasks;
        private Label lblOtherTasksDynamic;
        private LinkLabel llbRecurringEntries;
        private LinkLabel llbAgeReceivables;
        private Label lblOtherTasks;
        private LinkLabel llbAutoReversingEntries;
        private Panel pnlCloseMonth;
        private Label lblCloseMonth;
        private Label lblCloseMonthDescription;
        private LinkLabel llbAPPrintReports;
        private LinkLabel llbARPrintReports;
        private LinkLabel llbPRPrintReports;
        private LinkLabel llbJCPrintReports;
        private LinkLabel llbCNPrintReports;
        private LinkLabel llbGLPrintReports;
        private LinkLabel llbClosePayroll;
        private Label lblApplication;
        private Label lblCurrentMonth;
        private Label lblReports;
        private Label lblCloseMonthColumn;
        private LinkLabel llbCloseJobCost;
        private LinkLabel llbCloseContracts;
        private LinkLabel llbCloseGL;
        private Label lblAPNumber;
        private Label lblARNumber;
        private Label lblPRNumber;
        private Label lblJCNumber;
        private Label lblCNNumber;
        private Label lblGLNumber;
        private Label lblAP;
        private Label lblAPCurrentMonth;
        private Label lblAPCloseMonth;
        private Label lblAPFiller;
        private Label lblARCloseMonth;
        private Label lblAR;
        private Label lblPayroll;
        private Label lblJobCost;
        private Label lblContracts;
        private Label lblGL;
        private Label lblARCurrentMonth;
        private Label lblPRCurrentMonth;
        private Label lblJCCurrentMonth;
        private Label lblCNCurrentMonth;
        private Label lblGLCurrentMonth;
        private Label lblARFiller;
        private Label lblPRFiller;
        private Label lblJCFiller;
        private Label lblCNFiller;
        private Label lblGLFiller;

        /// <summary>
        /// Set from WorkingSetReferenceAsObject in the constructor and passed to every link item's
        /// ExecuteLink.
        /// </summary>
        protected Sage.UI.AppShell.IAppShell _appShell;
        /// <summary>
        /// Cached by ConnectionInfo. RemoveConnectionsFromPool uses it to purge pooled connections
        /// and then clears it.
        /// </summary>
        private AccountingConnectionInfo _accountingConnection = null;
        /// <summary>
        /// Reloads the current-month labels; its click goes to btnRefresh_Click.
        /// </summary>
        private Button btnRefresh;

        #endregion
        #region Constructors

        /// <summary>
        /// The order matters. Controls must exist before the shell cast, the handler wiring and the
        /// month loading touch them. The month loading makes the first service calls, which create
        /// the connection info and the EntityService. Link targets are not loaded here:
        /// _AddEventHandlers subscribes _LoadLinks to Load, which fires later.
        /// </summary>
        public MonthlyTasksPage(object objReference)
            : base(objReference)
        {
            InitializeComponent();

            _appShell = (IAppShell)WorkingSetReferenceAsObject;
            _AddEventHandlers();

            // Runs synchronously during construction, so a service failure appears as a message
            // box while the page is still being built.
            _LoadCurrentMonthData();

            Description = MONTHLY_TASKS_SUBTITLE;

            llbBankReconciliationDynamic.Text = BANK_RECON_DEFAULT_TEXT;
            lblAccountBalanceReconciliationDynamic.Text = ACCOUNT_RECON_DEFAULT_TEXT;
            lblOtherTasksDynamic.Text = OTHER_TASKS_DEFAULT_TEXT;

            // Hides the report column. Load runs afterwards, and _LoadLinks then sets each report
            // link's Visible from its link item, unless the link contains the [!Reports] token.
            InitializeForNewDesktop();
        }

        /// <summary>
        /// Hides the REPORTS header and the six Print Reports links of the close-month grid.
        /// </summary>
        private void InitializeForNewDesktop()
        {         
            lblReports.Hide();
            llbAPPrintReports.Hide();
            llbARPrintReports.Hide();
            llbPRPrintReports.Hide();
            llbJCPrintReports.Hide();
            llbCNPrintReports.Hide();
            llbGLPrintReports.Hide();
        }

        /// <summary>
        /// Besides disposing the designer components, purges the pooled connections opened for this
        /// page. When disposing is false, only the base Dispose runs.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }

                RemoveConnectionsFromPool();
            }
            base.Dispose( disposing );
        }

        #endregion
        #region Properties

        /// <summary>
        /// Builds the service on ConnectionInfo the first time it is read, so that first read also
        /// creates the connection info. After Refresh nulls the field, the next read pairs a new
        /// service with new connection info.
        /// </summary>
        [Browsable(false)]
        private Sage.Business.AOF.EntityService EntityService
        {
            get
            {
                if (_entityService == null)
                {
                    _entityService = new Sage.Business.AOF.EntityService(ConnectionInfo);
                }
                return _entityService;
            }
        }

        /// <summary>
        /// Gets accounting connection info from the current connection on first access and tags it
        /// with a GUID flag. A new GUID is generated each time the cached info has been cleared and
        /// is then recreated.
        /// </summary>
        [Browsable(false)]
        private Sage.Data.AOF.IConnectionInfo ConnectionInfo
        {
            get
            {
                if (_accountingConnection == null)
                {                    
                    _accountingConnection = (AccountingConnectionInfo)CurrentConnectionInfo.GetAccountingInfo();
                    _accountingConnection.SetFlag("GUID", Guid.NewGuid().ToString());
                }
                return _accountingConnection;
            }
        }

        #endregion

        #region Initialize Component

        /// <summary>
        /// Designer layout: panels are stacked at y 0, 152, 256 and 568, each with a docked header.
        /// It wires LinkClicked and the Refresh click, while the hover handlers and Load are wired
        /// in _AddEventHandlers. The Controls.Add order fixes the index order that _LoadLinks
        /// relies on. That order starts with pnlCloseMonth and its llbCloseGL and covers the 17
        /// LinkLabels added here.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBankReconciliation = new System.Windows.Forms.Panel();
            this.llbBankReconciliationDynamic = new System.Windows.Forms.Label();
            this.llbReconcileTask = new System.Windows.Forms.LinkLabel();
            this.llbBankReconciliation = new System.Windows.Forms.LinkLabel();
            this.lblBankReconciliation = new System.Windows.Forms.Label();
            this.pnlAccountBalanceReconciliation = new System.Windows.Forms.Panel();
            this.lblAccountBalanceReconciliationDynamic = new System.Windows.Forms.Label();
            this.llbReconciliationTool = new System.Windows.Forms.LinkLabel();
            this.llbReconciliationDashboard = new System.Windows.Forms.LinkLabel();
            this.lblAccountBalanceReconciliation = new System.Windows.Forms.Label();
            this.pnlOtherTasks = new System.Windows.Forms.Panel();
            this.llbAutoReversingEntries = new System.Windows.Forms.LinkLabel();
            this.lblOtherTasksDynamic = new System.Windows.Forms.Label();
            this.llbRecurringEntries = new System.Windows.Forms.LinkLabel();
            this.llbAgeReceivables = new System.Windows.Forms.LinkLabel();
            this.lblOtherTasks = new System.Windows.Forms.Label();
            this.pnlCloseMonth = new System.Windows.Forms.Panel();
            this.btnRefresh = new System.Windows.Forms.Button();
            this.lblGLCurrentMonth = new System.Windows.Forms.Label();
            this.lblCNCurrentMonth = new System.Windows.Forms.Label();
            this.lblJCCurrentMonth = new System.Windows.Forms.Label();
            this.lblPRCurrentMonth = new System.Windows.Forms.Label();
            this.lblARCurrentMonth = new System.Windows.Forms.Label();
            this.lblGL = new System.Windows.Forms.Label();
            this.lblContracts = new System.Windows.Forms.Label();
            this.lblJobCost = new System.Windows.Forms.Label();
            this.lblPayroll = new System.Windows.Forms.Label();
            this.lblAR = new System.Windows.Forms.Label();
            this.lblAPCloseMonth = new System.Windows.Forms.Label();
            this.lblAPCurrentMonth = new System.Windows.Forms.Label();
            this.lblAP = new System.Windows.Forms.Label();
            this.lblGLNumber = new System.Windows.Forms.Label();
            this.lblCNNumber = new System.Windows.Forms.Label();
            this.lblJCNumber = new System.Windows.Forms.Label();
            this.lblPRNumber = new System.Windows.Forms.Label();
            this.lblARNumber = new System.Windows.Forms.Label();
            this.lblAPNumber = new System.Windows.Forms.Label();
            this.llbCloseGL = new System.Windows.Forms.LinkLabel();
            this.llbCloseContracts = new System.Windows.Forms.LinkLabel();
            this.llbCloseJobCost = new System.Windows.Forms.LinkLabel();
            this.lblCloseMonthColumn = new System.Windows.Forms.Label();
            this.lblReports = new System.Windows.Forms.Label();
            this.lblCurrentMonth = new System.Windows.Forms.Label();
            this.lblApplication = new System.Windows.Forms.Label();
            this.llbClosePayroll = new System.Windows.Forms.LinkLabel();
            this.llbGLPrintReports = new System.Windows.Forms.LinkLabel();
            this.llbCNPrintReports = new System.Windows.Forms.LinkLabel();
            this.llbJCPrintReports = new System.Windows.Forms.LinkLabel();
            this.llbPRPrintReports = new System.Windows.Forms.LinkLabel();
            this.llbARPrintReports = new System.Windows.Forms.LinkLabel();
            this.lblCloseMonthDescription = new System.Windows.Forms.Label();
            this.llbAPPrintReports = new System.Windows.Forms.LinkLabel();
            this.lblCloseMonth = new System.Windows.Forms.Label();
            this.lblAPFiller = new System.Windows.Forms.Label();
            this.lblARCloseMonth = new System.Windows.Forms.Label();
            this.lblARFiller = new System.Windows.Forms.Label();
            this.lblPRFiller = new System.Windows.Forms.Label();
            this.lblJCFiller = new System.Windows.Forms.Label();
            this.lblCNFiller = new System.Windows.Forms.Label();
            this.lblGLFiller = new System.Windows.Forms.Label();
            this.pnlBankReconciliation.SuspendLayout();
            this.pnlAccountBalanceReconciliation.SuspendLayout();
            this.pnlOtherTasks.SuspendLayout();
            this.pnlCloseMonth.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBankReconciliation
            // 
            this.pnlBankReconciliation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBankReconciliation.Controls.Add(this.llbBankReconciliationDynamic);
            this.pnlBankReconciliation.Controls.Add(this.llbReconcileTask);
            this.pnlBankReconciliation.Controls.Add(this.llbBankReconciliation);
            this.pnlBankReconciliation.Controls.Add(this.lblBankReconciliation);
            this.pnlBankReconciliation.Location = new System.Drawing.Point(0, 0);
            this.pnlBankReconciliation.Name = "pnlBankReconciliation";
            this.pnlBankReconciliation.Size = new System.Drawing.Size(752, 144);
            this.pnlBankReconciliation.TabIndex = 0;
            // 
            // llbBankReconciliationDynamic
            // 
            this.llbBankReconciliationDynamic.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbBankReconciliationDynamic.ForeColor = System.Drawing.SystemColors.ControlText;
            this.llbBankReconciliationDynamic.Location = new System.Drawing.Point(176, 32);
            this.llbBankReconciliationDynamic.Name = "llbBankReconciliationDynamic";
            this.llbBankReconciliationDynamic.Size = new System.Drawing.Size(568, 104);
            this.llbBankReconciliationDynamic.TabIndex = 3;
            // 
            // llbReconcileTask
            // 
            this.llbReconcileTask.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.llbReconcileTask.BackColor = System.Drawing.SystemColors.Window;
            this.llbReconcileTask.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbReconcileTask.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbReconcileTask.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbReconcileTask.Location = new System.Drawing.Point(16, 64);
            this.llbReconcileTask.Name = "llbReconcileTask";
            this.llbReconcileTask.Size = new System.Drawing.Size(160, 24);
            this.llbReconcileTask.TabIndex = 2;
            this.llbReconcileTask.TabStop = true;
            this.llbReconcileTask.Text = "Launch Reconcile Task";
            this.llbReconcileTask.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbReconcileTask.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbReconcileTask_LinkClicked);
            // 
            // llbBankReconciliation
            // 
            this.llbBankReconciliation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbBankReconciliation.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbBankReconciliation.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbBankReconciliation.Location = new System.Drawing.Point(16, 32);
            this.llbBankReconciliation.Name = "llbBankReconciliation";
            this.llbBankReconciliation.Size = new System.Drawing.Size(160, 24);
            this.llbBankReconciliation.TabIndex = 1;
            this.llbBankReconciliation.TabStop = true;
            this.llbBankReconciliation.Text = "Bank Reconciliation";
            this.llbBankReconciliation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbBankReconciliation.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbBankReconciliation_LinkClicked);
            // 
            // lblBankReconciliation
            // 
            this.lblBankReconciliation.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(141)), ((System.Byte)(185)));
            this.lblBankReconciliation.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblBankReconciliation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblBankReconciliation.Location = new System.Drawing.Point(0, 0);
            this.lblBankReconciliation.Name = "lblBankReconciliation";
            this.lblBankReconciliation.Size = new System.Drawing.Size(750, 23);
            this.lblBankReconciliation.TabIndex = 0;
            this.lblBankReconciliation.Text = "Bank Reconciliation";
            // 
            // pnlAccountBalanceReconciliation
            // 
            this.pnlAccountBalanceReconciliation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlAccountBalanceReconciliation.Controls.Add(this.lblAccountBalanceReconciliationDynamic);
            this.pnlAccountBalanceReconciliation.Controls.Add(this.llbReconciliationTool);
            this.pnlAccountBalanceReconciliation.Controls.Add(this.llbReconciliationDashboard);
            this.pnlAccountBalanceReconciliation.Controls.Add(this.lblAccountBalanceReconciliation);
            this.pnlAccountBalanceReconciliation.Location = new System.Drawing.Point(0, 152);
            this.pnlAccountBalanceReconciliation.Name = "pnlAccountBalanceReconciliation";
            this.pnlAccountBalanceReconciliation.Size = new System.Drawing.Size(752, 96);
            this.pnlAccountBalanceReconciliation.TabIndex = 1;
            // 
            // lblAccountBalanceReconciliationDynamic
            // 
            this.lblAccountBalanceReconciliationDynamic.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAccountBalanceReconciliationDynamic.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblAccountBalanceReconciliationDynamic.Location = new System.Drawing.Point(176, 32);
            this.lblAccountBalanceReconciliationDynamic.Name = "lblAccountBalanceReconciliationDynamic";
            this.lblAccountBalanceReconciliationDynamic.Size = new System.Drawing.Size(568, 56);
            this.lblAccountBalanceReconciliationDynamic.TabIndex = 3;
            // 
            // llbReconciliationTool
            // 
            this.llbReconciliationTool.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.llbReconciliationTool.BackColor = System.Drawing.SystemColors.Window;
            this.llbReconciliationTool.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbReconciliationTool.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbReconciliationTool.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbReconciliationTool.Location = new System.Drawing.Point(16, 64);
            this.llbReconciliationTool.Name = "llbReconciliationTool";
            this.llbReconciliationTool.Size = new System.Drawing.Size(160, 24);
            this.llbReconciliationTool.TabIndex = 2;
            this.llbReconciliationTool.TabStop = true;
            this.llbReconciliationTool.Text = "Reconciliation Tool";
            this.llbReconciliationTool.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbReconciliationTool.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbReconciliationTool_LinkClicked);
            // 
            // llbReconciliationDashboard
            // 
            this.llbReconciliationDashboard.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbReconciliationDashboard.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbReconciliationDashboard.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbReconciliationDashboard.Location = new System.Drawing.Point(16, 32);
            this.llbReconciliationDashboard.Name = "llbReconciliationDashboard";
            this.llbReconciliationDashboard.Size = new System.Drawing.Size(160, 24);
            this.llbReconciliationDashboard.TabIndex = 1;
            this.llbReconciliationDashboard.TabStop = true;
            this.llbReconciliationDashboard.Text = "Reconciliation Dashboard";
            this.llbReconciliationDashboard.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbReconciliationDashboard.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbReconciliationDashboard_LinkClicked);
            // 
            // lblAccountBalanceReconciliation
            // 
            this.lblAccountBalanceReconciliation.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(141)), ((System.Byte)(185)));
            this.lblAccountBalanceReconciliation.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblAccountBalanceReconciliation.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAccountBalanceReconciliation.Location = new System.Drawing.Point(0, 0);
            this.lblAccountBalanceReconciliation.Name = "lblAccountBalanceReconciliation";
            this.lblAccountBalanceReconciliation.Size = new System.Drawing.Size(750, 23);
            this.lblAccountBalanceReconciliation.TabIndex = 0;
            this.lblAccountBalanceReconciliation.Text = "Account Balance Reconciliation";
            // 
            // pnlOtherTasks
            // 
            this.pnlOtherTasks.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlOtherTasks.Controls.Add(this.llbAutoReversingEntries);
            this.pnlOtherTasks.Controls.Add(this.lblOtherTasksDynamic);
            this.pnlOtherTasks.Controls.Add(this.llbRecurringEntries);
            this.pnlOtherTasks.Controls.Add(this.llbAgeReceivables);
            this.pnlOtherTasks.Controls.Add(this.lblOtherTasks);
            this.pnlOtherTasks.Location = new System.Drawing.Point(0, 568);
            this.pnlOtherTasks.Name = "pnlOtherTasks";
            this.pnlOtherTasks.Size = new System.Drawing.Size(752, 128);
            this.pnlOtherTasks.TabIndex = 2;
            // 
            // llbAutoReversingEntries
            // 
            this.llbAutoReversingEntries.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.llbAutoReversingEntries.BackColor = System.Drawing.SystemColors.Window;
            this.llbAutoReversingEntries.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbAutoReversingEntries.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbAutoReversingEntries.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbAutoReversingEntries.Location = new System.Drawing.Point(16, 96);
            this.llbAutoReversingEntries.Name = "llbAutoReversingEntries";
            this.llbAutoReversingEntries.Size = new System.Drawing.Size(160, 24);
            this.llbAutoReversingEntries.TabIndex = 4;
            this.llbAutoReversingEntries.TabStop = true;
            this.llbAutoReversingEntries.Text = "Auto Reversing Entries";
            this.llbAutoReversingEntries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbAutoReversingEntries.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbAutoReversingEntries_LinkClicked);
            // 
            // lblOtherTasksDynamic
            // 
            this.lblOtherTasksDynamic.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOtherTasksDynamic.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblOtherTasksDynamic.Location = new System.Drawing.Point(176, 32);
            this.lblOtherTasksDynamic.Name = "lblOtherTasksDynamic";
            this.lblOtherTasksDynamic.Size = new System.Drawing.Size(568, 88);
            this.lblOtherTasksDynamic.TabIndex = 3;
            // 
            // llbRecurringEntries
            // 
            this.llbRecurringEntries.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.llbRecurringEntries.BackColor = System.Drawing.SystemColors.Window;
            this.llbRecurringEntries.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbRecurringEntries.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbRecurringEntries.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbRecurringEntries.Location = new System.Drawing.Point(16, 64);
            this.llbRecurringEntries.Name = "llbRecurringEntries";
            this.llbRecurringEntries.Size = new System.Drawing.Size(160, 24);
            this.llbRecurringEntries.TabIndex = 2;
            this.llbRecurringEntries.TabStop = true;
            this.llbRecurringEntries.Text = "Recurring GL Entries";
            this.llbRecurringEntries.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbRecurringEntries.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbRecurringEntries_LinkClicked);
            // 
            // llbAgeReceivables
            // 
            this.llbAgeReceivables.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbAgeReceivables.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbAgeReceivables.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbAgeReceivables.Location = new System.Drawing.Point(16, 32);
            this.llbAgeReceivables.Name = "llbAgeReceivables";
            this.llbAgeReceivables.Size = new System.Drawing.Size(160, 24);
            this.llbAgeReceivables.TabIndex = 1;
            this.llbAgeReceivables.TabStop = true;
            this.llbAgeReceivables.Text = "Age Receivables";
            this.llbAgeReceivables.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llbAgeReceivables.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbAgeReceivables_LinkClicked);
            // 
            // lblOtherTasks
            // 
            this.lblOtherTasks.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(141)), ((System.Byte)(185)));
            this.lblOtherTasks.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblOtherTasks.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblOtherTasks.Location = new System.Drawing.Point(0, 0);
            this.lblOtherTasks.Name = "lblOtherTasks";
            this.lblOtherTasks.Size = new System.Drawing.Size(750, 23);
            this.lblOtherTasks.TabIndex = 0;
            this.lblOtherTasks.Text = "Other Tasks";
            // 
            // pnlCloseMonth
            // 
            this.pnlCloseMonth.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCloseMonth.Controls.Add(this.btnRefresh);
            this.pnlCloseMonth.Controls.Add(this.lblGLCurrentMonth);
            this.pnlCloseMonth.Controls.Add(this.lblCNCurrentMonth);
            this.pnlCloseMonth.Controls.Add(this.lblJCCurrentMonth);
            this.pnlCloseMonth.Controls.Add(this.lblPRCurrentMonth);
            this.pnlCloseMonth.Controls.Add(this.lblARCurrentMonth);
            this.pnlCloseMonth.Controls.Add(this.lblGL);
            this.pnlCloseMonth.Controls.Add(this.lblContracts);
            this.pnlCloseMonth.Controls.Add(this.lblJobCost);
            this.pnlCloseMonth.Controls.Add(this.lblPayroll);
            this.pnlCloseMonth.Controls.Add(this.lblAR);
            this.pnlCloseMonth.Controls.Add(this.lblAPCloseMonth);
            this.pnlCloseMonth.Controls.Add(this.lblAPCurrentMonth);
            this.pnlCloseMonth.Controls.Add(this.lblAP);
            this.pnlCloseMonth.Controls.Add(this.lblGLNumber);
            this.pnlCloseMonth.Controls.Add(this.lblCNNumber);
            this.pnlCloseMonth.Controls.Add(this.lblJCNumber);
            this.pnlCloseMonth.Controls.Add(this.lblPRNumber);
            this.pnlCloseMonth.Controls.Add(this.lblARNumber);
            this.pnlCloseMonth.Controls.Add(this.lblAPNumber);
            this.pnlCloseMonth.Controls.Add(this.llbCloseGL);
            this.pnlCloseMonth.Controls.Add(this.llbCloseContracts);
            this.pnlCloseMonth.Controls.Add(this.llbCloseJobCost);
            this.pnlCloseMonth.Controls.Add(this.lblCloseMonthColumn);
            this.pnlCloseMonth.Controls.Add(this.lblReports);
            this.pnlCloseMonth.Controls.Add(this.lblCurrentMonth);
            this.pnlCloseMonth.Controls.Add(this.lblApplication);
            this.pnlCloseMonth.Controls.Add(this.llbClosePayroll);
            this.pnlCloseMonth.Controls.Add(this.llbGLPrintReports);
            this.pnlCloseMonth.Controls.Add(this.llbCNPrintReports);
            this.pnlCloseMonth.Controls.Add(this.llbJCPrintReports);
            this.pnlCloseMonth.Controls.Add(this.llbPRPrintReports);
            this.pnlCloseMonth.Controls.Add(this.llbARPrintReports);
            this.pnlCloseMonth.Controls.Add(this.lblCloseMonthDescription);
            this.pnlCloseMonth.Controls.Add(this.llbAPPrintReports);
            this.pnlCloseMonth.Controls.Add(this.lblCloseMonth);
            this.pnlCloseMonth.Controls.Add(this.lblAPFiller);
            this.pnlCloseMonth.Controls.Add(this.lblARCloseMonth);
            this.pnlCloseMonth.Controls.Add(this.lblARFiller);
            this.pnlCloseMonth.Controls.Add(this.lblPRFiller);
            this.pnlCloseMonth.Controls.Add(this.lblJCFiller);
            this.pnlCloseMonth.Controls.Add(this.lblCNFiller);
            this.pnlCloseMonth.Controls.Add(this.lblGLFiller);
            this.pnlCloseMonth.Location = new System.Drawing.Point(0, 256);
            this.pnlCloseMonth.Name = "pnlCloseMonth";
            this.pnlCloseMonth.Size = new System.Drawing.Size(752, 304);
            this.pnlCloseMonth.TabIndex = 3;
            // 
            // btnRefresh
            // 
            this.btnRefresh.BackColor = System.Drawing.SystemColors.ControlDark;
            this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnRefresh.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnRefresh.Location = new System.Drawing.Point(600, 272);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(104, 24);
            this.btnRefresh.TabIndex = 45;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // lblGLCurrentMonth
            // 
            this.lblGLCurrentMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblGLCurrentMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblGLCurrentMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGLCurrentMonth.Location = new System.Drawing.Point(200, 240);
            this.lblGLCurrentMonth.Name = "lblGLCurrentMonth";
            this.lblGLCurrentMonth.Size = new System.Drawing.Size(168, 24);
            this.lblGLCurrentMonth.TabIndex = 39;
            this.lblGLCurrentMonth.Text = "NA";
            this.lblGLCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCNCurrentMonth
            // 
            this.lblCNCurrentMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblCNCurrentMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCNCurrentMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblCNCurrentMonth.Location = new System.Drawing.Point(200, 208);
            this.lblCNCurrentMonth.Name = "lblCNCurrentMonth";
            this.lblCNCurrentMonth.Size = new System.Drawing.Size(168, 24);
            this.lblCNCurrentMonth.TabIndex = 38;
            this.lblCNCurrentMonth.Text = "NA";
            this.lblCNCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblJCCurrentMonth
            // 
            this.lblJCCurrentMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblJCCurrentMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblJCCurrentMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblJCCurrentMonth.Location = new System.Drawing.Point(200, 176);
            this.lblJCCurrentMonth.Name = "lblJCCurrentMonth";
            this.lblJCCurrentMonth.Size = new System.Drawing.Size(168, 24);
            this.lblJCCurrentMonth.TabIndex = 37;
            this.lblJCCurrentMonth.Text = "NA";
            this.lblJCCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPRCurrentMonth
            // 
            this.lblPRCurrentMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblPRCurrentMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPRCurrentMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblPRCurrentMonth.Location = new System.Drawing.Point(200, 144);
            this.lblPRCurrentMonth.Name = "lblPRCurrentMonth";
            this.lblPRCurrentMonth.Size = new System.Drawing.Size(168, 24);
            this.lblPRCurrentMonth.TabIndex = 36;
            this.lblPRCurrentMonth.Text = "NA";
            this.lblPRCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblARCurrentMonth
            // 
            this.lblARCurrentMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblARCurrentMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblARCurrentMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblARCurrentMonth.Location = new System.Drawing.Point(200, 112);
            this.lblARCurrentMonth.Name = "lblARCurrentMonth";
            this.lblARCurrentMonth.Size = new System.Drawing.Size(168, 24);
            this.lblARCurrentMonth.TabIndex = 35;
            this.lblARCurrentMonth.Text = "NA";
            this.lblARCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGL
            // 
            this.lblGL.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblGL.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblGL.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGL.Location = new System.Drawing.Point(40, 240);
            this.lblGL.Name = "lblGL";
            this.lblGL.Size = new System.Drawing.Size(160, 24);
            this.lblGL.TabIndex = 34;
            this.lblGL.Text = "   General Ledger";
            this.lblGL.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblContracts
            // 
            this.lblContracts.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblContracts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblContracts.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblContracts.Location = new System.Drawing.Point(40, 208);
            this.lblContracts.Name = "lblContracts";
            this.lblContracts.Size = new System.Drawing.Size(160, 24);
            this.lblContracts.TabIndex = 33;
            this.lblContracts.Text = "   Contracts";
            this.lblContracts.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblJobCost
            // 
            this.lblJobCost.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblJobCost.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblJobCost.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblJobCost.Location = new System.Drawing.Point(40, 176);
            this.lblJobCost.Name = "lblJobCost";
            this.lblJobCost.Size = new System.Drawing.Size(160, 24);
            this.lblJobCost.TabIndex = 32;
            this.lblJobCost.Text = "   Job Cost";
            this.lblJobCost.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblPayroll
            // 
            this.lblPayroll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblPayroll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPayroll.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblPayroll.Location = new System.Drawing.Point(40, 144);
            this.lblPayroll.Name = "lblPayroll";
            this.lblPayroll.Size = new System.Drawing.Size(160, 24);
            this.lblPayroll.TabIndex = 31;
            this.lblPayroll.Text = "   Payroll";
            this.lblPayroll.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAR
            // 
            this.lblAR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAR.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAR.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblAR.Location = new System.Drawing.Point(40, 112);
            this.lblAR.Name = "lblAR";
            this.lblAR.Size = new System.Drawing.Size(160, 24);
            this.lblAR.TabIndex = 30;
            this.lblAR.Text = "   Accounts Receivable";
            this.lblAR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAPCloseMonth
            // 
            this.lblAPCloseMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblAPCloseMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAPCloseMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblAPCloseMonth.Location = new System.Drawing.Point(576, 80);
            this.lblAPCloseMonth.Name = "lblAPCloseMonth";
            this.lblAPCloseMonth.Size = new System.Drawing.Size(152, 24);
            this.lblAPCloseMonth.TabIndex = 28;
            this.lblAPCloseMonth.Text = "No Task";
            this.lblAPCloseMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAPCurrentMonth
            // 
            this.lblAPCurrentMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblAPCurrentMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAPCurrentMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblAPCurrentMonth.Location = new System.Drawing.Point(200, 80);
            this.lblAPCurrentMonth.Name = "lblAPCurrentMonth";
            this.lblAPCurrentMonth.Size = new System.Drawing.Size(168, 24);
            this.lblAPCurrentMonth.TabIndex = 27;
            this.lblAPCurrentMonth.Text = "NA";
            this.lblAPCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAP
            // 
            this.lblAP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblAP.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAP.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblAP.Location = new System.Drawing.Point(40, 80);
            this.lblAP.Name = "lblAP";
            this.lblAP.Size = new System.Drawing.Size(160, 24);
            this.lblAP.TabIndex = 25;
            this.lblAP.Text = "   Accounts Payable";
            this.lblAP.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblGLNumber
            // 
            this.lblGLNumber.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblGLNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblGLNumber.Location = new System.Drawing.Point(16, 240);
            this.lblGLNumber.Name = "lblGLNumber";
            this.lblGLNumber.Size = new System.Drawing.Size(24, 24);
            this.lblGLNumber.TabIndex = 24;
            this.lblGLNumber.Text = "6";
            this.lblGLNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCNNumber
            // 
            this.lblCNNumber.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblCNNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCNNumber.Location = new System.Drawing.Point(16, 208);
            this.lblCNNumber.Name = "lblCNNumber";
            this.lblCNNumber.Size = new System.Drawing.Size(24, 24);
            this.lblCNNumber.TabIndex = 23;
            this.lblCNNumber.Text = "5";
            this.lblCNNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblJCNumber
            // 
            this.lblJCNumber.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblJCNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblJCNumber.Location = new System.Drawing.Point(16, 176);
            this.lblJCNumber.Name = "lblJCNumber";
            this.lblJCNumber.Size = new System.Drawing.Size(24, 24);
            this.lblJCNumber.TabIndex = 22;
            this.lblJCNumber.Text = "4";
            this.lblJCNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPRNumber
            // 
            this.lblPRNumber.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblPRNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPRNumber.Location = new System.Drawing.Point(16, 144);
            this.lblPRNumber.Name = "lblPRNumber";
            this.lblPRNumber.Size = new System.Drawing.Size(24, 24);
            this.lblPRNumber.TabIndex = 21;
            this.lblPRNumber.Text = "3";
            this.lblPRNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblARNumber
            // 
            this.lblARNumber.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblARNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblARNumber.Location = new System.Drawing.Point(16, 112);
            this.lblARNumber.Name = "lblARNumber";
            this.lblARNumber.Size = new System.Drawing.Size(24, 24);
            this.lblARNumber.TabIndex = 20;
            this.lblARNumber.Text = "2";
            this.lblARNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblAPNumber
            // 
            this.lblAPNumber.BackColor = System.Drawing.SystemColors.Desktop;
            this.lblAPNumber.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAPNumber.Location = new System.Drawing.Point(16, 80);
            this.lblAPNumber.Name = "lblAPNumber";
            this.lblAPNumber.Size = new System.Drawing.Size(24, 24);
            this.lblAPNumber.TabIndex = 19;
            this.lblAPNumber.Text = "1";
            this.lblAPNumber.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // llbCloseGL
            // 
            this.llbCloseGL.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbCloseGL.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbCloseGL.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbCloseGL.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbCloseGL.LinkColor = System.Drawing.Color.White;
            this.llbCloseGL.Location = new System.Drawing.Point(600, 240);
            this.llbCloseGL.Name = "llbCloseGL";
            this.llbCloseGL.Size = new System.Drawing.Size(104, 24);
            this.llbCloseGL.TabIndex = 18;
            this.llbCloseGL.TabStop = true;
            this.llbCloseGL.Text = "Close GL";
            this.llbCloseGL.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbCloseGL.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCloseGL_LinkClicked);
            // 
            // llbCloseContracts
            // 
            this.llbCloseContracts.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbCloseContracts.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbCloseContracts.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbCloseContracts.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbCloseContracts.LinkColor = System.Drawing.Color.White;
            this.llbCloseContracts.Location = new System.Drawing.Point(600, 208);
            this.llbCloseContracts.Name = "llbCloseContracts";
            this.llbCloseContracts.Size = new System.Drawing.Size(104, 24);
            this.llbCloseContracts.TabIndex = 17;
            this.llbCloseContracts.TabStop = true;
            this.llbCloseContracts.Text = "Close Contracts";
            this.llbCloseContracts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbCloseContracts.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCloseContracts_LinkClicked);
            // 
            // llbCloseJobCost
            // 
            this.llbCloseJobCost.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbCloseJobCost.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbCloseJobCost.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbCloseJobCost.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbCloseJobCost.LinkColor = System.Drawing.Color.White;
            this.llbCloseJobCost.Location = new System.Drawing.Point(600, 176);
            this.llbCloseJobCost.Name = "llbCloseJobCost";
            this.llbCloseJobCost.Size = new System.Drawing.Size(104, 24);
            this.llbCloseJobCost.TabIndex = 16;
            this.llbCloseJobCost.TabStop = true;
            this.llbCloseJobCost.Text = "Close Job Cost";
            this.llbCloseJobCost.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbCloseJobCost.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCloseJobCost_LinkClicked);
            // 
            // lblCloseMonthColumn
            // 
            this.lblCloseMonthColumn.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCloseMonthColumn.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblCloseMonthColumn.Location = new System.Drawing.Point(600, 64);
            this.lblCloseMonthColumn.Name = "lblCloseMonthColumn";
            this.lblCloseMonthColumn.Size = new System.Drawing.Size(112, 16);
            this.lblCloseMonthColumn.TabIndex = 15;
            this.lblCloseMonthColumn.Text = "CLOSE MONTH";
            this.lblCloseMonthColumn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblReports
            // 
            this.lblReports.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblReports.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblReports.Location = new System.Drawing.Point(360, 64);
            this.lblReports.Name = "lblReports";
            this.lblReports.Size = new System.Drawing.Size(112, 16);
            this.lblReports.TabIndex = 14;
            this.lblReports.Text = "REPORTS";
            this.lblReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCurrentMonth
            // 
            this.lblCurrentMonth.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCurrentMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblCurrentMonth.Location = new System.Drawing.Point(232, 64);
            this.lblCurrentMonth.Name = "lblCurrentMonth";
            this.lblCurrentMonth.Size = new System.Drawing.Size(112, 16);
            this.lblCurrentMonth.TabIndex = 13;
            this.lblCurrentMonth.Text = "CURRENT MONTH";
            this.lblCurrentMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblApplication
            // 
            this.lblApplication.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblApplication.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblApplication.Location = new System.Drawing.Point(64, 64);
            this.lblApplication.Name = "lblApplication";
            this.lblApplication.Size = new System.Drawing.Size(100, 16);
            this.lblApplication.TabIndex = 12;
            this.lblApplication.Text = "APPLICATION";
            // 
            // llbClosePayroll
            // 
            this.llbClosePayroll.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbClosePayroll.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbClosePayroll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbClosePayroll.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbClosePayroll.LinkColor = System.Drawing.Color.White;
            this.llbClosePayroll.Location = new System.Drawing.Point(600, 144);
            this.llbClosePayroll.Name = "llbClosePayroll";
            this.llbClosePayroll.Size = new System.Drawing.Size(104, 24);
            this.llbClosePayroll.TabIndex = 11;
            this.llbClosePayroll.TabStop = true;
            this.llbClosePayroll.Text = "Close Payroll";
            this.llbClosePayroll.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbClosePayroll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbClosePayroll_LinkClicked);
            // 
            // llbGLPrintReports
            // 
            this.llbGLPrintReports.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbGLPrintReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbGLPrintReports.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbGLPrintReports.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbGLPrintReports.LinkColor = System.Drawing.Color.White;
            this.llbGLPrintReports.Location = new System.Drawing.Point(376, 240);
            this.llbGLPrintReports.Name = "llbGLPrintReports";
            this.llbGLPrintReports.Size = new System.Drawing.Size(88, 24);
            this.llbGLPrintReports.TabIndex = 10;
            this.llbGLPrintReports.TabStop = true;
            this.llbGLPrintReports.Text = "Print Reports";
            this.llbGLPrintReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbGLPrintReports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbGLPrintReports_LinkClicked);
            // 
            // llbCNPrintReports
            // 
            this.llbCNPrintReports.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbCNPrintReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbCNPrintReports.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbCNPrintReports.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbCNPrintReports.LinkColor = System.Drawing.Color.White;
            this.llbCNPrintReports.Location = new System.Drawing.Point(376, 208);
            this.llbCNPrintReports.Name = "llbCNPrintReports";
            this.llbCNPrintReports.Size = new System.Drawing.Size(88, 24);
            this.llbCNPrintReports.TabIndex = 9;
            this.llbCNPrintReports.TabStop = true;
            this.llbCNPrintReports.Text = "Print Reports";
            this.llbCNPrintReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbCNPrintReports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbCNPrintReports_LinkClicked);
            // 
            // llbJCPrintReports
            // 
            this.llbJCPrintReports.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbJCPrintReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbJCPrintReports.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbJCPrintReports.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbJCPrintReports.LinkColor = System.Drawing.Color.White;
            this.llbJCPrintReports.Location = new System.Drawing.Point(376, 176);
            this.llbJCPrintReports.Name = "llbJCPrintReports";
            this.llbJCPrintReports.Size = new System.Drawing.Size(88, 24);
            this.llbJCPrintReports.TabIndex = 8;
            this.llbJCPrintReports.TabStop = true;
            this.llbJCPrintReports.Text = "Print Reports";
            this.llbJCPrintReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbJCPrintReports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbJCPrintReports_LinkClicked);
            // 
            // llbPRPrintReports
            // 
            this.llbPRPrintReports.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbPRPrintReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbPRPrintReports.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbPRPrintReports.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbPRPrintReports.LinkColor = System.Drawing.Color.White;
            this.llbPRPrintReports.Location = new System.Drawing.Point(376, 144);
            this.llbPRPrintReports.Name = "llbPRPrintReports";
            this.llbPRPrintReports.Size = new System.Drawing.Size(88, 24);
            this.llbPRPrintReports.TabIndex = 7;
            this.llbPRPrintReports.TabStop = true;
            this.llbPRPrintReports.Text = "Print Reports";
            this.llbPRPrintReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbPRPrintReports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbPRPrintReports_LinkClicked);
            // 
            // llbARPrintReports
            // 
            this.llbARPrintReports.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbARPrintReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbARPrintReports.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbARPrintReports.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbARPrintReports.LinkColor = System.Drawing.Color.White;
            this.llbARPrintReports.Location = new System.Drawing.Point(376, 112);
            this.llbARPrintReports.Name = "llbARPrintReports";
            this.llbARPrintReports.Size = new System.Drawing.Size(88, 24);
            this.llbARPrintReports.TabIndex = 6;
            this.llbARPrintReports.TabStop = true;
            this.llbARPrintReports.Text = "Print Reports";
            this.llbARPrintReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbARPrintReports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbARPrintReports_LinkClicked);
            // 
            // lblCloseMonthDescription
            // 
            this.lblCloseMonthDescription.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(141)), ((System.Byte)(185)));
            this.lblCloseMonthDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCloseMonthDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCloseMonthDescription.Location = new System.Drawing.Point(0, 23);
            this.lblCloseMonthDescription.Name = "lblCloseMonthDescription";
            this.lblCloseMonthDescription.Size = new System.Drawing.Size(750, 33);
            this.lblCloseMonthDescription.TabIndex = 5;
            this.lblCloseMonthDescription.Text = "Use to step through the process required to close out each application and print " +
    "month-end reports.  Accounts Payable and Accounts Receivable do not have a close" +
    "-month step.";
            // 
            // llbAPPrintReports
            // 
            this.llbAPPrintReports.BackColor = System.Drawing.SystemColors.Desktop;
            this.llbAPPrintReports.Cursor = System.Windows.Forms.Cursors.Hand;
            this.llbAPPrintReports.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.llbAPPrintReports.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.llbAPPrintReports.LinkColor = System.Drawing.Color.White;
            this.llbAPPrintReports.Location = new System.Drawing.Point(376, 80);
            this.llbAPPrintReports.Name = "llbAPPrintReports";
            this.llbAPPrintReports.Size = new System.Drawing.Size(88, 24);
            this.llbAPPrintReports.TabIndex = 2;
            this.llbAPPrintReports.TabStop = true;
            this.llbAPPrintReports.Text = "Print Reports";
            this.llbAPPrintReports.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.llbAPPrintReports.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llbAPPrintReports_LinkClicked);
            // 
            // lblCloseMonth
            // 
            this.lblCloseMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(111)), ((System.Byte)(141)), ((System.Byte)(185)));
            this.lblCloseMonth.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCloseMonth.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCloseMonth.Location = new System.Drawing.Point(0, 0);
            this.lblCloseMonth.Name = "lblCloseMonth";
            this.lblCloseMonth.Size = new System.Drawing.Size(750, 23);
            this.lblCloseMonth.TabIndex = 0;
            this.lblCloseMonth.Text = "Close Month";
            // 
            // lblAPFiller
            // 
            this.lblAPFiller.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblAPFiller.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblAPFiller.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblAPFiller.Location = new System.Drawing.Point(352, 80);
            this.lblAPFiller.Name = "lblAPFiller";
            this.lblAPFiller.Size = new System.Drawing.Size(232, 24);
            this.lblAPFiller.TabIndex = 1;
            this.lblAPFiller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblARCloseMonth
            // 
            this.lblARCloseMonth.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblARCloseMonth.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblARCloseMonth.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblARCloseMonth.Location = new System.Drawing.Point(576, 112);
            this.lblARCloseMonth.Name = "lblARCloseMonth";
            this.lblARCloseMonth.Size = new System.Drawing.Size(152, 24);
            this.lblARCloseMonth.TabIndex = 29;
            this.lblARCloseMonth.Text = "No Task";
            this.lblARCloseMonth.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblARFiller
            // 
            this.lblARFiller.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblARFiller.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblARFiller.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblARFiller.Location = new System.Drawing.Point(352, 112);
            this.lblARFiller.Name = "lblARFiller";
            this.lblARFiller.Size = new System.Drawing.Size(232, 24);
            this.lblARFiller.TabIndex = 40;
            this.lblARFiller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblPRFiller
            // 
            this.lblPRFiller.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblPRFiller.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblPRFiller.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblPRFiller.Location = new System.Drawing.Point(336, 144);
            this.lblPRFiller.Name = "lblPRFiller";
            this.lblPRFiller.Size = new System.Drawing.Size(392, 24);
            this.lblPRFiller.TabIndex = 41;
            this.lblPRFiller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblJCFiller
            // 
            this.lblJCFiller.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblJCFiller.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblJCFiller.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblJCFiller.Location = new System.Drawing.Point(336, 176);
            this.lblJCFiller.Name = "lblJCFiller";
            this.lblJCFiller.Size = new System.Drawing.Size(392, 24);
            this.lblJCFiller.TabIndex = 42;
            this.lblJCFiller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblCNFiller
            // 
            this.lblCNFiller.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblCNFiller.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblCNFiller.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblCNFiller.Location = new System.Drawing.Point(336, 208);
            this.lblCNFiller.Name = "lblCNFiller";
            this.lblCNFiller.Size = new System.Drawing.Size(392, 24);
            this.lblCNFiller.TabIndex = 43;
            this.lblCNFiller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblGLFiller
            // 
            this.lblGLFiller.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            this.lblGLFiller.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblGLFiller.ForeColor = System.Drawing.SystemColors.Desktop;
            this.lblGLFiller.Location = new System.Drawing.Point(336, 240);
            this.lblGLFiller.Name = "lblGLFiller";
            this.lblGLFiller.Size = new System.Drawing.Size(392, 24);
            this.lblGLFiller.TabIndex = 44;
            this.lblGLFiller.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MonthlyTasksPage
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.pnlCloseMonth);
            this.Controls.Add(this.pnlOtherTasks);
            this.Controls.Add(this.pnlAccountBalanceReconciliation);
            this.Controls.Add(this.pnlBankReconciliation);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.Name = "MonthlyTasksPage";
            this.Size = new System.Drawing.Size(760, 696);
            this.pnlBankReconciliation.ResumeLayout(false);
            this.pnlAccountBalanceReconciliation.ResumeLayout(false);
            this.pnlOtherTasks.ResumeLayout(false);
            this.pnlCloseMonth.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Bank Reconciliation

        /// <summary>
        /// Highlights the link and the panel's shared description label in the grid's light blue
        /// and shows the report help. Every hover handler in a panel writes the same label, so it
        /// shows the text of whichever link was entered last.
        /// </summary>
        private void llbBankReconciliation_MouseEnter(object sender, EventArgs e)
        {
            llbBankReconciliation.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            llbBankReconciliationDynamic.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            llbBankReconciliationDynamic.Text = BANK_RECON_TEXT;
        }

        /// <summary>
        /// Restores the Window background and the panel's default text, not any earlier hover text.
        /// </summary>
        private void llbBankReconciliation_MouseLeave(object sender, EventArgs e)
        {
            llbBankReconciliation.BackColor = SystemColors.Window;
            llbBankReconciliationDynamic.BackColor = SystemColors.Window;
            llbBankReconciliationDynamic.Text = BANK_RECON_DEFAULT_TEXT;
        }

        /// <summary>
        /// Tag must hold a TaskLinkItem, so the XML node paired with this label has to yield that
        /// type from the factory; otherwise the cast throws InvalidCastException.
        /// </summary>
        private void llbBankReconciliation_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((TaskLinkItem)llbBankReconciliation.Tag).ExecuteLink(_appShell);
        }

        #endregion

        /// <summary>
        /// Same hover pattern as the bank report link, writing the same
        /// llbBankReconciliationDynamic label.
        /// </summary>
        private void llbReconcileTask_MouseEnter(object sender, EventArgs e)
        {
            llbReconcileTask.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            llbBankReconciliationDynamic.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            llbBankReconciliationDynamic.Text = BANK_RECON_TASK_TEXT;
        }

        private void llbReconcileTask_MouseLeave(object sender, EventArgs e)
        {
            llbReconcileTask.BackColor = SystemColors.Window;
            llbBankReconciliationDynamic.BackColor = SystemColors.Window;
            llbBankReconciliationDynamic.Text = BANK_RECON_DEFAULT_TEXT;
        }

        /// <summary>
        /// Account panel hover: writes lblAccountBalanceReconciliationDynamic, which the dashboard
        /// link's handlers also write.
        /// </summary>
        private void llbReconciliationTool_MouseEnter(object sender, EventArgs e)
        {
            llbReconciliationTool.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblAccountBalanceReconciliationDynamic.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblAccountBalanceReconciliationDynamic.Text = ACCOUNT_RECON_TOOL_TEXT;
        }

        private void llbReconciliationTool_MouseLeave(object sender, EventArgs e)
        {
            llbReconciliationTool.BackColor = SystemColors.Window;
            lblAccountBalanceReconciliationDynamic.BackColor = SystemColors.Window;
            lblAccountBalanceReconciliationDynamic.Text = ACCOUNT_RECON_DEFAULT_TEXT;
        }

        private void llbReconciliationDashboard_MouseEnter(object sender, EventArgs e)
        {
            llbReconciliationDashboard.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblAccountBalanceReconciliationDynamic.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblAccountBalanceReconciliationDynamic.Text = ACCOUNT_RECON_DASHBOARD_TEXT;
        }

        private void llbReconciliationDashboard_MouseLeave(object sender, EventArgs e)
        {
            llbReconciliationDashboard.BackColor = SystemColors.Window;
            lblAccountBalanceReconciliationDynamic.BackColor = SystemColors.Window;
            lblAccountBalanceReconciliationDynamic.Text = ACCOUNT_RECON_DEFAULT_TEXT;
        }

        /// <summary>
        /// The recurring, aging and auto reversing hovers all write lblOtherTasksDynamic and
        /// restore OTHER_TASKS_DEFAULT_TEXT on leave.
        /// </summary>
        private void llbRecurringEntries_MouseEnter(object sender, EventArgs e)
        {
            llbRecurringEntries.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblOtherTasksDynamic.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblOtherTasksDynamic.Text = OTHER_TASKS_RECURRING_GL_TEXT;
        }

        private void llbRecurringEntries_MouseLeave(object sender, EventArgs e)
        {
            llbRecurringEntries.BackColor = SystemColors.Window;
            lblOtherTasksDynamic.BackColor = SystemColors.Window;
            lblOtherTasksDynamic.Text = OTHER_TASKS_DEFAULT_TEXT;
        }

        private void llbAgeReceivables_MouseEnter(object sender, EventArgs e)
        {
            llbAgeReceivables.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblOtherTasksDynamic.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblOtherTasksDynamic.Text = OTHER_TASKS_AGE_RECEIVABLES_TEXT;
        }

        private void llbAgeReceivables_MouseLeave(object sender, EventArgs e)
        {
            llbAgeReceivables.BackColor = SystemColors.Window;
            lblOtherTasksDynamic.BackColor = SystemColors.Window;
            lblOtherTasksDynamic.Text = OTHER_TASKS_DEFAULT_TEXT;
        }

        private void llbAutoReversingEntries_MouseEnter(object sender, EventArgs e)
        {
            llbAutoReversingEntries.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblOtherTasksDynamic.BackColor = Color.FromArgb(((System.Byte)(216)), ((System.Byte)(228)), ((System.Byte)(248)));
            lblOtherTasksDynamic.Text = OTHER_TASKS_AUTO_REVERSING_TEXT;
        }

        private void llbAutoReversingEntries_MouseLeave(object sender, EventArgs e)
        {
            llbAutoReversingEntries.BackColor = SystemColors.Window;
            lblOtherTasksDynamic.BackColor = SystemColors.Window;
            lblOtherTasksDynamic.Text = OTHER_TASKS_DEFAULT_TEXT;
        }

        /// <summary>
        /// Like the bank report link, this expects a TaskLinkItem in Tag rather than a plain
        /// LinkItem.
        /// </summary>
        private void llbReconcileTask_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((TaskLinkItem)llbReconcileTask.Tag).ExecuteLink(_appShell);
        }

        /// <summary>
        /// Load fires after the constructor, so link items are attached only once the control
        /// starts to be shown.
        /// </summary>
        private void MonthlyTasksPage_Load(object sender, EventArgs e)
        {
            _LoadLinks();
        }

        /// <summary>
        /// This and the remaining click handlers cast Tag to LinkItem. The Tag is set only when
        /// _LoadLinks paired this label with a non-null item that lacks the [!Reports] token.
        /// </summary>
        private void llbReconciliationDashboard_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbReconciliationDashboard.Tag).ExecuteLink(_appShell);
        }

        private void llbReconciliationTool_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbReconciliationTool.Tag).ExecuteLink(_appShell);
        }

        private void llbAgeReceivables_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbAgeReceivables.Tag).ExecuteLink(_appShell);
        }

        private void llbRecurringEntries_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbRecurringEntries.Tag).ExecuteLink(_appShell);
        }

        private void llbAutoReversingEntries_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbAutoReversingEntries.Tag).ExecuteLink(_appShell);
        }

        private void llbAPPrintReports_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbAPPrintReports.Tag).ExecuteLink(_appShell);
        }

        private void llbARPrintReports_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbARPrintReports.Tag).ExecuteLink(_appShell);
        }

        private void llbPRPrintReports_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbPRPrintReports.Tag).ExecuteLink(_appShell);
        }

        private void llbJCPrintReports_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbJCPrintReports.Tag).ExecuteLink(_appShell);
        }

        private void llbCNPrintReports_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbCNPrintReports.Tag).ExecuteLink(_appShell);
        }

        private void llbGLPrintReports_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbGLPrintReports.Tag).ExecuteLink(_appShell);
        }

        private void llbClosePayroll_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbClosePayroll.Tag).ExecuteLink(_appShell);
        }

        private void llbCloseJobCost_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbCloseJobCost.Tag).ExecuteLink(_appShell);
        }

        private void llbCloseContracts_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbCloseContracts.Tag).ExecuteLink(_appShell);
        }

        private void llbCloseGL_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ((LinkItem)llbCloseGL.Tag).ExecuteLink(_appShell);
        }

        /// <summary>
        /// Shows the wait cursor while reloading. The pool purge must run before the fields are
        /// reset, because it needs _accountingConnection. Nulling _entityService then makes
        /// EntityService build a new service on fresh ConnectionInfo during the reload.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            Cursor cRestoreCursor = this.Cursor;
            this.Cursor = Cursors.WaitCursor;

            RemoveConnectionsFromPool();

            _entityService = null;
            _LoadCurrentMonthData();

            this.Cursor = cRestoreCursor;
        }

        #region Utility
        /// <summary>
        /// Pairs the i-th link node with the i-th LinkLabel from _GetLinkLabelControls and stops at
        /// the shorter list. Extra nodes are ignored, and extra labels keep their designer state.
        /// For example, with 17 labels and 15 nodes, the last two labels in that order get no Tag.
        /// </summary>
        private void  _LoadLinks()
        {
            LinkItemXmlNodeList linkList = new LinkItemXmlNodeList(MONTHLY_TASKS_LINKS_FILE);
			// When validation fails, nothing is attached and the file name is reported in a
			// message box.
			if(linkList.Validated)
			{
				ArrayList linkLabels = _GetLinkLabelControls();
				XmlNodeList nodes = linkList.NodeList;
				IAppShell appShell=(IAppShell) WorkingSetReferenceAsObject;
				// The factory builds a LinkItem, or a subtype, from each node and may return null;
				// a null result only disables the paired label.
				LinkItemFactory factory = new LinkItemFactory(appShell);

				for(int i=0; i<nodes.Count && i<linkLabels.Count; i++)
				{
					LinkItem link = factory.CreateLinkItem(nodes[i]);
					if(link!=null)
					{
						// A link containing the [!Reports] token hides and disables its label and
						// leaves its Tag unset.
						if (link.Link.Contains("[!Reports]"))
						{
							((LinkLabel)linkLabels[i]).Visible = false;
							((LinkLabel)linkLabels[i]).Enabled = false;
						}
						else
						{
							((LinkLabel)linkLabels[i]).Tag = link;
							((LinkLabel)linkLabels[i]).Visible = link.Visible;
							((LinkLabel)linkLabels[i]).Enabled = link.Enabled;					
						}
					}
					else
					{
						((LinkLabel)linkLabels[i]).Enabled = false;
					}
				}
			}
			else
			{
				MessageBox.Show("Validation error on load of: " + MONTHLY_TASKS_LINKS_FILE);
			}
        }

		/// <summary>
		/// Wires hover handlers for the seven task links outside the close-month grid, plus Load;
		/// the grid links get no hover text. It is called once from the constructor, and a second
		/// call would subscribe every handler twice.
		/// </summary>
		private void _AddEventHandlers()
		{

            llbBankReconciliation.MouseEnter += new System.EventHandler(this.llbBankReconciliation_MouseEnter);
            llbBankReconciliation.MouseLeave += new System.EventHandler(this.llbBankReconciliation_MouseLeave);
            llbReconcileTask.MouseEnter += new System.EventHandler(this.llbReconcileTask_MouseEnter);
            llbReconcileTask.MouseLeave += new System.EventHandler(this.llbReconcileTask_MouseLeave);
            llbReconciliationTool.MouseEnter += new System.EventHandler(this.llbReconciliationTool_MouseEnter);
            llbReconciliationTool.MouseLeave += new System.EventHandler(this.llbReconciliationTool_MouseLeave);
            llbReconciliationDashboard.MouseEnter += new System.EventHandler(this.llbReconciliationDashboard_MouseEnter);
            llbReconciliationDashboard.MouseLeave += new System.EventHandler(this.llbReconciliationDashboard_MouseLeave);
            llbRecurringEntries.MouseEnter += new System.EventHandler(this.llbRecurringEntries_MouseEnter);
            llbRecurringEntries.MouseLeave += new System.EventHandler(this.llbRecurringEntries_MouseLeave);
            llbAgeReceivables.MouseEnter += new System.EventHandler(this.llbAgeReceivables_MouseEnter);
            llbAgeReceivables.MouseLeave += new System.EventHandler(this.llbAgeReceivables_MouseLeave);
            llbAutoReversingEntries.MouseEnter += new System.EventHandler(this.llbAutoReversingEntries_MouseEnter);
            llbAutoReversingEntries.MouseLeave += new System.EventHandler(this.llbAutoReversingEntries_MouseLeave);
			this.Load += new System.EventHandler(this.MonthlyTasksPage_Load);
		}

        /// <summary>
        /// Walks only the page's direct Panel children and their direct LinkLabel children, in
        /// collection index order. LinkLabels nested deeper, or placed outside a panel, are not
        /// returned.
        /// </summary>
        private ArrayList _GetLinkLabelControls()
        {
            ArrayList linkLabels = new ArrayList();

            for (int i = 0; i < Controls.Count; i++)
            {
                if (Controls[i] is Panel)
                {
                    for (int j = 0; j < Controls[i].Controls.Count; j++)
                    {
                        if (Controls[i].Controls[j] is LinkLabel)
                        {
                            linkLabels.Add(Controls[i].Controls[j]);
                        }
                    }
                }
            }

            return linkLabels;
        }

        /// <summary>
        /// Acts only when connection info was created. A temporary DataAccessor exposes the
        /// provider. If that provider is a PervasiveAccessProvider, its pooled connections for this
        /// connection string are removed. The field is cleared either way, so the next
        /// ConnectionInfo read creates new info.
        /// </summary>
        private void RemoveConnectionsFromPool()
        {
            if (_accountingConnection != null)
            {
                DataAccessor tempAccessor = new DataAccessor(_accountingConnection);
                PervasiveAccessProvider provider = tempAccessor.Provider as PervasiveAccessProvider;

                if (provider != null)
                {
                    provider.RemoveConnections(_accountingConnection.ConnectionString);
                }

                _accountingConnection = null;
            }
        }

        /// <summary>
        /// All four loads share one try. An exception in an early step skips the later ones,
        /// leaving their labels with their previous text, and only the exception message is shown.
        /// </summary>
        private void _LoadCurrentMonthData()
        {
            try
            {
                _LoadPRCurrentMonth();
                _LoadJCCurrentMonth();
                _LoadCNCurrentMonth();
                _LoadGLCurrentMonth();
            }
            catch (Exception genericException)
            {
                MessageBox.Show(genericException.Message);
            }
        }

        /// <summary>
        /// Shows NA unless PR is installed and its data file exists; the &amp;&amp; skips the file
        /// check when the application is missing. Refresh repaints the label at once, because this
        /// code runs on the UI thread inside the constructor or the click handler.
        /// </summary>
        private void _LoadPRCurrentMonth()
        {
            String prCurrentMonth = MONTH_NA_TEXT;

            if (_ApplicationInstalled(PR_APP_ABBREV) &&
                _DataFileExists(PRM_DATA_FILE, PRM_DATA_FILE_EXTENSION))
            {
                prCurrentMonth = _GetPRCurrentMonth();
            }

            lblPRCurrentMonth.Text = prCurrentMonth;
            lblPRCurrentMonth.Refresh();
        }

        /// <summary>
        /// Same gate as Payroll, using the JC abbreviation and the JCM file name and extension.
        /// </summary>
        private void _LoadJCCurrentMonth()
        {
            String jcCurrentMonth = MONTH_NA_TEXT;

            if (_ApplicationInstalled(JC_APP_ABBREV) &&
                _DataFileExists(JCM_DATA_FILE, JCM_DATA_FILE_EXTENSION))
            {
                jcCurrentMonth = _GetJCCurrentMonth();
            }

            lblJCCurrentMonth.Text = jcCurrentMonth;
            lblJCCurrentMonth.Refresh();
        }

        /// <summary>
        /// Same gate, using the CN abbreviation and the CNS settings file pair.
        /// </summary>
        private void _LoadCNCurrentMonth()
        {
            String cnCurrentMonth = MONTH_NA_TEXT;

            if (_ApplicationInstalled(CN_APP_ABBREV) &&
                _DataFileExists(CNS_DATA_FILE, CNS_DATA_FILE_EXTENSION))
            {
                cnCurrentMonth = _GetCNCurrentMonth();
            }

            lblCNCurrentMonth.Text = cnCurrentMonth;
            lblCNCurrentMonth.Refresh();
        }

        /// <summary>
        /// Same gate, using the GL abbreviation and the GLM file pair.
        /// </summary>
        private void _LoadGLCurrentMonth()
        {
            String glCurrentMonth = MONTH_NA_TEXT;

            if (_ApplicationInstalled(GL_APP_ABBREV) &&
                _DataFileExists(GLM_DATA_FILE, GLM_DATA_FILE_EXTENSION))
            {
                glCurrentMonth = _GetGLCurrentMonth();
            }

            lblGLCurrentMonth.Text = glCurrentMonth;
            lblGLCurrentMonth.Refresh();
        }

        private bool _ApplicationInstalled(String sApplicationAbbreviation)
        {
            const string APPLICATION_INSTALLED_RESULT_COLUMN_NAME = "ApplicationInstalled";
            Hashtable resultsTable;

            string[] retColumnName = new string[] { APPLICATION_INSTALLED_RESULT_COLUMN_NAME };
            Hashtable applicationInstalledParameters = new Hashtable();
            applicationInstalledParameters.Add("@abbr", sApplicationAbbreviation);

            resultsTable = EntityService.ExecuteAndReturn("DataFolderConfigurationService:ApplicationInstalled",
                                                          applicationInstalledParameters,
                                                          retColumnName);

            return (((int)resultsTable[APPLICATION_INSTALLED_RESULT_COLUMN_NAME]) > 0);
        }

        /// <summary>
        /// Asks the PR entity command for accounting periods and reads CCURMTH from the first row
        /// of the first table. A null DataSet leaves NA, while an empty table makes Rows[0] throw.
        /// </summary>
        private String _GetPRCurrentMonth()
        {
            const string PR_CURRENT_MONTH_COLUMN_NAME = "CCURMTH";

            String month = MONTH_NA_TEXT;
            Hashtable resultsTable;

            String[] retColumnName = new string[] { "PRData" };

            resultsTable = EntityService.ExecuteAndReturn(String.Format("{0}:{1}", "PR_Entity_Commands",
                                                                        "GetPRAccountingPeriods_FromPRM"),
                                                          retColumnName);

            DataSet accountingPeriod = (DataSet)resultsTable[retColumnName[0]];

            if (accountingPeriod != null)
            {
                DataTable dtAccountPeriod = accountingPeriod.Tables[0];
                month = _FormatCurrentMonth(dtAccountPeriod.Rows[0][PR_CURRENT_MONTH_COLUMN_NAME]);
            }

            return month;
        }

        /// <summary>
        /// Same shape as the Payroll read, except the result key comes from
        /// JCServiceConstants.DataSetName.
        /// </summary>
        private String _GetJCCurrentMonth()
        {
            const String JC_CURRENT_MONTH_COLUMN_NAME = "CCURMTH";

            String month = MONTH_NA_TEXT;
            Hashtable resultsTable;

            string[] retColumnName = new string[] { JCServiceConstants.DataSetName };

            resultsTable = EntityService.ExecuteAndReturn(String.Format("{0}:{1}", "JC_Entity_Commands",
                                                                        "GetJCAccountingPeriods_FromJCM"),
                                                          retColumnName);

            DataSet accountingPeriod = (DataSet)resultsTable[retColumnName[0]];

            if (accountingPeriod != null)
            {
                DataTable dtAccountPeriod = accountingPeriod.Tables[0];
                month = _FormatCurrentMonth(dtAccountPeriod.Rows[0][JC_CURRENT_MONTH_COLUMN_NAME]);
            }

            return month;
        }

        /// <summary>
        /// Reads the GL fiscal controls and branches on the first row's FISCENT value.
        /// </summary>
        private String _GetGLCurrentMonth()
        {
            const String GL_CURRENT_MONTH_FIELD = "PDATE";
            const String GL_CURRENT_ENTITY_INFO_FIELD = "PAPDATE";
            const String GL_CURRENT_PREFIX_FIELD = "PAPRFX";
            const String GL_FISCAL_ENTITY_FIELD = "FISCENT";
            const String GL_COMPANY_FISCAL_ENTITY_FIELD = "PAFISC";
            String month = MONTH_NA_TEXT;
            Hashtable resultsTable;

            string[] retColumnName = new string[] { "GLData" };

            resultsTable = EntityService.ExecuteAndReturn(String.Format("{0}:{1}", "GL_Entity_Commands",
                                                                        "GetFiscalControls"),
                                                          retColumnName);

            DataSet accountingPeriod = (DataSet)resultsTable[retColumnName[0]];

            if (accountingPeriod != null)
            {
                DataTable dtFyi = accountingPeriod.Tables[0];

                // Enterprise-level fiscal setup: the month comes straight from PDATE.
                if (Convert.ToUInt16(GLServiceConstants.FiscalEntityEnum.Enterprise) == Convert.ToUInt16(dtFyi.Rows[0][GL_FISCAL_ENTITY_FIELD]))
                {
                    month = _FormatCurrentMonth(dtFyi.Rows[0][GL_CURRENT_MONTH_FIELD]);
                }
                else if (Convert.ToUInt16(GLServiceConstants.FiscalEntityEnum.Company) == Convert.ToUInt16(dtFyi.Rows[0][GL_FISCAL_ENTITY_FIELD]))
                {
                    // Company-level setup: fetches the GL companies and looks at the first company
                    // only, reusing the GLData result key.
                    resultsTable = EntityService.ExecuteAndReturn(String.Format("{0}:{1}", "GL_Entity_Commands",
                                                                         "GetGLCompanies_FromGLM"),
                                                                 retColumnName);
                    accountingPeriod = (DataSet)resultsTable[retColumnName[0]];

                    if (accountingPeriod != null)
                    {
                        dtFyi = accountingPeriod.Tables[0];

                        if (dtFyi.Rows.Count > 0)
                        {
                            // If that company's PAFISC equals CompanyLevel, its PAPDATE month is
                            // shown with its PAPRFX prefix. For example, a March date with prefix
                            // 01 gives March, a space, the replaced prefix text, then 01.
                            // Otherwise the label reads Multiple Entities.
                            if (GLServiceConstants.CompanyLevel == Convert.ToUInt16(dtFyi.Rows[0][GL_COMPANY_FISCAL_ENTITY_FIELD]))
                            {
                                String prefixNumber = (String)dtFyi.Rows[0][GL_CURRENT_PREFIX_FIELD];
                                month = _FormatCurrentMonth(dtFyi.Rows[0][GL_CURRENT_ENTITY_INFO_FIELD], prefixNumber);
                            }
                            else
                            {
                                month = MULTIPLE_ENTITIES_TEXT;
                            }
                        }
                    }
                }
            }

            // NA is returned when a DataSet is null, when FISCENT is neither Enterprise nor
            // Company, or when the company list is empty.
            return month;
        }

        /// <summary>
        /// Reads SMONTH from the first row of the CN accounting periods, following the Payroll
        /// pattern.
        /// </summary>
        private String _GetCNCurrentMonth()
        {
            const String CN_CURRENT_MONTH_COLUMN_NAME = "SMONTH";

            String month = MONTH_NA_TEXT;
            Hashtable resultsTable;

            String[] retColumnName = new string[] { "CNData" };

            resultsTable = EntityService.ExecuteAndReturn(String.Format("{0}:{1}", "CN_Entity_Commands",
                                                                        "GetCNAccountingPeriods"),
                                                          retColumnName);

            DataSet accountingPeriod = (DataSet)resultsTable[retColumnName[0]];

            if (accountingPeriod != null)
            {
                DataTable dtAccountPeriod = accountingPeriod.Tables[0];
                month = _FormatCurrentMonth(dtAccountPeriod.Rows[0][CN_CURRENT_MONTH_COLUMN_NAME]);
            }

            return month;
        }

        /// <summary>
        /// Null and DBNull give NA. A DateTime is used as is. Any other value is taken as a month
        /// number, so 3 or "3" becomes day 1 of March. A value outside 1 to 12, or a non-numeric
        /// one, throws from DateTime or ToUInt16, and the exception reaches the catch in
        /// _LoadCurrentMonthData.
        /// </summary>
        private String _FormatCurrentMonth(Object objCurrentMonth)
        {
            String currentMonth = MONTH_NA_TEXT;

            if (objCurrentMonth != null && typeof(DBNull) != objCurrentMonth.GetType())
            {
                DateTime dtCurrentMonth;

                if (objCurrentMonth is DateTime)
                {
                    dtCurrentMonth = (DateTime)objCurrentMonth;
                }
                else
                {
                    // The year and day do not affect the result, since only the month name is
                    // formatted.
                    dtCurrentMonth = new DateTime(DateTime.Now.Year, Convert.ToUInt16(objCurrentMonth.ToString()), 1);
                }

                currentMonth = _GetMonthFromDateTime(dtCurrentMonth);
            }

            return currentMonth;
        }

        /// <summary>
        /// Appends a space, the token-replaced PREFIX_TEXT and the prefix number to the month text,
        /// even when that text is NA.
        /// </summary>
        private String _FormatCurrentMonth(Object objCurrentMonth, String sPrefixNumber)
        {
            return _FormatCurrentMonth(objCurrentMonth) + " " + GlobalUtilities.ReplaceCustomTokens(PREFIX_TEXT) + sPrefixNumber;
        }

        /// <summary>
        /// Full month name in the current culture, for example March for a March date under an
        /// English culture.
        /// </summary>
        private String _GetMonthFromDateTime(DateTime dateTime)
        {
            String monthName = dateTime.ToString("MMMM");
            return monthName;
        }

        private bool _DataFileExists(String sFileName, String sExtension)
        {
            bool fileExists = false;

            Hashtable fileExistsParameters = new Hashtable();
            fileExistsParameters.Add("@filename", sFileName);
            fileExistsParameters.Add("@extension", sExtension);

            String[] retColumnName = new string[] { "FileExists" };

            Hashtable fileExistsResults = EntityService.ExecuteAndReturn("DataFolderConfigurationService:FileExists",
                                                                         fileExistsParameters,
                                                                         retColumnName);

            if (fileExistsResults.ContainsKey(retColumnName[0]))
            {
                fileExists = fileExistsResults[retColumnName[0]].Equals(true);
            }

            return fileExists;
        }
        #endregion
    }
}
