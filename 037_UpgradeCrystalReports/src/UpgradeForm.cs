/*
 * Finds Crystal Reports design files and upgrades them in background tasks, each task driving an
 * out-of-process upgrader through a proxy. The files come from one of two modes chosen at load: a
 * file or folder typed by the user, or company-folder mode, which logs in and gathers report names
 * from company data files, report menus and COM report-list objects, then resolves them to full
 * paths. Command-line switches can reveal extra options, cap the number of concurrent tasks, or
 * start a silent upgrade from the constructor. UpgradeCrystalReports swaps a helper DLL into
 * place, queues one closure per report and starts a one-second timer. OnTick then starts tasks up
 * to MaxThreads, removes finished ones, counts errors under the shared lock and, once nothing is
 * left, writes a summary, restores the DLL and fires the one-shot UpgradeCompleted callback.
 */
using Sage.ApplicationServices.UI;
using Sage.Business.ELNETIA;
using Sage.Business.Reporting;
using Sage.Business.Security;
using VelreLor.Accounting;
using VelreLor.Accounting.Domain;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.AccountingCore.Entities;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.GoldInterop;
using Sage.Messaging;
using Sage.MINOVIO.Core.Proxy;
using Sage.MINOVIO.Core.Reporting;
using Sage.MINOVIO.Core.Reporting.Proxy;
using Sage.MINOVIO.Core.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace UpgradeCrystalReports
{
    /// <summary>
    /// The form owns the whole upgrade run. Its run-state fields are rebuilt each time
    /// UpgradeCrystalReports starts, and OnTick clears the task lists when the run ends.
    /// </summary>
    public class UpgradeForm : Form
    {
        /// <summary>
        /// Guards every increment of _nNumberErrors, because worker tasks and the timer handler can
        /// both change the count at the same moment.
        /// </summary>
        private static readonly object _lock = new object();
        /// <summary>
        /// Created through reflection on the first company-folder upgrade and reused by later runs
        /// in the same process, because the field is static.
        /// </summary>
        private static object _object_SM_COMserver = null;
        /// <summary>
        /// Holds the PO report-list object when PO is installed, and the IV one otherwise. The IV
        /// branch only runs when PO is not installed, so one run never needs both.
        /// </summary>
        private static object _object_POIV_COMserver = null;

        /// <summary>
        /// Registry value names shared by SaveRegistrySettings and GetRegistrySettings, so the last
        /// path, search pattern and ignore-case choice come back in the next session.
        /// </summary>
        private const string _strReportDirectorySettingName = "ReportDirectory";
        private const string _strSearchPatternSettingName = "SearchPattern";
        private const string _strIgnoreCaseSettingName = "IgnoreCase";

        /// <summary>
        /// Results of the current run. Workers merge each report's XML statistics into it, and
        /// OnTick and FinishCheckCrystalReports read it once every task has finished. A new
        /// instance replaces it at the start of each run.
        /// </summary>
        private CrystalReportsStatistics _statistics;
        private RichTextBoxLog _log;
        /// <summary>
        /// Drives scheduling and progress on the UI thread. It stays null until the first upgrade
        /// run creates it.
        /// </summary>
        private Timer uiUpdateTimer;
        /// <summary>
        /// Holds the user's overwrite choice while a check run forces overwriting off.
        /// FinishCheckCrystalReports puts it back.
        /// </summary>
        private bool _bOldOverwriteReportFiles;
        /// <summary>
        /// Cursor in effect before the run began. OnTick restores it when the queue drains.
        /// </summary>
        private Cursor _cursorOld;
        /// <summary>
        /// Tasks that are running now, never more than MaxThreads. It is null between runs, which
        /// OnTick takes as the signal to disable the timer.
        /// </summary>
        private List<Task<bool>> _taskList;
        /// <summary>
        /// Work items not yet started, kept in queue order. OnTick always takes the one at the
        /// front.
        /// </summary>
        private List<Func<bool>> _toBeScheduledList;
        /// <summary>
        /// Failures in the current run. Workers add one when the proxy cannot start or the upgrade
        /// returns false, and OnTick adds one for each faulted task. Every increment happens under
        /// _lock.
        /// </summary>
        private int _nNumberErrors;
        /// <summary>
        /// Buffers lines bound for the results box. Workers write into it, and OnTick flushes it on
        /// the UI thread, so output from the workers reaches the control from there.
        /// </summary>
        private CachedLog _logCached;
        /// <summary>
        /// Upgrade log file for the run. It is closed when OnTick sees the queue drain.
        /// </summary>
        private TextFileLog _logReportUpgradeLog;
        /// <summary>
        /// Sends each line to both the cached on-screen log and the log file.
        /// </summary>
        private LogBroadcaster _logBroadcaster;
        /// <summary>
        /// Cap on concurrent upgrade tasks. ParseCommandLine sets it once through its out
        /// parameter, which is why a readonly field can be assigned there. It defaults to twice the
        /// processor count, and a /t= switch clamps it to 1–99.
        /// </summary>
        private readonly int MaxThreads;

        private IContainer components;
        private TableLayoutPanel tlpMain;
        private TableLayoutPanel tlpReportDirectoryPanel;
        private TableLayoutPanel tlpOptionsPanel1;
        private TableLayoutPanel tlpSearchPatternPanel;
        private TableLayoutPanel tlpSearchOptionsPattern;
        private TableLayoutPanel tlpUpgradeResultsPanel;
        private TableLayoutPanel tlpButtonPanel;
        private Label labelReportDirectory;
        private TextBox textboxReportDirectory;
        private Button buttonReportFilenameBrowse;
        private ToolTip tooltipReportFilenameBrowse;
        private Button buttonReportDirectoryBrowse;
        private ToolTip tooltipReportDirectoryBrowse;
        private CheckBox checkboxUpgradeReportsInSubdirectories;
        private CheckBox checkboxOverwriteReportFiles;
        private Label labelSearchPattern;
        private TextBox textboxSearchPattern;
        private CheckBox checkboxIgnoreCase;
        private Label labelUpgradeResults;
        private RichTextBox richtextboxResults;
        private Label labelStatus;
        private Button buttonSearchReports;
        private Button buttonCheckReports;
        private Button buttonUpgradeReports;
        private Button buttonCancel;
        private TableLayoutPanel tlpCompanyFolderPanel;
        private Label labelCompanyName;
        private TextBox textboxCompanyName;
        private TableLayoutPanel tlpCompanyFolderVerbiagePanel;
        private Label labelCompanyFolderVerbiage;
        private Button buttonHelp2;
        private TableLayoutPanel tlpReportFolderVerbiagePanel;
        private Button buttonHelp1;
        private Label labelReportFileVerbiage;

        /// <summary>
        /// CleanUpUpgradeEnvironment runs before the base disposal, so the current DLL is put back
        /// even if the form goes away mid-run. It does nothing when the environment was never
        /// initialized.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            CleanUpUpgradeEnvironment();
            if (bDisposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(bDisposing);
        }

        /// <summary>
        /// tlpMain has 19 rows. The odd rows hold the panels: 1 instructions, 3 path, 5 options, 7
        /// search pattern, 9 search options, 11 company instructions, 13 company name, 15 results
        /// (the only percent row), 17 buttons. The even rows are spacers. EnableSearching,
        /// EnableCompanyFolderMode and UpgradeForm_Load hide sections by those row indices, so
        /// reordering rows here means updating them too. Both help buttons share buttonHelp1_Click.
        /// The overwrite checkbox and the search and check buttons start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(UpgradeForm));
            labelUpgradeResults = new Label();
            buttonCancel = new Button();
            checkboxUpgradeReportsInSubdirectories = new CheckBox();
            tlpMain = new TableLayoutPanel();
            tlpReportFolderVerbiagePanel = new TableLayoutPanel();
            buttonHelp1 = new Button();
            labelReportFileVerbiage = new Label();
            tlpCompanyFolderVerbiagePanel = new TableLayoutPanel();
            buttonHelp2 = new Button();
            labelCompanyFolderVerbiage = new Label();
            tlpCompanyFolderPanel = new TableLayoutPanel();
            labelCompanyName = new Label();
            textboxCompanyName = new TextBox();
            tlpReportDirectoryPanel = new TableLayoutPanel();
            labelReportDirectory = new Label();
            textboxReportDirectory = new TextBox();
            buttonReportFilenameBrowse = new Button();
            buttonReportDirectoryBrowse = new Button();
            tlpOptionsPanel1 = new TableLayoutPanel();
            checkboxOverwriteReportFiles = new CheckBox();
            tlpSearchPatternPanel = new TableLayoutPanel();
            labelSearchPattern = new Label();
            textboxSearchPattern = new TextBox();
            tlpSearchOptionsPattern = new TableLayoutPanel();
            checkboxIgnoreCase = new CheckBox();
            tlpUpgradeResultsPanel = new TableLayoutPanel();
            richtextboxResults = new RichTextBox();
            tlpButtonPanel = new TableLayoutPanel();
            buttonSearchReports = new Button();
            buttonCheckReports = new Button();
            buttonUpgradeReports = new Button();
            labelStatus = new Label();
            tooltipReportFilenameBrowse = new ToolTip(components);
            tooltipReportDirectoryBrowse = new ToolTip(components);
            tlpMain.SuspendLayout();
            tlpReportFolderVerbiagePanel.SuspendLayout();
            tlpCompanyFolderVerbiagePanel.SuspendLayout();
            tlpCompanyFolderPanel.SuspendLayout();
            tlpReportDirectoryPanel.SuspendLayout();
            tlpOptionsPanel1.SuspendLayout();
            tlpSearchPatternPanel.SuspendLayout();
            tlpSearchOptionsPattern.SuspendLayout();
            tlpUpgradeResultsPanel.SuspendLayout();
            tlpButtonPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // labelUpgradeResults
            //
            labelUpgradeResults.AutoSize = true;
            labelUpgradeResults.Dock = DockStyle.Fill;
            labelUpgradeResults.ImageAlign = ContentAlignment.MiddleLeft;
            labelUpgradeResults.Location = new Point(10, 0);
            labelUpgradeResults.Margin = new Padding(0);
            labelUpgradeResults.Name = "labelUpgradeResults";
            labelUpgradeResults.Size = new Size(759, 20);
            labelUpgradeResults.TabIndex = 0;
            labelUpgradeResults.Text = "Upgrade Results:";
            labelUpgradeResults.TextAlign = ContentAlignment.MiddleLeft;
            //
            // buttonCancel
            //
            buttonCancel.DialogResult = DialogResult.Cancel;
            buttonCancel.Dock = DockStyle.Fill;
            buttonCancel.Location = new Point(659, 0);
            buttonCancel.Margin = new Padding(0);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(110, 24);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Close";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            //
            // checkboxUpgradeReportsInSubdirectories
            //
            checkboxUpgradeReportsInSubdirectories.AutoSize = true;
            checkboxUpgradeReportsInSubdirectories.Checked = true;
            checkboxUpgradeReportsInSubdirectories.CheckState = CheckState.Checked;
            checkboxUpgradeReportsInSubdirectories.Dock = DockStyle.Left;
            checkboxUpgradeReportsInSubdirectories.ImageAlign = ContentAlignment.MiddleLeft;
            checkboxUpgradeReportsInSubdirectories.Location = new Point(122, 0);
            checkboxUpgradeReportsInSubdirectories.Margin = new Padding(2, 0, 0, 0);
            checkboxUpgradeReportsInSubdirectories.Name = "checkboxUpgradeReportsInSubdirectories";
            checkboxUpgradeReportsInSubdirectories.Size = new Size(185, 20);
            checkboxUpgradeReportsInSubdirectories.TabIndex = 0;
            checkboxUpgradeReportsInSubdirectories.Text = "Also upgrade reports in subfolders";
            checkboxUpgradeReportsInSubdirectories.UseVisualStyleBackColor = true;
            //
            // tlpMain
            //
            tlpMain.ColumnCount = 1;
            tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpMain.Controls.Add(tlpReportFolderVerbiagePanel, 0, 1);
            tlpMain.Controls.Add(tlpCompanyFolderVerbiagePanel, 0, 11);
            tlpMain.Controls.Add(tlpCompanyFolderPanel, 0, 13);
            tlpMain.Controls.Add(tlpReportDirectoryPanel, 0, 3);
            tlpMain.Controls.Add(tlpOptionsPanel1, 0, 5);
            tlpMain.Controls.Add(tlpSearchPatternPanel, 0, 7);
            tlpMain.Controls.Add(tlpSearchOptionsPattern, 0, 9);
            tlpMain.Controls.Add(tlpUpgradeResultsPanel, 0, 15);
            tlpMain.Controls.Add(tlpButtonPanel, 0, 17);
            tlpMain.Dock = DockStyle.Fill;
            tlpMain.Location = new Point(0, 0);
            tlpMain.Margin = new Padding(0);
            tlpMain.Name = "tlpMain";
            tlpMain.RowCount = 19;
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 25F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 1F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpMain.Size = new Size(779, 457);
            tlpMain.TabIndex = 0;
            //
            // tlpReportFolderVerbiagePanel
            //
            tlpReportFolderVerbiagePanel.ColumnCount = 5;
            tlpReportFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpReportFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpReportFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpReportFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tlpReportFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpReportFolderVerbiagePanel.Controls.Add(buttonHelp1, 3, 0);
            tlpReportFolderVerbiagePanel.Controls.Add(labelReportFileVerbiage, 1, 0);
            tlpReportFolderVerbiagePanel.Dock = DockStyle.Fill;
            tlpReportFolderVerbiagePanel.Location = new Point(0, 5);
            tlpReportFolderVerbiagePanel.Margin = new Padding(0);
            tlpReportFolderVerbiagePanel.Name = "tlpReportFolderVerbiagePanel";
            tlpReportFolderVerbiagePanel.RowCount = 1;
            tlpReportFolderVerbiagePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpReportFolderVerbiagePanel.Size = new Size(779, 25);
            tlpReportFolderVerbiagePanel.TabIndex = 8;
            //
            // buttonHelp1
            //
            buttonHelp1.AutoSize = true;
            buttonHelp1.Dock = DockStyle.Fill;
            buttonHelp1.FlatAppearance.BorderColor = SystemColors.Control;
            buttonHelp1.FlatAppearance.BorderSize = 0;
            buttonHelp1.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            buttonHelp1.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            buttonHelp1.FlatStyle = FlatStyle.Flat;
            buttonHelp1.Image = (Image)resources.GetObject("buttonHelp1.Image");
            buttonHelp1.Location = new Point(739, 0);
            buttonHelp1.Margin = new Padding(0);
            buttonHelp1.Name = "buttonHelp1";
            buttonHelp1.Size = new Size(30, 25);
            buttonHelp1.TabIndex = 6;
            buttonHelp1.UseVisualStyleBackColor = true;
            buttonHelp1.Click += new EventHandler(buttonHelp1_Click);
            //
            // labelReportFileVerbiage
            //
            labelReportFileVerbiage.AutoSize = true;
            labelReportFileVerbiage.Dock = DockStyle.Fill;
            labelReportFileVerbiage.ImageAlign = ContentAlignment.MiddleLeft;
            labelReportFileVerbiage.Location = new Point(10, 0);
            labelReportFileVerbiage.Margin = new Padding(0);
            labelReportFileVerbiage.Name = "labelReportFileVerbiage";
            labelReportFileVerbiage.Size = new Size(724, 25);
            labelReportFileVerbiage.TabIndex = 1;
            labelReportFileVerbiage.Text = "Select the report file or folder to upgrade, and then click [Upgrade Reports].";
            labelReportFileVerbiage.TextAlign = ContentAlignment.MiddleLeft;
            //
            // tlpCompanyFolderVerbiagePanel
            //
            tlpCompanyFolderVerbiagePanel.ColumnCount = 5;
            tlpCompanyFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpCompanyFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCompanyFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpCompanyFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 30F));
            tlpCompanyFolderVerbiagePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpCompanyFolderVerbiagePanel.Controls.Add(buttonHelp2, 3, 0);
            tlpCompanyFolderVerbiagePanel.Controls.Add(labelCompanyFolderVerbiage, 1, 0);
            tlpCompanyFolderVerbiagePanel.Dock = DockStyle.Fill;
            tlpCompanyFolderVerbiagePanel.Location = new Point(0, 139);
            tlpCompanyFolderVerbiagePanel.Margin = new Padding(0);
            tlpCompanyFolderVerbiagePanel.Name = "tlpCompanyFolderVerbiagePanel";
            tlpCompanyFolderVerbiagePanel.RowCount = 1;
            tlpCompanyFolderVerbiagePanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpCompanyFolderVerbiagePanel.Size = new Size(779, 30);
            tlpCompanyFolderVerbiagePanel.TabIndex = 7;
            //
            // buttonHelp2
            //
            buttonHelp2.AutoSize = true;
            buttonHelp2.Dock = DockStyle.Fill;
            buttonHelp2.FlatAppearance.BorderColor = SystemColors.Control;
            buttonHelp2.FlatAppearance.BorderSize = 0;
            buttonHelp2.FlatAppearance.MouseDownBackColor = SystemColors.Control;
            buttonHelp2.FlatAppearance.MouseOverBackColor = SystemColors.Control;
            buttonHelp2.FlatStyle = FlatStyle.Flat;
            buttonHelp2.Image = (Image)resources.GetObject("buttonHelp2.Image");
            buttonHelp2.Location = new Point(739, 0);
            buttonHelp2.Margin = new Padding(0);
            buttonHelp2.Name = "buttonHelp2";
            buttonHelp2.Size = new Size(30, 30);
            buttonHelp2.TabIndex = 6;
            buttonHelp2.UseVisualStyleBackColor = true;
            buttonHelp2.Click += new EventHandler(buttonHelp1_Click);
            //
            // labelCompanyFolderVerbiage
            //
            labelCompanyFolderVerbiage.AutoSize = true;
            labelCompanyFolderVerbiage.Dock = DockStyle.Fill;
            labelCompanyFolderVerbiage.ImageAlign = ContentAlignment.MiddleLeft;
            labelCompanyFolderVerbiage.Location = new Point(10, 0);
            labelCompanyFolderVerbiage.Margin = new Padding(0);
            labelCompanyFolderVerbiage.Name = "labelCompanyFolderVerbiage";
            labelCompanyFolderVerbiage.Size = new Size(724, 30);
            labelCompanyFolderVerbiage.TabIndex = 1;
            labelCompanyFolderVerbiage.Text = "Click [Upgrade Reports] to upgrade the report designs and task journals for the following company:";
            labelCompanyFolderVerbiage.TextAlign = ContentAlignment.MiddleLeft;
            //
            // tlpCompanyFolderPanel
            //
            tlpCompanyFolderPanel.ColumnCount = 5;
            tlpCompanyFolderPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            tlpCompanyFolderPanel.ColumnStyles.Add(new ColumnStyle());
            tlpCompanyFolderPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            tlpCompanyFolderPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpCompanyFolderPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpCompanyFolderPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpCompanyFolderPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpCompanyFolderPanel.Controls.Add(labelCompanyName, 1, 0);
            tlpCompanyFolderPanel.Controls.Add(textboxCompanyName, 3, 0);
            tlpCompanyFolderPanel.Dock = DockStyle.Fill;
            tlpCompanyFolderPanel.Location = new Point(0, 174);
            tlpCompanyFolderPanel.Margin = new Padding(0);
            tlpCompanyFolderPanel.Name = "tlpCompanyFolderPanel";
            tlpCompanyFolderPanel.RowCount = 1;
            tlpCompanyFolderPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpCompanyFolderPanel.Size = new Size(779, 20);
            tlpCompanyFolderPanel.TabIndex = 6;
            //
            // labelCompanyName
            //
            labelCompanyName.AutoSize = true;
            labelCompanyName.Dock = DockStyle.Right;
            labelCompanyName.ImageAlign = ContentAlignment.MiddleLeft;
            labelCompanyName.Location = new Point(11, 0);
            labelCompanyName.Name = "labelCompanyName";
            labelCompanyName.Size = new Size(83, 20);
            labelCompanyName.TabIndex = 0;
            labelCompanyName.Text = "Company name:";
            labelCompanyName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // textboxCompanyName
            //
            textboxCompanyName.Dock = DockStyle.Fill;
            textboxCompanyName.Enabled = false;
            textboxCompanyName.Location = new Point(100, 0);
            textboxCompanyName.Margin = new Padding(0);
            textboxCompanyName.Name = "textboxCompanyName";
            textboxCompanyName.Size = new Size(669, 20);
            textboxCompanyName.TabIndex = 1;
            //
            // tlpReportDirectoryPanel
            //
            tlpReportDirectoryPanel.ColumnCount = 9;
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle());
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 25F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpReportDirectoryPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            tlpReportDirectoryPanel.Controls.Add(labelReportDirectory, 1, 0);
            tlpReportDirectoryPanel.Controls.Add(textboxReportDirectory, 3, 0);
            tlpReportDirectoryPanel.Controls.Add(buttonReportFilenameBrowse, 5, 0);
            tlpReportDirectoryPanel.Controls.Add(buttonReportDirectoryBrowse, 7, 0);
            tlpReportDirectoryPanel.Dock = DockStyle.Fill;
            tlpReportDirectoryPanel.Location = new Point(0, 31);
            tlpReportDirectoryPanel.Margin = new Padding(0);
            tlpReportDirectoryPanel.Name = "tlpReportDirectoryPanel";
            tlpReportDirectoryPanel.RowCount = 1;
            tlpReportDirectoryPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpReportDirectoryPanel.Size = new Size(779, 28);
            tlpReportDirectoryPanel.TabIndex = 0;
            //
            // labelReportDirectory
            //
            labelReportDirectory.Dock = DockStyle.Right;
            labelReportDirectory.ImageAlign = ContentAlignment.MiddleRight;
            labelReportDirectory.Location = new Point(11, 0);
            labelReportDirectory.Name = "labelReportDirectory";
            labelReportDirectory.Padding = new Padding(0, 0, 0, 3);
            labelReportDirectory.Size = new Size(105, 28);
            labelReportDirectory.TabIndex = 0;
            labelReportDirectory.Text = "Report File or Folder:";
            labelReportDirectory.TextAlign = ContentAlignment.BottomRight;
            //
            // textboxReportDirectory
            //
            textboxReportDirectory.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textboxReportDirectory.Location = new Point(122, 8);
            textboxReportDirectory.Margin = new Padding(0);
            textboxReportDirectory.Name = "textboxReportDirectory";
            textboxReportDirectory.Size = new Size(591, 20);
            textboxReportDirectory.TabIndex = 1;
            //
            // buttonReportFilenameBrowse
            //
            buttonReportFilenameBrowse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonReportFilenameBrowse.Location = new Point(716, 8);
            buttonReportFilenameBrowse.Margin = new Padding(0);
            buttonReportFilenameBrowse.Name = "buttonReportFilenameBrowse";
            buttonReportFilenameBrowse.Padding = new Padding(1, 0, 0, 0);
            buttonReportFilenameBrowse.Size = new Size(25, 20);
            buttonReportFilenameBrowse.TabIndex = 2;
            buttonReportFilenameBrowse.Text = "...";
            buttonReportFilenameBrowse.UseVisualStyleBackColor = true;
            buttonReportFilenameBrowse.Click += new EventHandler(buttonReportFilenameBrowse_Click);
            //
            // buttonReportDirectoryBrowse
            //
            buttonReportDirectoryBrowse.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonReportDirectoryBrowse.Image = (Image)resources.GetObject("buttonReportDirectoryBrowse.Image");
            buttonReportDirectoryBrowse.Location = new Point(744, 8);
            buttonReportDirectoryBrowse.Margin = new Padding(0);
            buttonReportDirectoryBrowse.Name = "buttonReportDirectoryBrowse";
            buttonReportDirectoryBrowse.Padding = new Padding(1, 0, 0, 0);
            buttonReportDirectoryBrowse.Size = new Size(25, 20);
            buttonReportDirectoryBrowse.TabIndex = 3;
            buttonReportDirectoryBrowse.UseVisualStyleBackColor = true;
            buttonReportDirectoryBrowse.Click += new EventHandler(buttonReportDirectoryBrowse_Click);
            //
            // tlpOptionsPanel1
            //
            tlpOptionsPanel1.ColumnCount = 6;
            tlpOptionsPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpOptionsPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 210F));
            tlpOptionsPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpOptionsPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            tlpOptionsPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpOptionsPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 437F));
            tlpOptionsPanel1.Controls.Add(checkboxUpgradeReportsInSubdirectories, 1, 0);
            tlpOptionsPanel1.Controls.Add(checkboxOverwriteReportFiles, 3, 0);
            tlpOptionsPanel1.Dock = DockStyle.Fill;
            tlpOptionsPanel1.Location = new Point(0, 64);
            tlpOptionsPanel1.Margin = new Padding(0);
            tlpOptionsPanel1.Name = "tlpOptionsPanel1";
            tlpOptionsPanel1.RowCount = 1;
            tlpOptionsPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpOptionsPanel1.Size = new Size(779, 20);
            tlpOptionsPanel1.TabIndex = 1;
            //
            // checkboxOverwriteReportFiles
            //
            checkboxOverwriteReportFiles.AutoSize = true;
            checkboxOverwriteReportFiles.Checked = true;
            checkboxOverwriteReportFiles.CheckState = CheckState.Checked;
            checkboxOverwriteReportFiles.Dock = DockStyle.Left;
            checkboxOverwriteReportFiles.ImageAlign = ContentAlignment.MiddleLeft;
            checkboxOverwriteReportFiles.Location = new Point(335, 0);
            checkboxOverwriteReportFiles.Margin = new Padding(0);
            checkboxOverwriteReportFiles.Name = "checkboxOverwriteReportFiles";
            checkboxOverwriteReportFiles.Size = new Size(122, 20);
            checkboxOverwriteReportFiles.TabIndex = 1;
            checkboxOverwriteReportFiles.Text = "Overwrite report files";
            checkboxOverwriteReportFiles.UseVisualStyleBackColor = true;
            checkboxOverwriteReportFiles.Visible = false;
            //
            // tlpSearchPatternPanel
            //
            tlpSearchPatternPanel.ColumnCount = 5;
            tlpSearchPatternPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 8F));
            tlpSearchPatternPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tlpSearchPatternPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 3F));
            tlpSearchPatternPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSearchPatternPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpSearchPatternPanel.Controls.Add(labelSearchPattern, 1, 0);
            tlpSearchPatternPanel.Controls.Add(textboxSearchPattern, 3, 0);
            tlpSearchPatternPanel.Dock = DockStyle.Fill;
            tlpSearchPatternPanel.Location = new Point(0, 89);
            tlpSearchPatternPanel.Margin = new Padding(0);
            tlpSearchPatternPanel.Name = "tlpSearchPatternPanel";
            tlpSearchPatternPanel.RowCount = 1;
            tlpSearchPatternPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSearchPatternPanel.Size = new Size(779, 20);
            tlpSearchPatternPanel.TabIndex = 2;
            //
            // labelSearchPattern
            //
            labelSearchPattern.AutoSize = true;
            labelSearchPattern.Dock = DockStyle.Right;
            labelSearchPattern.ImageAlign = ContentAlignment.MiddleRight;
            labelSearchPattern.Location = new Point(34, 0);
            labelSearchPattern.Name = "labelSearchPattern";
            labelSearchPattern.Size = new Size(81, 20);
            labelSearchPattern.TabIndex = 0;
            labelSearchPattern.Text = "Search Pattern:";
            labelSearchPattern.TextAlign = ContentAlignment.MiddleRight;
            //
            // textboxSearchPattern
            //
            textboxSearchPattern.Dock = DockStyle.Fill;
            textboxSearchPattern.Location = new Point(121, 0);
            textboxSearchPattern.Margin = new Padding(0);
            textboxSearchPattern.Name = "textboxSearchPattern";
            textboxSearchPattern.Size = new Size(648, 20);
            textboxSearchPattern.TabIndex = 1;
            //
            // tlpSearchOptionsPattern
            //
            tlpSearchOptionsPattern.ColumnCount = 6;
            tlpSearchOptionsPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 120F));
            tlpSearchOptionsPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 210F));
            tlpSearchOptionsPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpSearchOptionsPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            tlpSearchOptionsPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpSearchOptionsPattern.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 437F));
            tlpSearchOptionsPattern.Controls.Add(checkboxIgnoreCase, 1, 0);
            tlpSearchOptionsPattern.Dock = DockStyle.Fill;
            tlpSearchOptionsPattern.Location = new Point(0, 114);
            tlpSearchOptionsPattern.Margin = new Padding(0);
            tlpSearchOptionsPattern.Name = "tlpSearchOptionsPattern";
            tlpSearchOptionsPattern.RowCount = 1;
            tlpSearchOptionsPattern.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpSearchOptionsPattern.Size = new Size(779, 20);
            tlpSearchOptionsPattern.TabIndex = 3;
            //
            // checkboxIgnoreCase
            //
            checkboxIgnoreCase.AutoSize = true;
            checkboxIgnoreCase.Checked = true;
            checkboxIgnoreCase.CheckState = CheckState.Checked;
            checkboxIgnoreCase.Dock = DockStyle.Left;
            checkboxIgnoreCase.ImageAlign = ContentAlignment.MiddleLeft;
            checkboxIgnoreCase.Location = new Point(122, 0);
            checkboxIgnoreCase.Margin = new Padding(2, 0, 0, 0);
            checkboxIgnoreCase.Name = "checkboxIgnoreCase";
            checkboxIgnoreCase.Size = new Size(82, 20);
            checkboxIgnoreCase.TabIndex = 0;
            checkboxIgnoreCase.Text = "Ignore case";
            checkboxIgnoreCase.UseVisualStyleBackColor = true;
            //
            // tlpUpgradeResultsPanel
            //
            tlpUpgradeResultsPanel.ColumnCount = 3;
            tlpUpgradeResultsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpUpgradeResultsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpUpgradeResultsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpUpgradeResultsPanel.Controls.Add(labelUpgradeResults, 1, 0);
            tlpUpgradeResultsPanel.Controls.Add(richtextboxResults, 1, 2);
            tlpUpgradeResultsPanel.Dock = DockStyle.Fill;
            tlpUpgradeResultsPanel.Location = new Point(0, 199);
            tlpUpgradeResultsPanel.Margin = new Padding(0);
            tlpUpgradeResultsPanel.Name = "tlpUpgradeResultsPanel";
            tlpUpgradeResultsPanel.RowCount = 3;
            tlpUpgradeResultsPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpUpgradeResultsPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 5F));
            tlpUpgradeResultsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpUpgradeResultsPanel.Size = new Size(779, 224);
            tlpUpgradeResultsPanel.TabIndex = 4;
            //
            // richtextboxResults
            //
            richtextboxResults.Dock = DockStyle.Fill;
            richtextboxResults.Location = new Point(10, 25);
            richtextboxResults.Margin = new Padding(0);
            richtextboxResults.Name = "richtextboxResults";
            richtextboxResults.Size = new Size(759, 199);
            richtextboxResults.TabIndex = 1;
            richtextboxResults.Text = "";
            richtextboxResults.ReadOnlyChanged += new EventHandler(richtextboxResults_ReadOnlyChanged);
            //
            // tlpButtonPanel
            //
            tlpButtonPanel.ColumnCount = 11;
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 5F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 110F));
            tlpButtonPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            tlpButtonPanel.Controls.Add(buttonSearchReports, 3, 0);
            tlpButtonPanel.Controls.Add(buttonCheckReports, 5, 0);
            tlpButtonPanel.Controls.Add(buttonUpgradeReports, 7, 0);
            tlpButtonPanel.Controls.Add(buttonCancel, 9, 0);
            tlpButtonPanel.Controls.Add(labelStatus, 1, 0);
            tlpButtonPanel.Dock = DockStyle.Fill;
            tlpButtonPanel.Location = new Point(0, 428);
            tlpButtonPanel.Margin = new Padding(0);
            tlpButtonPanel.Name = "tlpButtonPanel";
            tlpButtonPanel.RowCount = 1;
            tlpButtonPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlpButtonPanel.Size = new Size(779, 24);
            tlpButtonPanel.TabIndex = 5;
            //
            // buttonSearchReports
            //
            buttonSearchReports.Dock = DockStyle.Fill;
            buttonSearchReports.Location = new Point(314, 0);
            buttonSearchReports.Margin = new Padding(0);
            buttonSearchReports.Name = "buttonSearchReports";
            buttonSearchReports.Size = new Size(110, 24);
            buttonSearchReports.TabIndex = 1;
            buttonSearchReports.Text = "Search Reports";
            buttonSearchReports.UseVisualStyleBackColor = true;
            buttonSearchReports.Visible = false;
            buttonSearchReports.Click += new EventHandler(buttonSearchReports_Click);
            //
            // buttonCheckReports
            //
            buttonCheckReports.Dock = DockStyle.Fill;
            buttonCheckReports.Location = new Point(429, 0);
            buttonCheckReports.Margin = new Padding(0);
            buttonCheckReports.Name = "buttonCheckReports";
            buttonCheckReports.Size = new Size(110, 24);
            buttonCheckReports.TabIndex = 2;
            buttonCheckReports.Text = "Check Reports";
            buttonCheckReports.UseVisualStyleBackColor = true;
            buttonCheckReports.Visible = false;
            buttonCheckReports.Click += new EventHandler(buttonCheckReports_Click);
            //
            // buttonUpgradeReports
            //
            buttonUpgradeReports.Dock = DockStyle.Fill;
            buttonUpgradeReports.Location = new Point(544, 0);
            buttonUpgradeReports.Margin = new Padding(0);
            buttonUpgradeReports.Name = "buttonUpgradeReports";
            buttonUpgradeReports.Size = new Size(110, 24);
            buttonUpgradeReports.TabIndex = 3;
            buttonUpgradeReports.Text = "Upgrade Reports";
            buttonUpgradeReports.UseVisualStyleBackColor = true;
            buttonUpgradeReports.Click += new EventHandler(buttonUpgradeReports_Click);
            //
            // labelStatus
            //
            labelStatus.AutoSize = true;
            labelStatus.Dock = DockStyle.Fill;
            labelStatus.Location = new Point(10, 0);
            labelStatus.Margin = new Padding(0);
            labelStatus.Name = "labelStatus";
            labelStatus.Size = new Size(299, 24);
            labelStatus.TabIndex = 0;
            labelStatus.Text = "Ready.";
            labelStatus.TextAlign = ContentAlignment.MiddleLeft;
            //
            // UpgradeForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(779, 457);
            this.Controls.Add(tlpMain);
            this.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.MinimumSize = new Size(600, 400);
            this.Name = "UpgradeForm";
            this.Text = "Upgrade Crystal Reports";
            this.FormClosing += new FormClosingEventHandler(UpgradeForm_FormClosing);
            this.Load += new EventHandler(UpgradeForm_Load);
            tlpMain.ResumeLayout(false);
            tlpReportFolderVerbiagePanel.ResumeLayout(false);
            tlpReportFolderVerbiagePanel.PerformLayout();
            tlpCompanyFolderVerbiagePanel.ResumeLayout(false);
            tlpCompanyFolderVerbiagePanel.PerformLayout();
            tlpCompanyFolderPanel.ResumeLayout(false);
            tlpCompanyFolderPanel.PerformLayout();
            tlpReportDirectoryPanel.ResumeLayout(false);
            tlpReportDirectoryPanel.PerformLayout();
            tlpOptionsPanel1.ResumeLayout(false);
            tlpOptionsPanel1.PerformLayout();
            tlpSearchPatternPanel.ResumeLayout(false);
            tlpSearchPatternPanel.PerformLayout();
            tlpSearchOptionsPattern.ResumeLayout(false);
            tlpSearchOptionsPattern.PerformLayout();
            tlpUpgradeResultsPanel.ResumeLayout(false);
            tlpUpgradeResultsPanel.PerformLayout();
            tlpButtonPanel.ResumeLayout(false);
            tlpButtonPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        #region UpgradeForm Events
        /// <summary>
        /// The controls are built first because ParseCommandLine reads and writes properties backed
        /// by them. A silent upgrade can start from inside this constructor, before the form is
        /// ever shown.
        /// </summary>
        public UpgradeForm(string[] commandLine)
        {
            InitializeComponent();
            SetUpContextMenuItems();
            SetTooltips();

            // Created before ParseCommandLine because the silent-upgrade path reads
            // _log.SilentMode.
            _log = new RichTextBoxLog(richtextboxResults, false);

            // A true result means the command line already acted: it started a silent upgrade or
            // showed usage. In that case the saved settings are not loaded into the controls.
            if (!ParseCommandLine(commandLine, out MaxThreads))
            {
                GetRegistrySettings();
                // The default applies only when the registry gave no path. For example, with
                // nothing saved, the accounting reports folder is used, and it is cleared again if
                // that folder does not exist on disk.
                if (ReportDirectory == "")
                {
                    ReportDirectory = Paths.AccountingPaths.ReportsFolder;
                    if (!string.IsNullOrEmpty(ReportDirectory) && !Directory.Exists(ReportDirectory))
                    {
                        ReportDirectory = "";
                    }
                }
            }

            uiUpdateTimer = null;
        }
        /// <summary>
        /// One-shot completion hook. StartCheckCrystalReports or StartSilentUpgradeCrystalReports
        /// attach a handler before their run, and OnTick invokes it and then sets it to null, so a
        /// later ordinary run does not repeat the finish step.
        /// </summary>
        private delegate void UpgradeCompletedEventHandler();
        private event UpgradeCompletedEventHandler UpgradeCompleted;

        /// <summary>
        /// Builds the results box's right-click menu with two items, Copy and Save. Both act on the
        /// whole rich text box.
        /// </summary>
        private void SetUpContextMenuItems()
        {
            ResultsTextboxContextMenuStrip = new ContextMenuStrip();

            ToolStripMenuItem copyMenuItem = new ToolStripMenuItem();
            copyMenuItem.Name = "Copy Menu Items";
            copyMenuItem.Text = "&Copy";
            copyMenuItem.Click += new EventHandler(ResultsTextboxContextMenu_Copy_Click);
            ResultsTextboxContextMenuStrip.Items.Add(copyMenuItem);

            ToolStripMenuItem saveMenuItem = new ToolStripMenuItem();
            saveMenuItem.Name = "Save Menu Items";
            saveMenuItem.Text = "&Save contents to file...";
            saveMenuItem.Click += new EventHandler(ResultsTextboxContextMenu_Save_Click);
            ResultsTextboxContextMenuStrip.Items.Add(saveMenuItem);

            richtextboxResults.ContextMenuStrip = ResultsTextboxContextMenuStrip;
        }
        /// <summary>
        /// Tooltips tell apart the two browse buttons, one of which shows only "..." and the other
        /// only an image.
        /// </summary>
        private void SetTooltips()
        {
            tooltipReportFilenameBrowse.SetToolTip(buttonReportFilenameBrowse, "Select file");
            tooltipReportDirectoryBrowse.SetToolTip(buttonReportDirectoryBrowse, "Select folder");
        }
        /// <summary>
        /// Silent runs skip the mode dialog entirely. Cancelling the mode dialog, or failing login
        /// in company-folder mode, closes the form and exits the application.
        /// </summary>
        private void UpgradeForm_Load(object sender, EventArgs e)
        {
            if (SilentUpgrade)
            {
                return;
            }

            SelectModeForm selectModeForm = new SelectModeForm();
            if (selectModeForm.ShowDialog() == DialogResult.OK)
            {
                Mode = selectModeForm.Mode;
                if (Mode == SelectModeForm.ModeOfOperation.CompanyFolder)
                {
                    if (LogInAndSelectDataFolder())
                    {
                        EnableCompanyFolderMode();
                        return;
                    }
                    Close();
                    Application.Exit();
                    return;
                }

                tlpCompanyFolderPanel.Visible = false;
                tlpCompanyFolderVerbiagePanel.Visible = false;
                // Rows 10–13 are the spacer, company instructions, spacer and company name rows.
                // Giving them zero height lets the results area take the freed space.
                tlpMain.RowStyles[10] = new RowStyle(SizeType.Absolute, 0);
                tlpMain.RowStyles[11] = new RowStyle(SizeType.Absolute, 0);
                tlpMain.RowStyles[12] = new RowStyle(SizeType.Absolute, 0);
                tlpMain.RowStyles[13] = new RowStyle(SizeType.Absolute, 0);
                return;
            }

            Close();
            Application.Exit();
        }
        /// <summary>
        /// Resolves the help page address and opens it with the default handler. Any failure to
        /// launch is ignored. Both help buttons are wired to this method.
        /// </summary>
        private void buttonHelp1_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start(Paths.ResolveUrl("tspath://help/upgrade_Crystal_Reports.htm"));
            }
            catch
            {
            }
        }
        /// <summary>
        /// Settings are saved only for interactive sessions, so a silent run's command-line path
        /// never replaces the remembered one. All upgrade proxies are shut down on close.
        /// </summary>
        private void UpgradeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            IsFormClosing = true;
            if (!SilentUpgrade)
            {
                SaveRegistrySettings();
            }
            ProxyManager.ShutDownAllProxies(false);
        }

        #endregion UpgradeForm Events

        #region Convenience Properties
        private bool IsFormClosing { get; set; }
        private bool DisplaySuccesses { get; set; }
        private bool DisplayFinalSuccessfulCount { get; set; }
        /// <summary>
        /// True only when the path names an existing file. A folder path, or any path that does not
        /// exist, gives false, and callers then treat the path as a directory.
        /// </summary>
        private bool FilenameSpecified { get { return File.Exists(ReportDirectory); } }
        /// <summary>
        /// The advanced-features flag is just the visibility of the overwrite checkbox, which the
        /// /a switch reveals.
        /// </summary>
        private bool EnableAdvancedFeatures
        {
            get { return checkboxOverwriteReportFiles.Visible; }
            set { checkboxOverwriteReportFiles.Visible = value; }
        }
        /// <summary>
        /// Turning searching on restores rows 6–9 to heights 5, 20, 5 and 20. Turning it off sets
        /// them to zero and hides the search controls and button as well.
        /// </summary>
        private bool EnableSearching
        {
            set
            {
                if (value)
                {
                    tlpMain.RowStyles[6] = new RowStyle(SizeType.Absolute, 5);
                    tlpMain.RowStyles[7] = new RowStyle(SizeType.Absolute, 20);
                    tlpMain.RowStyles[8] = new RowStyle(SizeType.Absolute, 5);
                    tlpMain.RowStyles[9] = new RowStyle(SizeType.Absolute, 20);
                }
                else
                {
                    tlpMain.RowStyles[6] = new RowStyle(SizeType.Absolute, 0);
                    tlpMain.RowStyles[7] = new RowStyle(SizeType.Absolute, 0);
                    tlpMain.RowStyles[8] = new RowStyle(SizeType.Absolute, 0);
                    tlpMain.RowStyles[9] = new RowStyle(SizeType.Absolute, 0);
                }
                labelSearchPattern.Visible = value;
                textboxSearchPattern.Visible = value;
                checkboxIgnoreCase.Visible = value;
                buttonSearchReports.Visible = value;
            }
        }
        /// <summary>
        /// Backed by the Check Reports button's visibility, which the /c switch turns on.
        /// </summary>
        private bool EnableCheckReports
        {
            get { return buttonCheckReports.Visible; }
            set { buttonCheckReports.Visible = value; }
        }
        private bool SilentUpgrade { get; set; }
        private bool UpgradeReportsInSubdirectories
        {
            get { return checkboxUpgradeReportsInSubdirectories.Checked; }
        }
        /// <summary>
        /// Passed to every upgrader call. It defaults to checked, a check run forces it off, and a
        /// silent run forces it on.
        /// </summary>
        private bool OverwriteReportFiles
        {
            get { return checkboxOverwriteReportFiles.Checked; }
            set { checkboxOverwriteReportFiles.Checked = value; }
        }
        /// <summary>
        /// Holds either a single report file path or a folder path. FilenameSpecified tells the two
        /// apart.
        /// </summary>
        private string ReportDirectory
        {
            get { return textboxReportDirectory.Text; }
            set { textboxReportDirectory.Text = value; }
        }
        private string SearchPattern
        {
            get { return textboxSearchPattern.Text; }
            set { textboxSearchPattern.Text = value; }
        }
        private bool IgnoreCase
        {
            get { return checkboxIgnoreCase.Checked; }
            set { checkboxIgnoreCase.Checked = value; }
        }
        /// <summary>
        /// Update repaints the label at once, because searching runs synchronously on the UI thread
        /// and the label would otherwise not redraw until the search ends.
        /// </summary>
        private string StatusText
        {
            set
            {
                labelStatus.Text = value;
                labelStatus.Update();
            }
        }
        private ContextMenuStrip ResultsTextboxContextMenuStrip { get; set; }
        private bool IsSecurityEnabled { get; set; }
        private SelectModeForm.ModeOfOperation Mode { get; set; }
        private string ReportFileLocation { get; set; }
        private bool UpgradeEnvironmentInitialized { get; set; }
        #endregion Convenience Properties

        /// <summary>
        /// The /a, /c, /s and /? switches only match when the whole argument is exactly that text.
        /// The /t= switch is found anywhere in an argument, and only its first occurrence counts.
        /// The return value is true whenever /u or /? was handled.
        /// </summary>
        private bool ParseCommandLine(string[] commandLine, out int max)
        {
            EnableAdvancedFeatures = commandLine.Contains("/a");
            EnableCheckReports = commandLine.Contains("/c");
            EnableSearching = commandLine.Contains("/s");

            max = Environment.ProcessorCount * 2;
            foreach (string strArgument in commandLine)
            {
                int nIndex = strArgument.IndexOf("/t=", StringComparison.OrdinalIgnoreCase);
                if (nIndex >= 0)
                {
                    // Finds the length of the number after "/t=". For the argument "/t=8", nIndex
                    // is 0 and there is no space, so nLength = 4 - 3 = 1 and "8" is parsed.
                    int nLength = strArgument.Substring(nIndex + 3).IndexOf(' ');
                    if (nLength < 0)
                    {
                        nLength = strArgument.Length - 3;
                    }
                    if (nLength > 0)
                    {
                        int.TryParse(strArgument.Substring(nIndex + 3, nLength), out max);
                    }
                    // Clamps the thread count: "/t=0" gives 1 and "/t=200" gives 99. An
                    // unparseable value such as "/t=x" makes TryParse yield 0, which also becomes
                    // 1.
                    if (max <= 0)
                    {
                        max = 1;
                    }
                    else if (max > 99)
                    {
                        max = 99;
                    }
                    break;
                }
            }

            // Matching is by prefix and is case-sensitive. Only the first /u argument is used.
            IEnumerable<string> upgradeArguments = commandLine.Where(p => p.StartsWith("/u"));
            SilentUpgrade = upgradeArguments.Count() != 0;
            if (SilentUpgrade)
            {
                // The path follows "/u" with surrounding quotes removed. For example,
                // /u"C:\Reports" becomes C:\Reports.
                ReportDirectory = upgradeArguments.First().Substring(2).TrimStart('"').TrimEnd('"');
                if (string.IsNullOrEmpty(ReportDirectory))
                {
                    using (UsageForm usageForm = new UsageForm())
                    {
                        usageForm.ShowDialog();
                    }
                    Close();
                    return true;
                }
                // Starts the run from within the constructor. The timer then drives it after the
                // message loop starts.
                StartSilentUpgradeCrystalReports();
                return true;
            }

            if (commandLine.Contains("/?"))
            {
                using (UsageForm usageForm = new UsageForm())
                {
                    usageForm.ShowDialog();
                }
                Close();
                return true;
            }

            return false;
        }
        /// <summary>
        /// A file path is taken as is. A folder is listed either recursively or at the top level
        /// only, depending on the subfolder checkbox. Only names ending in .rpt, .crs or .crx, in
        /// any letter case, are kept, so a chosen file with some other extension gives an empty
        /// list. Exceptions from listing the directory propagate to the caller.
        /// </summary>
        private List<string> GetReportFilenames()
        {
            string[] filenames;
            if (FilenameSpecified)
            {
                filenames = new string[] { ReportDirectory };
            }
            else
            {
                filenames = Directory.GetFiles(ReportDirectory, "*", UpgradeReportsInSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
            }

            List<string> listReportFilenames = new List<string>();
            foreach (string strFilename in filenames)
            {
                if (strFilename.ToLower().EndsWith(".rpt") || strFilename.ToLower().EndsWith(".crs") || strFilename.ToLower().EndsWith(".crx"))
                {
                    listReportFilenames.Add(strFilename);
                }
            }
            return listReportFilenames;
        }
        /// <summary>
        /// Opens the control data file, takes the DataPath of the first file location whose
        /// abbreviation is RPT in any case, and closes the file. ReportFileLocation stays empty
        /// when no such entry exists.
        /// </summary>
        private void GetReportFileLocation()
        {
            ReportFileLocation = string.Empty;
            FileOpenerUtility fileOpener = new FileOpenerUtility(CompanyDataFolder, UserName, Password);
            short nFileNumber = fileOpener.OpenDataFile("ts", "ctl");
            CTLRepository ctlRepository = new CTLRepository();
            ctlRepository.OpenSession(CompanyDataFolder, nFileNumber);
            foreach (IControlFileLocations fileLocation in ctlRepository.GetFileLocations().ToList())
            {
                if (fileLocation.FileAbbreviation.ToUpper().Equals("RPT"))
                {
                    ReportFileLocation = fileLocation.DataPath;
                    break;
                }
            }
            fileOpener.CloseDataFile(nFileNumber);
        }
        /// <summary>
        /// Runs synchronously on the UI thread. It counts reports with at least one hit and the
        /// total number of hits. For example, hit counts of 2, 0 and 5 in three files report 7
        /// items in 2 reports. Any exception ends the search and is written to the log.
        /// </summary>
        private void SearchCrystalReports()
        {
            try
            {
                _log.ClearLog();
                if (FilenameSpecified)
                {
                    _log.WriteLine(string.Format("Searching report '{0}' for '{1}' pattern...", ReportDirectory, SearchPattern), true, Color.Black);
                }
                else
                {
                    _log.WriteLine(string.Format("Searching reports in '{0}'{1} for '{2}' pattern...", ReportDirectory, UpgradeReportsInSubdirectories ? " and subfolders" : "", SearchPattern), true, Color.Black);
                }

                List<string> listReportFilenames = GetReportFilenames();
                int nFileIndex = 0;
                int nNumberReportsFound = 0;
                int nNumberItemsFound = 0;
                foreach (string strReportFilename in listReportFilenames)
                {
                    // The percentage uses the index before it is incremented. With 4 files the
                    // status shows 0.0%, 25.0%, 50.0% and 75.0%, and never 100%.
                    StatusText = string.Format("Searching file {0} of {1} ({2:0.0%}):  {3}...", nFileIndex + 1, listReportFilenames.Count, (float)nFileIndex / (float)listReportFilenames.Count, strReportFilename);
                    int nNumberFound = new CrystalReportSearcher(_log).SearchCrystalReport(strReportFilename, SearchPattern, IgnoreCase);
                    if (nNumberFound > 0)
                    {
                        nNumberReportsFound++;
                        nNumberItemsFound += nNumberFound;
                    }
                    nFileIndex++;
                }
                StatusText = "";
                _log.WriteLine(string.Format("Search completed; {0} items found containing search pattern in {1} reports.", nNumberItemsFound, nNumberReportsFound));
            }
            catch (Exception ex)
            {
                _log.WriteLine(string.Format("Exception error encountered:  '{0}'", ex.Message), true, Color.Red);
            }
        }
        /// <summary>
        /// Runs the same upgrade pipeline as a real upgrade, but with overwriting forced off and
        /// the log in silent mode. The summary is written afterwards by FinishCheckCrystalReports.
        /// </summary>
        private void StartCheckCrystalReports()
        {
            _log.ClearLog();
            if (FilenameSpecified)
            {
                _log.WriteLine(string.Format("Checking report '{0}'...", ReportDirectory), true, Color.Black);
            }
            else
            {
                _log.WriteLine(string.Format("Checking reports in '{0}'{1}...", ReportDirectory, UpgradeReportsInSubdirectories ? " and subfolders" : ""), true, Color.Black);
            }

            List<string> listReportFilenames;
            try
            {
                listReportFilenames = GetReportFilenames();
            }
            catch (Exception ex)
            {
                _log.WriteLine(string.Format("Exception error encountered:  '{0}'", ex.Message), true, Color.Red);
                return;
            }
            // Saves the overwrite choice so FinishCheckCrystalReports can restore it after the
            // forced false value.
            _bOldOverwriteReportFiles = OverwriteReportFiles;
            OverwriteReportFiles = false;
            _log.SilentMode = true;
            buttonCheckReports.Enabled = false;
            // Attached before the run starts, because OnTick invokes the handler as soon as the
            // queue drains and then detaches it.
            UpgradeCompleted += FinishCheckCrystalReports;
            UpgradeCrystalReports(listReportFilenames, 5, true, true, false);
        }
        /// <summary>
        /// Restores the settings changed by StartCheckCrystalReports, then writes four sections
        /// built from _statistics: successes, load failures, save failures and internal errors,
        /// followed by a grand total.
        /// </summary>
        private void FinishCheckCrystalReports()
        {
            OverwriteReportFiles = _bOldOverwriteReportFiles;
            _log.SilentMode = false;
            buttonCheckReports.Enabled = true;

            StatusText = "Generating data for successful reports...";
            _log.WriteLine("");
            _log.WriteLine("Reports that successfully load and save:", true, Color.Black);
            _log.IndentLevel++;
            foreach (string strReportFilename in _statistics.SuccessfulReportFilenames)
            {
                // Counts the formula-change entries recorded for this report. A count of zero
                // prints the name alone.
                int nNumberFormulaFixes = _statistics.FormulaChangeEntries.Count(p => p.ReportFilename == strReportFilename);
                if (nNumberFormulaFixes == 0)
                {
                    _log.WriteLine(string.Format("'{0}'", strReportFilename), false, Color.Green);
                }
                else
                {
                    // The plural depends on the count: 1 prints "requires 1 formula fix" and 3
                    // prints "requires 3 formula fixes".
                    _log.WriteLine(string.Format("'{0}' requires {1} formula fix{2}", strReportFilename, nNumberFormulaFixes, nNumberFormulaFixes > 1 ? "es" : ""), true, Color.Green);
                }
            }
            _log.IndentLevel--;
            _log.WriteLine(string.Format("Total:  {0}", _statistics.SuccessfulReportFilenames.Count), true, Color.Black);
            _log.WriteLine(string.Format("Number reports requiring formula fixes:  {0}", _statistics.FormulaChangeEntries.Select(p => p.ReportFilename).Distinct().Count()), true, Color.Black);

            StatusText = "Generating data for (CR) reports that failed to load...";
            _log.WriteLine("");
            _log.WriteLine("Reports that failed to load and have '(CR)' in filename:", true, Color.Black);
            // Load failures are listed only for reports whose name contains "(CR)". The query is
            // deferred, so both the loop and Count() evaluate it again.
            IEnumerable<string> loadFailures = _statistics.ExceptionEntries
                .Where(p => p.LoadingReport && p.ReportFilename.Contains("(CR)"))
                .OrderBy(p => p.ReportFilename)
                .Select(p => p.ReportFilename);
            _log.IndentLevel++;
            foreach (string strReportFilename in loadFailures)
            {
                _log.WriteLine(string.Format("'{0}'", strReportFilename), false, Color.Red);
            }
            _log.IndentLevel--;
            _log.WriteLine(string.Format("Total:  {0}", loadFailures.Count()), true, Color.Black);

            StatusText = "Generating data for reports that failed to save...";
            _log.WriteLine("");
            _log.WriteLine("Reports that failed to save:", true, Color.Black);
            IOrderedEnumerable<CrystalReportsStatisticsExceptionEntry> saveFailures = _statistics.ExceptionEntries
                .Where(p => p.SavingReport)
                .OrderBy(p => p.ReportFilename);
            _log.IndentLevel++;
            foreach (CrystalReportsStatisticsExceptionEntry entry in saveFailures)
            {
                _log.WriteLine(string.Format("'{0}':  {1}", entry.ReportFilename, entry.RawExceptionMessage), false, Color.Red);
            }
            _log.IndentLevel--;
            _log.WriteLine(string.Format("Total:  {0}", saveFailures.Count()), true, Color.Black);

            StatusText = "Generating data for reports with internal error...";
            _log.WriteLine("");
            _log.WriteLine("Reports that encountered internal error:", true, Color.Black);
            // An internal error is an exception entry that was raised neither while loading nor
            // while saving.
            IOrderedEnumerable<CrystalReportsStatisticsExceptionEntry> internalErrors = _statistics.ExceptionEntries
                .Where(p => !p.LoadingReport && !p.SavingReport)
                .OrderBy(p => p.ReportFilename);
            _log.IndentLevel++;
            foreach (CrystalReportsStatisticsExceptionEntry entry in internalErrors)
            {
                _log.WriteLine(string.Format("'{0}':  {1}", entry.ReportFilename, entry.RawExceptionMessage), false, Color.Red);
            }
            _log.IndentLevel--;
            _log.WriteLine(string.Format("Total:  {0}", internalErrors.Count()), true, Color.Black);

            StatusText = "Generating total report data...";
            _log.WriteLine("");
            // Counts every report that loaded. For example, 10 successes, 3 save failures, 1
            // internal error and 2 load failures give 10 + 4 = 14.
            _log.WriteLine(string.Format("Total number Crystal Reports (successfully processed + loaded but encountered an error):  {0}", _statistics.SuccessfulReportFilenames.Count + _statistics.ExceptionEntries.Count(p => !p.LoadingReport)), true, Color.Black);
        }
        /// <summary>
        /// Forces overwriting on and hides the form by setting opacity to zero. The completion hook
        /// then closes the form once the run ends.
        /// </summary>
        private void StartSilentUpgradeCrystalReports()
        {
            OverwriteReportFiles = true;
            _log.SilentMode = false;
            Opacity = 0;
            UpgradeCompleted += FinishSilentUpgradeCrystalReports;
            UpgradeCrystalReports(GetReportFilenames(), 5, true, true, false);
        }
        private void FinishSilentUpgradeCrystalReports()
        {
            Close();
        }

        /// <summary>
        /// Deletes any existing file, then writes the bytes with CreateNew. Any failure is reported
        /// in a message box and returns false.
        /// </summary>
        private bool ReplaceFile(string strFilename, byte[] baData)
        {
            try
            {
                if (File.Exists(strFilename))
                {
                    File.Delete(strFilename);
                }
                using (FileStream stream = new FileStream(strFilename, FileMode.CreateNew))
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        writer.Write(baData);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Properties.Resources.CouldNotReplaceErrorMessageFormat, strFilename, ex.Message));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Target location of the helper DLL, under the 32-bit Program Files folder in the
        /// subfolder named in resources.
        /// </summary>
        private string GetFull_U2LTS_DLL_Filename()
        {
            return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), Properties.Resources.UFLSubdirectory), Properties.Resources.U2LTS_DLL_Filename);
        }
        /// <summary>
        /// Copy of the current helper DLL kept in the shared folder.
        /// ActivateCurrentVersion_U2LTS_DLL restores the target from it.
        /// </summary>
        private string GetFullCurrentVersion_U2LTS_DLL_Filename()
        {
            return Path.Combine(Paths.SharedFolder, Properties.Resources.U2LTS_DLL_Filename);
        }
        private bool EnsureCurrentVersion_U2LTS_DLL_Exists()
        {
            string strFilename = GetFullCurrentVersion_U2LTS_DLL_Filename();
            if (!File.Exists(strFilename))
            {
                MessageBox.Show(string.Format(Properties.Resources.FileNotAccessibleErrorMessageFormat, strFilename));
                return false;
            }
            return true;
        }
        /// <summary>
        /// Checks that the current copy exists before overwriting the target with the embedded
        /// version-13 bytes, so the later restore has a source to read.
        /// </summary>
        private bool ActivateVersion13_U2LTS_DLL()
        {
            if (!EnsureCurrentVersion_U2LTS_DLL_Exists())
            {
                return false;
            }
            string strFilename = GetFull_U2LTS_DLL_Filename();
            return ReplaceFile(strFilename, Properties.Resources.Version13_U2LTS_DLL);
        }
        /// <summary>
        /// Reads the whole current copy into memory and writes it over the target. A read failure
        /// shows a message box and leaves the target as it was.
        /// </summary>
        private bool ActivateCurrentVersion_U2LTS_DLL()
        {
            string strSourceFilename = GetFullCurrentVersion_U2LTS_DLL_Filename();
            byte[] baData = null;
            try
            {
                using (FileStream stream = new FileStream(strSourceFilename, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        baData = reader.ReadBytes((int)stream.Length);
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format(Properties.Resources.FileNotAccessibleErrorMessageFormat, strSourceFilename));
                return false;
            }
            string strTargetFilename = GetFull_U2LTS_DLL_Filename();
            return ReplaceFile(strTargetFilename, baData);
        }
        /// <summary>
        /// Safe to call more than once. The flag is set only after a successful swap, so a failed
        /// swap leaves it false and the next run tries again.
        /// </summary>
        private bool InitializeUpgradeEnvironment()
        {
            if (!UpgradeEnvironmentInitialized)
            {
                if (!ActivateVersion13_U2LTS_DLL())
                {
                    return false;
                }
                UpgradeEnvironmentInitialized = true;
            }
            return true;
        }
        /// <summary>
        /// The flag is cleared only when the restore succeeds. A failed restore leaves it true, so
        /// the next call, for example from Dispose, tries again.
        /// </summary>
        private bool CleanUpUpgradeEnvironment()
        {
            if (UpgradeEnvironmentInitialized)
            {
                if (!ActivateCurrentVersion_U2LTS_DLL())
                {
                    return false;
                }
                UpgradeEnvironmentInitialized = false;
            }
            return true;
        }
        /// <summary>
        /// Returns as soon as the work is queued, and the timer does the rest. Folder, check and
        /// silent runs show the preamble and successes. Company-folder runs show neither, but do
        /// show the final successful count. nNumberTries is passed unchanged to each upgrader.
        /// </summary>
        private void UpgradeCrystalReports(List<string> listReportFilenames, int nNumberTries, bool bDisplayPreamble, bool bDisplaySuccesses, bool bDisplayFinalSuccessfulCount)
        {
            if (!InitializeUpgradeEnvironment())
            {
                return;
            }

            _cursorOld = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            // Pumps pending messages so the wait cursor appears before the queue is built.
            Application.DoEvents();

            DisplaySuccesses = bDisplaySuccesses;
            DisplayFinalSuccessfulCount = bDisplayFinalSuccessfulCount;
            buttonUpgradeReports.Enabled = false;
            _nNumberErrors = 0;

            try
            {
                // Fresh logs are created for each run, and all of them take their silent mode from
                // _log, so a check run's silence carries through to them.
                _logCached = new CachedLog(richtextboxResults, _log.SilentMode);
                _logReportUpgradeLog = Logging.GetCrystalReportsUpgradeLog(_log.SilentMode);
                _logBroadcaster = new LogBroadcaster(_log.SilentMode, new ILog[] { _logCached, _logReportUpgradeLog });

                if (bDisplayPreamble)
                {
                    // The cached log is cleared only when the preamble is shown. Company-folder
                    // runs therefore keep the lines written before this call.
                    _logCached.ClearLog();
                    if (FilenameSpecified)
                    {
                        _logBroadcaster.WriteLine(string.Format("Upgrading report '{0}'...", ReportDirectory), true, Color.Black);
                    }
                    else
                    {
                        _logBroadcaster.WriteLine(string.Format("Upgrading reports in '{0}'{1}...", ReportDirectory, UpgradeReportsInSubdirectories ? " and subfolders" : ""), true, Color.Black);
                    }
                }

                _taskList = new List<Task<bool>>();
                _toBeScheduledList = new List<Func<bool>>();
                _statistics = new CrystalReportsStatistics();
                ProxyReportFactory factory = new ProxyReportFactory();
                // Shows the full queue size before any task has started.
                SetRemaining(listReportFilenames.Count);

                foreach (string strReportFilename in listReportFilenames)
                {
                    // A per-item copy of the name for the lambda to capture.
                    string strInnerReportFilename = strReportFilename;
                    // Each closure runs on a thread-pool task with its own ProxyManager, which is
                    // disposed when the item finishes. The factory is shared by all items.
                    _toBeScheduledList.Add(() =>
                    {
                        using (ProxyManager proxyManager = new ProxyManager())
                        {
                            ICrystalReportUpgrader upgrader = factory.CreateCrystalReportUpgrader(proxyManager);
                            // When the out-of-process proxy cannot start, the item returns false
                            // and counts as an error.
                            if (!proxyManager.EnsureProxyRunning())
                            {
                                _logBroadcaster.WriteLine(string.Format("Could not start upgrade process for '{0}'", strInnerReportFilename), true, Color.Red);
                                lock (_lock)
                                {
                                    _nNumberErrors++;
                                }
                                return false;
                            }
                            bool bSuccess = upgrader.UpgradeCrystalReport(strInnerReportFilename, OverwriteReportFiles, nNumberTries);
                            // The upgrader returns its statistics and log as XML. Both are merged
                            // into the run-wide statistics and the broadcast log whether or not
                            // the upgrade succeeded.
                            _statistics.AddFromXML(upgrader.GetStatisticsAsXML());
                            _logBroadcaster.AppendFromXML(upgrader.GetLogAsXML());
                            if (!bSuccess)
                            {
                                lock (_lock)
                                {
                                    _nNumberErrors++;
                                }
                            }
                            return bSuccess;
                        }
                    });
                }

                // A Windows Forms timer ticks on the UI thread, so task scheduling, control
                // updates and log flushing all happen there.
                uiUpdateTimer = new Timer();
                uiUpdateTimer.Tick += OnTick;
                uiUpdateTimer.Interval = 1000;
                uiUpdateTimer.Start();
            }
            catch (Exception ex)
            {
                _log.WriteLine(string.Format("Exception error encountered:  '{0}'", ex.Message), true, Color.Red);
                buttonUpgradeReports.Enabled = true;
            }
        }
        /// <summary>
        /// Each tick does five things in order: it leaves if the form is disposed, stops the timer
        /// if no run is active, starts queued items, removes finished tasks, and refreshes the
        /// remaining count. When both lists are empty it also writes the summary and restores the
        /// environment.
        /// </summary>
        private void OnTick(object sender, EventArgs e)
        {
            if (IsDisposed)
            {
                return;
            }

            if (_toBeScheduledList == null || _taskList == null)
            {
                uiUpdateTimer.Enabled = false;
                return;
            }

            // Fills free slots from the front of the queue. For example, with MaxThreads 4, one
            // task running and 10 pending, three start and seven stay pending.
            while (_taskList.Count < MaxThreads && _toBeScheduledList.Count > 0)
            {
                _taskList.Add(Task.Factory.StartNew(_toBeScheduledList[0]));
                _toBeScheduledList.RemoveAt(0);
            }

            bool bRemoved = true;
            // Removing from the list breaks the foreach. The outer loop then scans again, until a
            // full pass finds nothing completed.
            while (_taskList.Count > 0 & bRemoved)
            {
                bRemoved = false;
                foreach (Task<bool> task in _taskList)
                {
                    if (task.IsCompleted)
                    {
                        // A faulted task means an exception escaped the closure. It counts as one
                        // error, and its innermost message is logged.
                        if (task.IsFaulted)
                        {
                            lock (_lock)
                            {
                                _nNumberErrors++;
                            }
                            _logBroadcaster.WriteLine(string.Format("Exception error encountered:  '{0}'", task.Exception.GetBaseException().Message), true, Color.Red);
                        }
                        _taskList.Remove(task);
                        bRemoved = true;
                        task.Dispose();
                        break;
                    }
                }
            }

            // Remaining means running tasks plus tasks not yet started.
            SetRemaining(_taskList.Count + _toBeScheduledList.Count);

            // Picks one of three summaries. With no errors and the final count on, it writes
            // "Upgrade completed successfully for 12 reports." With errors and no final count, 1
            // error writes "with 1 error." and 3 write "with 3 errors."
            if (_taskList.Count + _toBeScheduledList.Count == 0)
            {
                if (_nNumberErrors == 0)
                {
                    string strCount = "";
                    if (DisplayFinalSuccessfulCount)
                    {
                        strCount = string.Format(" for {0} reports", _statistics.SuccessfulReportFilenames.Count().ToString());
                    }
                    _logBroadcaster.WriteLine(string.Format("Upgrade completed successfully{0}.", strCount));
                }
                else if (DisplayFinalSuccessfulCount)
                {
                    _logBroadcaster.WriteLine("Upgrade completed:");
                    _logBroadcaster.WriteLine("Successful upgrades:  " + _statistics.SuccessfulReportFilenames.Count().ToString());
                    _logBroadcaster.WriteLine("Failures:  " + _nNumberErrors.ToString());
                    _logBroadcaster.WriteLine("Please see log for complete details.");
                }
                else
                {
                    _logBroadcaster.WriteLine(string.Format("Upgrade completed with {0} error{1}.", _nNumberErrors, _nNumberErrors > 1 ? "s" : ""));
                }

                // Closes the log file, re-enables the button and nulls both lists so the next tick
                // stops the timer. It also restores the current DLL.
                _logReportUpgradeLog.Close();
                buttonUpgradeReports.Enabled = true;
                _taskList = null;
                _toBeScheduledList = null;
                CleanUpUpgradeEnvironment();

                // The hook is cleared after it runs, so it fires only once per run.
                if (UpgradeCompleted != null)
                {
                    UpgradeCompleted();
                    UpgradeCompleted = null;
                }

                if (_cursorOld != null)
                {
                    Cursor.Current = _cursorOld;
                }
                StatusText = "Ready.";
            }

            // Flushes on every tick, including the final one, so the summary lines reach the
            // results box. DisplaySuccesses decides whether success lines are shown.
            if (!IsDisposed)
            {
                _logCached.FlushCache(DisplaySuccesses);
            }
        }
        /// <summary>
        /// Writes the count as "7 Remaining." for 7 outstanding reports.
        /// </summary>
        private void SetRemaining(int remaining)
        {
            lock (labelStatus.Text)
            {
                StatusText = remaining + " Remaining.";
                labelStatus.Update();
            }
        }
        /// <summary>
        /// The ignore-case flag is stored as the text "True" or "False". GetRegistrySettings
        /// compares it without regard to case, so any other stored value reads back as false.
        /// </summary>
        private void SaveRegistrySettings()
        {
            RegistryExtensions.SetValue(_strReportDirectorySettingName, ReportDirectory);
            RegistryExtensions.SetValue(_strSearchPatternSettingName, SearchPattern);
            RegistryExtensions.SetValue(_strIgnoreCaseSettingName, IgnoreCase ? "True" : "False");
        }
        private void GetRegistrySettings()
        {
            ReportDirectory = RegistryExtensions.GetValue(_strReportDirectorySettingName);
            SearchPattern = RegistryExtensions.GetValue(_strSearchPatternSettingName);
            IgnoreCase = RegistryExtensions.GetValue(_strIgnoreCaseSettingName).Equals("True", StringComparison.InvariantCultureIgnoreCase);
        }
        /// <summary>
        /// When security is off every user passes. Otherwise the current user must belong to the
        /// Application Administrator role.
        /// </summary>
        private bool IsApplicationAdministrator()
        {
            string strUserIdentifier = SecurityServices.CurrentUserIdentifier();
            return !IsSecurityEnabled || SecurityServices.UserIsRoleMember(strUserIdentifier, "Application Administrator");
        }
        /// <summary>
        /// Shows the company name and hides rows 0–5: top spacer, instructions, spacer, path and
        /// options. Row 14 becomes 10 high. The advanced, check and search features are switched
        /// off whatever the command line asked for.
        /// </summary>
        private void EnableCompanyFolderMode()
        {
            textboxCompanyName.Text = CompanyFolderName;
            tlpMain.RowStyles[0] = new RowStyle(SizeType.Absolute, 0);
            tlpMain.RowStyles[1] = new RowStyle(SizeType.Absolute, 0);
            tlpMain.RowStyles[2] = new RowStyle(SizeType.Absolute, 0);
            tlpMain.RowStyles[3] = new RowStyle(SizeType.Absolute, 0);
            tlpMain.RowStyles[4] = new RowStyle(SizeType.Absolute, 0);
            tlpMain.RowStyles[5] = new RowStyle(SizeType.Absolute, 0);
            tlpMain.RowStyles[14] = new RowStyle(SizeType.Absolute, 10);
            tlpReportFolderVerbiagePanel.Visible = false;
            tlpReportDirectoryPanel.Visible = false;
            tlpOptionsPanel1.Visible = false;
            EnableAdvancedFeatures = false;
            EnableCheckReports = false;
            EnableSearching = false;
        }
        /// <summary>
        /// Asks whether security is on. If it is, a credentials dialog runs and administrator
        /// rights are required. If that passes, a data-folder dialog runs and the core is
        /// initialized from the session. The result is true only after both steps succeed.
        /// Cancelling either dialog closes the form.
        /// </summary>
        private bool LogInAndSelectDataFolder()
        {
            bool bLoggedIn = false;
            try
            {
                EnterpriseMessageBoard messageBoard = new EnterpriseMessageBoard();
                MessageTypeDescriptor securityEnabledDescriptor = new MessageTypeDescriptor(EnterpriseMessageIds.SECURITY_ISENABLED);
                // The security query's reply is compared with the exact string "true". Any other
                // reply takes the path where security is off.
                if (new EnterpriseMessageResponse(messageBoard.SendMessage((IMessageTypeDescriptor)securityEnabledDescriptor, null)).ReturnValue == "true")
                {
                    IsSecurityEnabled = true;
                    MessageTypeDescriptor credentialsDescriptor = new MessageTypeDescriptor(EnterpriseMessageIds.CREDENTIALS_DLG);
                    // The credentials dialog is parented to this form's window handle.
                    EnterpriseMessageResponse credentialsResponse = new EnterpriseMessageResponse(messageBoard.SendMessage(credentialsDescriptor.Xml, this.Handle));
                    ((ITSDialogResponse)credentialsResponse).ThrowExceptionIfErrorExists();
                    if (((ITSDialogResponse)credentialsResponse).Result == DialogResult.OK)
                    {
                        if (!IsApplicationAdministrator())
                        {
                            MessageBox.Show("You do not have authorization to upgrade these reports. Ask someone with Application Administrator rights to upgrade them.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                        else
                        {
                            bLoggedIn = true;
                        }
                    }
                    else
                    {
                        Close();
                    }
                }
                else
                {
                    bLoggedIn = true;
                }

                try
                {
                    if (bLoggedIn)
                    {
                        MessageTypeDescriptor dataFolderDescriptor = new MessageTypeDescriptor(EnterpriseMessageIds.SELECT_DATAFOLDER_DLG);
                        EnterpriseMessageResponse dataFolderResponse = new EnterpriseMessageResponse(messageBoard.SendMessage(dataFolderDescriptor.Xml, this.Handle));
                        ((ITSDialogResponse)dataFolderResponse).ThrowExceptionIfErrorExists();
                        if (((ITSDialogResponse)dataFolderResponse).Result == DialogResult.OK)
                        {
                            // CompanyDataFolder, UserName and Password come from the lazily
                            // created session.
                            tsxCore.Initialize(CompanyDataFolder, UserName, Password);
                        }
                        else
                        {
                            bLoggedIn = false;
                            Close();
                        }
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show("Unable to create a database connection.", this.Text, MessageBoxButtons.OK);
                }
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to log into a Company folder.", this.Text, MessageBoxButtons.OK);
            }
            return bLoggedIn;
        }

        #region UpgradeForm Control Events
        /// <summary>
        /// Keeps the results background white, because a RichTextBox turns grey when it becomes
        /// read-only.
        /// </summary>
        private void richtextboxResults_ReadOnlyChanged(object sender, EventArgs e)
        {
            richtextboxResults.BackColor = Color.White;
        }
        /// <summary>
        /// Pre-fills the dialog from the current path. Path.GetFullPath can throw on an empty or
        /// malformed path, and that error is swallowed so the dialog still opens with its defaults.
        /// </summary>
        private void buttonReportFilenameBrowse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                try
                {
                    if (FilenameSpecified)
                    {
                        dialog.FileName = ReportDirectory;
                    }
                    dialog.InitialDirectory = Path.GetFullPath(ReportDirectory);
                }
                catch
                {
                }
                dialog.CheckFileExists = true;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textboxReportDirectory.Text = dialog.FileName;
                }
            }
        }
        /// <summary>
        /// Starts browsing at the folder that contains a chosen file, or at the chosen folder
        /// itself. Creating new folders is not offered.
        /// </summary>
        private void buttonReportDirectoryBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.RootFolder = Environment.SpecialFolder.Desktop;
                try
                {
                    dialog.SelectedPath = FilenameSpecified ? Path.GetDirectoryName(ReportDirectory) : ReportDirectory;
                }
                catch
                {
                }
                dialog.ShowNewFolderButton = false;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textboxReportDirectory.Text = dialog.SelectedPath;
                }
            }
        }
        /// <summary>
        /// BusyCursor shows a wait cursor for the synchronous search and restores the cursor when
        /// disposed.
        /// </summary>
        private void buttonSearchReports_Click(object sender, EventArgs e)
        {
            using (new BusyCursor())
            {
                SearchCrystalReports();
            }
        }
        private void buttonCheckReports_Click(object sender, EventArgs e)
        {
            StartCheckCrystalReports();
        }
        private void ResultsTextboxContextMenu_Copy_Click(object sender, EventArgs e)
        {
            richtextboxResults.Copy();
        }
        /// <summary>
        /// Only a file name ending in lowercase ".rtf" is saved as rich text. Any other name,
        /// including ".RTF", is saved as plain text.
        /// </summary>
        private void ResultsTextboxContextMenu_Save_Click(object sender, EventArgs e)
        {
            try
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    dialog.CheckPathExists = true;
                    dialog.FileName = "UpgradeCrystalReportsResults";
                    dialog.DefaultExt = ".txt";
                    dialog.Filter = "Text files (*.txt)|*.txt|Rich text files (*.rtf)|*.rtf|All files (*.*)|*.*";
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        if (dialog.FileName.EndsWith(".rtf"))
                        {
                            richtextboxResults.SaveFile(dialog.FileName, RichTextBoxStreamType.RichText);
                        }
                        else
                        {
                            richtextboxResults.SaveFile(dialog.FileName, RichTextBoxStreamType.PlainText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("You cannot run the Upgrade Crystal Reports tool at this time. Correct the following problem and then run this tool again. \n\n{0}", ex.Message), this.Text);
            }
        }
        /// <summary>
        /// Company-folder mode runs its own collection step. Otherwise the path is listed, and a
        /// listing error is shown in a message box.
        /// </summary>
        private void buttonUpgradeReports_Click(object sender, EventArgs e)
        {
            if (Mode == SelectModeForm.ModeOfOperation.CompanyFolder)
            {
                UpgradeCompanyFolderReportMenusAndJournals();
                return;
            }

            try
            {
                UpgradeCrystalReports(GetReportFilenames(), 5, true, true, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("You cannot run the Upgrade Crystal Reports tool at this time. Correct the following problem and then run this tool again. \n\n{0}", ex.Message), this.Text);
            }
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion UpgradeForm Control Events

        /// <summary>
        /// Sets three fallback search folders. When a report location exists, location 1 is that
        /// location, location 2 the reports folder and location 3 the company data folder. When
        /// none exists, location 1 is the company data folder and location 3 stays empty. Bare
        /// report names are resolved against these folders, while the later SM and PO/IV names must
        /// already be full paths.
        /// </summary>
        private void UpgradeCompanyFolderReportMenusAndJournals()
        {
            try
            {
                GetReportFileLocation();
                _strPathLoc1 = ReportFileLocation;
                _strPathLoc2 = Paths.AccountingPaths.ReportsFolder;
                _strPathLoc3 = "";
                if (_strPathLoc1 == "")
                {
                    _strPathLoc1 = CompanyDataFolder;
                }
                else
                {
                    _strPathLoc3 = CompanyDataFolder;
                }

                _log.ClearLog();
                _log.WriteLine("Upgrading company-specific reports and journals...", true, Color.Black);
                _log.WriteLine(Environment.NewLine + Environment.NewLine);

                // The set drops exact duplicates, so a name listed in both a menu and a settings
                // record is upgraded only once.
                HashSet<string> rptSet = MnuServices.GetCrystalReportsFromReportMenus();
                PJM_UpgradeTaskJournals(ref rptSet);
                APM_UpgradeComplianceForms(ref rptSet);
                JCM_UpgradeCommitmentAndCOTaskJournals(ref rptSet);
                BLS_UpgradeInvoiceDesigns(ref rptSet);

                List<string> listReportFilenames = new List<string>();
                foreach (string strReport in rptSet)
                {
                    string strReportFilename = strReport;
                    if (LocateReportAndBuildFullPath(ref strReportFilename))
                    {
                        listReportFilenames.Add(strReportFilename);
                    }
                    else
                    {
                        _log.WriteLine(string.Format("Could not locate '{0}'", strReport), true, Color.Orange);
                    }
                }

                // The same set is reused for the second group, whose names go through a stricter
                // full-path check below.
                rptSet.Clear();
                SM_UpgradeReportDesigns(ref rptSet);
                POIV_UpgradeReportDesigns(ref rptSet);
                foreach (string strReport in rptSet)
                {
                    string strReportFilename = strReport;
                    // A name without an extension gets .rpt, so "Invoice" becomes "Invoice.rpt".
                    if (!Path.HasExtension(strReportFilename))
                    {
                        strReportFilename = Path.ChangeExtension(strReportFilename, ".rpt");
                    }
                    // Kept only when the name has a directory separator and the file exists. Bare
                    // names from this group are reported as not found.
                    if (strReportFilename.Contains(Path.DirectorySeparatorChar.ToString()) && File.Exists(strReportFilename))
                    {
                        listReportFilenames.Add(strReportFilename);
                    }
                    else
                    {
                        _log.WriteLine(string.Format("Could not locate '{0}'", strReport), true, Color.Orange);
                    }
                }

                // No preamble, so the "Could not locate" lines above stay. Success lines are
                // hidden and the final count is shown.
                UpgradeCrystalReports(listReportFilenames, 5, false, false, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("You cannot run the Upgrade Crystal Reports tool at this time. Correct the following problem and then run this tool again. \n\n{0}", ex.Message), this.Text);
                _log.ClearLog();
            }
        }
        /// <summary>
        /// Fallback search folders for LocateReportAndBuildFullPath.
        /// UpgradeCompanyFolderReportMenusAndJournals sets them before any lookup.
        /// </summary>
        private string _strPathLoc1 = "";
        private string _strPathLoc2 = "";
        private string _strPathLoc3 = "";

        /// <summary>
        /// Tries the stored path, then the same path moved under the reports folder, then the bare
        /// file name in locations 1, 2 and 3. For example, a missing "C:\Old\Report\AP\x.rpt" is
        /// tried as ReportsFolder\AP\x.rpt. On failure the ref argument holds the last path tried.
        /// </summary>
        private bool LocateReportAndBuildFullPath(ref String strReportFilename)
        {
            if (!Path.HasExtension(strReportFilename))
            {
                strReportFilename = Path.ChangeExtension(strReportFilename, ".rpt");
            }

            // Taken after the extension fix, so every fallback looks for the name with its
            // extension.
            string strFileName = Path.GetFileName(strReportFilename);
            if (strReportFilename.Contains(Path.DirectorySeparatorChar.ToString()))
            {
                if (File.Exists(strReportFilename))
                {
                    return true;
                }

                string strReportFolder = "\\Report\\";
                string strRelocated = strReportFilename;
                // The match on "\Report\" is case-sensitive. Without it, the unchanged path is
                // tested again.
                int nIndex = strRelocated.IndexOf(strReportFolder);
                if (nIndex != -1)
                {
                    strRelocated = strRelocated.Substring(nIndex + strReportFolder.Length);
                    strRelocated = Path.Combine(Paths.AccountingPaths.ReportsFolder, strRelocated);
                }
                if (File.Exists(strRelocated))
                {
                    strReportFilename = strRelocated;
                    return true;
                }
            }

            strReportFilename = Path.Combine(_strPathLoc1, strFileName);
            if (File.Exists(strReportFilename))
            {
                return true;
            }

            strReportFilename = Path.Combine(_strPathLoc2, strFileName);
            if (File.Exists(strReportFilename))
            {
                return true;
            }

            // Location 3 is tried only when it was set, which happens when a report location
            // exists.
            if (_strPathLoc3 != "")
            {
                strReportFilename = Path.Combine(_strPathLoc3, strFileName);
                return File.Exists(strReportFilename);
            }
            return false;
        }

        #region Individual Report Settings Upgrades
        /// <summary>
        /// Runs only when the PJ app is installed. An open status other than Ok or AlreadyOpen
        /// throws, which ends the whole company collection in the caller's catch. The ten form
        /// names come from settings record 0.
        /// </summary>
        private void PJM_UpgradeTaskJournals(ref HashSet<string> rptSet)
        {
            if (!tsxCore.IsAppInstalled("PJ"))
            {
                return;
            }

            PervasiveFileOpener fileOpener = new PervasiveFileOpener(CompanyDataFolder, UserName, Password, true);
            fileOpener.OpenDataFile("master.pjm", true);
            if (fileOpener.GetStatus != PervasiveFileOpenerStatus.Ok && fileOpener.GetStatus != PervasiveFileOpenerStatus.AlreadyOpen)
            {
                throw new Exception(fileOpener.GetError);
            }

            short nFileNumber = fileOpener.GetFileNumber;
            if (nFileNumber > 0)
            {
                PJMasterSettingsRepository repository = new PJMasterSettingsRepository();
                repository.OpenSession(CompanyDataFolder, nFileNumber);
                PJMasterSettings settings = repository.Get(0);
                if (settings != null)
                {
                    rptSet.Add(settings.TransmittalForm);
                    rptSet.Add(settings.RFIForm);
                    rptSet.Add(settings.SubmittalForm);
                    rptSet.Add(settings.MeetingMinutesForm);
                    rptSet.Add(settings.DrawingForm);
                    rptSet.Add(settings.FieldReportForm);
                    rptSet.Add(settings.ChangeRequestForm);
                    rptSet.Add(settings.ChangeOrderForm);
                    rptSet.Add(settings.SubcontractCOForm);
                    rptSet.Add(settings.PurchaseOrderCOForm);
                }
                fileOpener.ReleaseFiles();
            }
        }
        /// <summary>
        /// Adds the four compliance form names when AP is installed. Open errors throw, as in the
        /// other readers.
        /// </summary>
        private void APM_UpgradeComplianceForms(ref HashSet<string> rptSet)
        {
            if (!tsxCore.IsAppInstalled("AP"))
            {
                return;
            }

            PervasiveFileOpener fileOpener = new PervasiveFileOpener(CompanyDataFolder, UserName, Password, true);
            fileOpener.OpenDataFile("master.apm", true);
            if (fileOpener.GetStatus != PervasiveFileOpenerStatus.Ok && fileOpener.GetStatus != PervasiveFileOpenerStatus.AlreadyOpen)
            {
                throw new Exception(fileOpener.GetError);
            }

            short nFileNumber = fileOpener.GetFileNumber;
            if (nFileNumber > 0)
            {
                APMasterRepository repository = new APMasterRepository();
                repository.OpenSession(CompanyDataFolder, nFileNumber);
                IAPComplianceSettings settings = repository.GetAPComplianceSettings();
                if (settings != null)
                {
                    rptSet.Add(settings.ConditionalFinalFormat);
                    rptSet.Add(settings.ConditionalPartialFormat);
                    rptSet.Add(settings.UnconditionalFinalFormat);
                    rptSet.Add(settings.UnconditionalPartialFormat);
                }
                fileOpener.ReleaseFiles();
            }
        }
        /// <summary>
        /// A design is added only when its type value is 2. Designs with any other type are
        /// skipped.
        /// </summary>
        private void JCM_UpgradeCommitmentAndCOTaskJournals(ref HashSet<string> rptSet)
        {
            if (!tsxCore.IsAppInstalled("JC"))
            {
                return;
            }

            PervasiveFileOpener fileOpener = new PervasiveFileOpener(CompanyDataFolder, UserName, Password, true);
            fileOpener.OpenDataFile("master.jcm", true);
            if (fileOpener.GetStatus != PervasiveFileOpenerStatus.Ok && fileOpener.GetStatus != PervasiveFileOpenerStatus.AlreadyOpen)
            {
                throw new Exception(fileOpener.GetError);
            }

            short nFileNumber = fileOpener.GetFileNumber;
            if (nFileNumber > 0)
            {
                JCMasterRepository repository = new JCMasterRepository();
                repository.OpenSession(CompanyDataFolder, nFileNumber);
                IJCCostControls controls = repository.GetJobCostControls();
                if (controls != null)
                {
                    if (2 == controls.SubcontractDesignType)
                    {
                        rptSet.Add(controls.SubcontractDesign);
                    }
                    if (2 == controls.PurchaseOrderDesignType)
                    {
                        rptSet.Add(controls.PurchaseOrderDesign);
                    }
                    if (2 == controls.SubcontractCommitmentCODesignType)
                    {
                        rptSet.Add(controls.SubcontractCommitmentCODesign);
                    }
                    if (2 == controls.PurchaseOrderCommitmentCODesignType)
                    {
                        rptSet.Add(controls.PurchaseOrderCommitmentCODesign);
                    }
                    if (2 == controls.ChangeOrderDesignType)
                    {
                        rptSet.Add(controls.ChangeOrderDesign);
                    }
                }
                fileOpener.ReleaseFiles();
            }
        }
        /// <summary>
        /// The three fixed names are added whenever BL is installed, even before the data file
        /// opens. After that, every invoice format with a non-empty design adds its design.
        /// </summary>
        private void BLS_UpgradeInvoiceDesigns(ref HashSet<string> rptSet)
        {
            if (!tsxCore.IsAppInstalled("BL"))
            {
                return;
            }

            rptSet.Add("BLCP.CRS");
            rptSet.Add("BLNP.CRS");
            rptSet.Add("BLNL.CRS");

            PervasiveFileOpener fileOpener = new PervasiveFileOpener(CompanyDataFolder, UserName, Password, true);
            fileOpener.OpenDataFile("standard.bls", true);
            if (fileOpener.GetStatus != PervasiveFileOpenerStatus.Ok && fileOpener.GetStatus != PervasiveFileOpenerStatus.AlreadyOpen)
            {
                throw new Exception(fileOpener.GetError);
            }

            short nFileNumber = fileOpener.GetFileNumber;
            if (nFileNumber > 0)
            {
                BLInvoiceFormatRepository repository = new BLInvoiceFormatRepository();
                repository.OpenSession(CompanyDataFolder, nFileNumber);
                IEnumerable<BLInvoiceFormat> invoiceFormats = repository.GetAll();
                if (invoiceFormats != null)
                {
                    foreach (BLInvoiceFormat invoiceFormat in invoiceFormats)
                    {
                        if (invoiceFormat != null && "" != invoiceFormat.InvoiceDesign)
                        {
                            rptSet.Add(invoiceFormat.InvoiceDesign);
                        }
                    }
                }
                fileOpener.ReleaseFiles();
            }
        }
        /// <summary>
        /// Gathers .rpt and .crs files as full paths from the Service Management subfolder of the
        /// reports folder, including its subfolders. Enumeration errors, such as a missing folder,
        /// are ignored and add nothing.
        /// </summary>
        private void SM_UpgradeReportFolderDesigns(ref HashSet<string> rptSet)
        {
            if (!tsxCore.IsAppInstalled("SM"))
            {
                return;
            }

            try
            {
                string strFolder = Path.Combine(Paths.AccountingPaths.ReportsFolder, "Service Management");
                try
                {
                    foreach (string strPattern in new string[] { "*.rpt", "*.crs" })
                    {
                        foreach (string strFilename in Directory.GetFiles(strFolder, strPattern, SearchOption.AllDirectories))
                        {
                            rptSet.Add(strFilename);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                _log.WriteLine(string.Format("Exception error encountered:  '{0}'", ex.Message), true, Color.Red);
            }
        }
        /// <summary>
        /// Adds each customer's SM invoice format when it is non-empty. These names go through the
        /// full-path check in the caller, so bare names are reported as not found.
        /// </summary>
        private void AR_UpgradeSMInvoiceFormatDesigns(ref HashSet<string> rptSet)
        {
            if (!tsxCore.IsAppInstalled("AR"))
            {
                return;
            }

            PervasiveFileOpener fileOpener = new PervasiveFileOpener(CompanyDataFolder, UserName, Password, true);
            fileOpener.OpenDataFile("master.arm", true);
            if (fileOpener.GetStatus != PervasiveFileOpenerStatus.Ok && fileOpener.GetStatus != PervasiveFileOpenerStatus.AlreadyOpen)
            {
                throw new Exception(fileOpener.GetError);
            }

            short nFileNumber = fileOpener.GetFileNumber;
            if (nFileNumber > 0)
            {
                ARCustomerFieldsForSPSRepository repository = new ARCustomerFieldsForSPSRepository();
                repository.OpenSession(CompanyDataFolder, nFileNumber);
                IEnumerable<ARCustomerFieldsForSPS> customers = repository.GetAllARCustomerDetail();
                if (customers != null)
                {
                    foreach (ARCustomerFieldsForSPS customer in customers)
                    {
                        if (customer != null && customer.SMInvoiceFormat != "")
                        {
                            rptSet.Add(customer.SMInvoiceFormat);
                        }
                    }
                }
                fileOpener.ReleaseFiles();
            }
        }
        /// <summary>
        /// Collects the folder scan, the AR invoice formats and the report list from the SM COM
        /// object. Any exception is swallowed, and names added before it stay in the set.
        /// </summary>
        private void SM_UpgradeReportDesigns(ref HashSet<string> rptSet)
        {
            if (!tsxCore.IsAppInstalled("SM"))
            {
                return;
            }

            try
            {
                SM_UpgradeReportFolderDesigns(ref rptSet);
                AR_UpgradeSMInvoiceFormatDesigns(ref rptSet);

                if (_object_SM_COMserver == null)
                {
                    Assembly assembly = Assembly.LoadFrom(Paths.ResolveUrl("tspath://shared/interop.smServer.dll"));
                    if (assembly != null)
                    {
                        _object_SM_COMserver = assembly.CreateInstance("Interop.SMServer.SMReportListClass", true);
                    }
                }

                if (_object_SM_COMserver != null)
                {
                    // Looks up the method that takes one string by reference.
                    MethodInfo method = _object_SM_COMserver.GetType().GetMethod("GetSMReportList", new Type[] { typeof(string).MakeByRefType() });
                    if (method != null)
                    {
                        // Reflection writes the by-ref result back into this array slot.
                        object[] parameters = new object[] { "" };
                        method.Invoke(_object_SM_COMserver, parameters);
                        if (parameters[0] != null)
                        {
                            // The reply is split on '|' with empty pieces dropped, so
                            // "A.rpt|B.rpt||" gives two names.
                            string[] reports = ((string)parameters[0]).Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                            foreach (string strReport in reports)
                            {
                                rptSet.Add(strReport);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Uses the PO report list when PO is installed, and the IV list only when IV is installed
        /// without PO. Each call also receives the company data folder.
        /// </summary>
        private void POIV_UpgradeReportDesigns(ref HashSet<string> rptSet)
        {
            if (tsxCore.IsAppInstalled("PO"))
            {
                try
                {
                    if (_object_POIV_COMserver == null)
                    {
                        Assembly assembly = Assembly.LoadFrom(Paths.ResolveUrl("tspath://shared/interop.poBusinessLayer.dll"));
                        if (assembly != null)
                        {
                            _object_POIV_COMserver = assembly.CreateInstance("Interop.poBusinessLayer.poReportListClass", true);
                        }
                    }

                    if (_object_POIV_COMserver != null)
                    {
                        MethodInfo method = _object_POIV_COMserver.GetType().GetMethod("GetPOReportList", new Type[] { typeof(string).MakeByRefType(), typeof(string) });
                        if (method != null)
                        {
                            object[] parameters = new object[] { "", CompanyDataFolder };
                            method.Invoke(_object_POIV_COMserver, parameters);
                            // When the first call leaves the output null, the method is called
                            // once more with the same arguments.
                            if (parameters[0] == null)
                            {
                                method.Invoke(_object_POIV_COMserver, parameters);
                            }
                            if (parameters[0] != null)
                            {
                                string[] reports = ((string)parameters[0]).Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string strReport in reports)
                                {
                                    rptSet.Add(strReport);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Shares the static field with the PO branch. Because this branch runs only when PO is
            // not installed, the object cached there is the IV one.
            if (tsxCore.IsAppInstalled("IV") && !tsxCore.IsAppInstalled("PO"))
            {
                try
                {
                    if (_object_POIV_COMserver == null)
                    {
                        Assembly assembly = Assembly.LoadFrom(Paths.ResolveUrl("tspath://shared/interop.ivBusinessLayer.dll"));
                        if (assembly != null)
                        {
                            _object_POIV_COMserver = assembly.CreateInstance("Interop.ivBusinessLayer.ivReportListClass", true);
                        }
                    }

                    if (_object_POIV_COMserver != null)
                    {
                        MethodInfo method = _object_POIV_COMserver.GetType().GetMethod("GetIVReportList", new Type[] { typeof(string).MakeByRefType(), typeof(string) });
                        if (method != null)
                        {
                            object[] parameters = new object[] { "", CompanyDataFolder };
                            method.Invoke(_object_POIV_COMserver, parameters);
                            if (parameters[0] == null)
                            {
                                method.Invoke(_object_POIV_COMserver, parameters);
                            }
                            if (parameters[0] != null)
                            {
                                string[] reports = ((string)parameters[0]).Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string strReport in reports)
                                {
                                    rptSet.Add(strReport);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// The session is fetched on first use and cached for the form's lifetime. The four
        /// properties below all read through it.
        /// </summary>
        private Sage.Data.ELNETIA.ELNETIASession _session = null;
        private Sage.Data.ELNETIA.ELNETIASession GetSession()
        {
            if (_session == null)
            {
                _session = ELNETIASessionFactory.GetELNETIASession();
            }
            return _session;
        }
        private string CompanyDataFolder { get { return GetSession().CompanyDataFolder; } }
        private string CompanyFolderName { get { return GetSession().Company; } }
        private string UserName { get { return GetSession().UserName; } }
        private string Password { get { return GetSession().Password; } }

    }
}
