using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages;
using Sage.Windows.Forms.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard
{
	/// <summary>
	/// The beginning-balances assistant's window inside Setup Central: the wizard frame with the
	/// general pages and the pages of each installed module. BBSetupWizard fills workingSet before
	/// the host is shown; the pages are built from it when the host is first loaded.
	/// </summary>
	public class BBWizardHost : UserControl
	{
		public const string ASSEMBLY = "Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.dll";
		public const string TEXTFILE = "BegBalInfo.xml";

		/// <summary>
		/// The module (null: always) and class of each page, in the order the wizard shows them. The
		/// manual checks page runs PRSilentPostCheckElement itself when the company has a new.prt.
		/// </summary>
		private static readonly string[,] PAGES = {
			{ null, "BeforeYouStartPage", "Before You Start" },
			{ null, "InitialBackup", "Back Up Your Data" },
			{ null, "BBStepsPage", "Steps" },
			{ null, "InterfaceSettingsPage", "Interface Settings" },
			{ null, "BBInterfaceSettings", "" },
			{ "AP", "APBegBalPage", "Overview" },
			{ "AP", "APYTDPaidTotalsSimplePage", "Vendor YTD Paid Totals" },
			{ "PR", "PayrollOverviewPage", "Overview" },
			{ "PR", "PayrollManualChecksPage", "Manual Checks" },
			{ "PR", "PayrollTimeWorkedPage", "Time Worked" },
			{ "AR", "ARBegBalPage", "Overview" },
			{ "AR", "AREntrySettingsPage", "Entry Settings" },
			{ "AR", "AROpenInvoicesPage", "Open Invoices" },
			{ "AR", "ARJTDInvoicesPage", "Job-to-Date Invoices" },
			{ "AR", "ARJTDCashReceiptsPage", "Job-to-Date Cash Receipts" },
			{ "AR", "ARBillingRetainagePage", "Billing Retainage" },
			{ "JC", "JCBegBalPage", "Overview" },
			{ "JC", "JCOpenBillingsPage", "Open Billings" },
			{ "JC", "JCJTDCostsPage", "Job-to-Date Costs" },
			{ "JC", "JCJTDBillingsPage", "Job-to-Date Billings" },
			{ "JC", "JCJTDCashReceiptsPage", "Job-to-Date Cash Receipts" },
		};
		private static readonly string[] MODULES = { "GL", "CM", "AP", "PR", "AR", "JC" };
		/// <summary>The navigation heading under which a module's pages are listed.</summary>
		private static readonly System.Collections.Generic.Dictionary<string, string> MODULETITLES = new System.Collections.Generic.Dictionary<string, string> {
			{ "AP", "Accounts Payable" }, { "PR", "Payroll" }, { "AR", "Accounts Receivable" }, { "JC", "Job Cost" } };

		/// <summary>The assistant's working set, shared by all its pages.</summary>
		public WorkingSet workingSet = new WorkingSet();

		public event BBWizardHostEventHandler Finish;
		public event BBWizardHostEventHandler Close;

		private IContainer components = new Container();
		private WizardConfigurationComponent _wizard;
		private FrameLayoutControl _frame;
		private bool _bInitialized;

		public BBWizardHost()
		{
			_frame = new FrameLayoutControl();
			_frame.Dock = DockStyle.Fill;
			_frame.AutoScroll = true;
			_frame.AutoScrollMinSize = new System.Drawing.Size(700, 500);
			_frame.ShowApplicationHeaderBar = true;
			_frame.ShowContentDescriptionArea = true;
			_frame.ShowFrameControlArea = true;
			_frame.ShowImageArea = true;
			_frame.ShowNavigationBar = true;
			_frame.ShowNavigationImageArea = true;
			_frame.ShowStatusBarArea = false;
			_frame.Font = new System.Drawing.Font("Arial", 8F);
			_wizard = new WizardConfigurationComponent(components);
			_wizard.ApplicationTitle = "Beginning Balances";
			_wizard.AlwaysShowFirstPage = true;
			_wizard.DelayInitialization = true;
			_wizard.WizardHost = _frame;
			Controls.Add(_frame);
			Name = "BBWizardHost";
			Size = new System.Drawing.Size(704, 576);
		}

		/// <summary>The page properties of the wizard, in order (pages of modules not installed are left out).</summary>
		public WizardElementProperties[] Pages
		{
			get { return _wizard.ElementPropertyCollection.ToArray(); }
		}

		public bool CanClose()
		{
			return !_bInitialized || _wizard.CanClose();
		}

		public void OnContentWindowClose()
		{
			_wizard.OnContentWindowClose();
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			InitializeWizard();
		}

		/// <summary>
		/// Adds what the pages read from the working set (services, the installed modules, the
		/// company's accounting method), then
		/// the pages of the installed modules, and starts the wizard on its first page.
		/// </summary>
		private void InitializeWizard()
		{
			if (_bInitialized)
				return;
			_bInitialized = true;

			workingSet.SetValue(CommonlyUsedWorkingSetKeys.CONFIGSERVICE, new ConfigurationService());
			workingSet.SetValue(CommonlyUsedWorkingSetKeys.TEXTSERVICE, new TextService(Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, TEXTFILE)));
			foreach (string module in MODULES)
				workingSet.SetValue(module + "Installed", SharedStaticHelpers.ApplicationInstalled(workingSet, module));
			workingSet.SetValue(CommonlyUsedWorkingSetKeys.ACCOUNTINGMETHOD,
				(int)new CompanyInfoServices(SharedStaticHelpers.GetAccountingConnection(workingSet)).GetCompanyInfo().AccountingMethod);

			_wizard.PreviewMode = (bool)workingSet.GetValue(CommonlyUsedWorkingSetKeys.PreviewMode);
			_wizard.WorkingSetAsObjectReference = workingSet;
			for (int i = 0; i < PAGES.GetLength(0); i++)
			{
				string module = PAGES[i, 0];
				if (module != null && !(bool)workingSet.GetValue(module + "Installed"))
					continue;
				WizardElementProperties page = new WizardElementProperties();
				page.AssemblyName = ASSEMBLY;
				page.ElementFullClassName = typeof(BBWizardHost).Namespace + ".WizardPages." + PAGES[i, 1];
				page.ElementTitle = PAGES[i, 2];
				page.LinkText = PAGES[i, 2];
				page.ParentLinkText = module == null ? PAGES[i, 2] : MODULETITLES[module];
				page.SubLevelElement = module != null;
				page.ActiveElement = GlobalEnums.ActiveElementEnum.Enable;
				_wizard.ElementPropertyCollection.Add(page);
			}

			_wizard.FinishClicked += new FrameControlsCancelEventHandler(OnFinishClicked);
			_wizard.FinishLaterClicked += new FrameControlsCancelEventHandler(OnCloseClicked);
			_wizard.CloseClicked += new FrameControlsCancelEventHandler(OnCloseClicked);
			_wizard.CancelClicked += new FrameControlsCancelEventHandler(OnCloseClicked);
			_wizard.InitializeElements();
		}

		private void OnFinishClicked(object sender, CancelEventArgs e)
		{
			if (Finish != null)
				Finish(this);
		}

		private void OnCloseClicked(object sender, CancelEventArgs e)
		{
			if (Close != null)
				Close(this);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}
	}
}
