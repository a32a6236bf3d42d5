/*
 * Tests the beginning-balances assistant on a single company that NewCompany creates once for the
 * whole fixture. NewCompany seeds the tables the pages read, registers GL, AP and AR as installed,
 * makes the company current and publishes a session in management scope. The tests share that
 * data, so values written by one (such as the AR numbers) stay for the rest. Each page is built on
 * a working set from PageSet and hosted in a plain window by Show. Tests then type into controls
 * as a user would, call OnElementDeactivate with Next to save, and query the company tables
 * directly.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Business.AOF.Tests;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA.Tests;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Desktop;
using Sage.UI.AppShell;
using Sage.Windows.Forms.ELNETIA.Shared;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.Tests
{
	/// <summary>The beginning-balances assistant's settings on a new company's data.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class BegBalTests
	{
		/// <summary>
		/// Set once in NewCompany and used by every test and by PageSet.
		/// </summary>
		private AccountingConnectionInfo _company;

		[OneTimeSetUp]
		public void NewCompany()
		{
			// The desktop's company is SAGE_DATA_FOLDER, a new folder; the entity services are those of the shipped Components metadata.
			_company = new AccountingConnectionInfo(Metadata.DataFolder, "ann", "pw");
			// The company's installed applications: GL, AP and AR, not PR or JC.
			IKeyedValues applications = DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications");
			foreach (string application in new[] { "GL", "AP", "AR" })
				applications.SetValue("Applications", application, application);
			// The AR to GL interface row is what SwitchedInterfaceSettingsAreRestored expects
			// back. Invoice '1000' and draw 5 are what the AR page first shows. There are three
			// vendors and two employee states with zero hours.
			foreach (string sql in new[] {
				"CREATE TABLE CTL_TS_INTERFACES (SRCAPPL TEXT, DSTAPPL TEXT, CRTENTR INTEGER, UPDCTRL INTEGER, CTRLTOT INTEGER)",
				"INSERT INTO CTL_TS_INTERFACES VALUES ('AR', 'GL', 1, 1, 0)",
				"CREATE TABLE ARM_MASTER__AR_SETTINGS (SLSTINV TEXT, SLSTINN INTEGER, SDRWNUM INTEGER)",
				"INSERT INTO ARM_MASTER__AR_SETTINGS VALUES ('1000', 5, 1)",
				"CREATE TABLE APM_MASTER__VENDOR (VENDOR TEXT, VNAME TEXT, VTYPE INTEGER, VTY1099 REAL, VYTDAMT REAL, VYTDPD REAL)",
				"INSERT INTO APM_MASTER__VENDOR VALUES ('10', 'Acme Supply', 1, 0, 0, 0), ('20', 'Birch Lumber', 2, 0, 0, 0), ('90', 'Branch Offices', 4, 0, 0, 0)",
				"CREATE TABLE PRM_MASTER__EMPLOYEE_STATE (EMPLOYEE TEXT, STATE TEXT, HOURS NUMERIC)",
				"INSERT INTO PRM_MASTER__EMPLOYEE_STATE VALUES ('E1', 'NY', 0), ('E2', 'NJ', 0)",
				"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme', '', '', 'Oslo', '', '', '', 1, 0, '', 0, '', '', '', 'F1', 'Main')" })
				CompanyData.Query(_company, sql);
			CurrentConnectionInfo.SetAccountingInfo(_company);
			ELNETIASession session = new ELNETIASession(_company.Database, "ann", "pw");
			ConnectionProvider.EstablishCompanyConnections(session);
			// Stored through a throwaway WorkingSet, so the session is reachable only through the
			// management scope.
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, session, WorkingSetScope.Management);
		}

		[Test]
		public void BeginningBalanceModeSetOnReadsBackFromTheStore()
		{
			WorkingSet ws = new WorkingSet();
			ws.AddValue("ConfigurationService", new ConfigurationService());

			// Written once and read back two ways: through the helper, and straight from the data
			// folder's "GeneralSettings" store.
			BBStaticFunctions.SetBeginningBalancesMode(ws, true);

			Assert.That(BBStaticFunctions.GetBeginningBalanceMode(ws), Is.True);
			Assert.That(new ConfigurationService().DataFolderSettings.DataStore.GetBooleanValue("GeneralSettings", BBConstants.BEGBALMODESTATUS), Is.True);
		}

		[Test]
		public void SwitchedInterfaceSettingsAreRestored()
		{
			AppInterfaceServices interfaces = new AppInterfaceServices(_company);
			IAppInterface original;
			// Captures the current AR to GL settings and caches them as text (CreateEntries
			// through XmlConvert, the posting setting as its enum name). It then switches the
			// interface to no entries and manual posting, so that the restore has something to
			// undo.
			interfaces.GetActiveInterfaceInfo("AR", "GL", out original);
			new InterfaceSettingsCache(_company).SaveOriginalInterfaceSettings("BeginningBalances", original.SourceApplication, original.DestinationApplication,
				System.Xml.XmlConvert.ToString(original.CreateEntries), original.PostingSetting.ToString());
			interfaces.ActivateInterface("AR", "GL", false, PostingSettingEnum.Manually, false);

			new InterfaceSettingsCache(_company).RestoreOriginalInterfaceSettings();

			IAppInterface restored;
			interfaces.GetActiveInterfaceInfo("AR", "GL", out restored);
			Assert.That(restored.CreateEntries, Is.True);
			Assert.That(restored.PostingSetting, Is.EqualTo(PostingSettingEnum.Automatically));
		}
	
		[Test]
		public void TheARPageSavesItsNumbersAndShowsThemAgain()
		{
			AREntrySettingsPage page = OpenARPage();
			// A search with true looks through nested controls; [0] throws if the box is missing.
			System.Windows.Forms.TextBox invoice = (System.Windows.Forms.TextBox)page.Controls.Find("txtInvoiceNumber", true)[0];
			System.Windows.Forms.TextBox draw = (System.Windows.Forms.TextBox)page.Controls.Find("txtDrawNumber", true)[0];
			Assert.That(invoice.Text, Is.EqualTo("1000"));
			// The draw number may be padded with zeros or spaces, so only its digits are compared.
			Assert.That(draw.Text.TrimStart('0', ' '), Is.EqualTo("5"));
			invoice.Text = "2000";
			draw.Text = "42";
			// Leaving the field writes it to the bound settings row.
			foreach (System.Windows.Forms.Binding binding in invoice.DataBindings)
			{
				// Setting Text in code does not leave the field, so the binding is pushed to its
				// source and the row edit ended by hand.
				binding.WriteValue();
				binding.BindingManagerBase.EndCurrentEdit();
			}

			// True means the page allowed the move to the next page after saving.
			Assert.That(page.OnElementDeactivate(Sage.Windows.Forms.ElementDeactivationDirection.Next), Is.True);

			// A new page instance loads from the store, which proves the values persisted rather
			// than lingering in the first page.
			AREntrySettingsPage reopened = OpenARPage();
			Assert.That(reopened.Controls.Find("txtInvoiceNumber", true)[0].Text, Is.EqualTo("2000"));
			Assert.That(reopened.Controls.Find("txtDrawNumber", true)[0].Text.TrimStart('0', ' '), Is.EqualTo("42"));
		}

		[Test]
		public void TheBeginningBalancesTaskOfSetupCentralOpensTheWizardWithTheInstalledModulesPagesUntilFinishLater()
		{
			new ConfigurationService().SetupCentralState = SetupState.First_Time;
			DesktopForm desktop = new DesktopForm();
			desktop.Show();
			try
			{
				// Looks only at the second level of the desktop tree; First throws if no "Setup
				// Central" node exists.
				TreeNode node = desktop.Tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Setup Central");
				((ITask)node.Tag).Execute();
				Application.DoEvents();
				SetupCentralFrame frame = Application.OpenForms.OfType<SetupCentralFrame>().Last();
				SetupCentralHubTask row = All(frame.Controls.OfType<SetupCentralHub>().Single()).OfType<SetupCentralHubTask>()
					.Single(r => r.TaskID == "BeginningBalances");
				// The user clicks the task's title.
				LinkLabel title = row.Controls.Find("_ApplicationLink", true).OfType<LinkLabel>().Single();
				// Calls the protected OnLinkClicked through reflection with the first link, so
				// LinkClicked handlers run as on a real click.
				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(title, new object[] { new LinkLabelLinkClickedEventArgs(title.Links[0]) });
				Application.DoEvents();

				BBWizardHost host = frame.Controls.OfType<BBWizardHost>().Single();
				// Keeps the text after the last dot, e.g. "A.B.AREntrySettingsPage" gives
				// "AREntrySettingsPage".
				string[] pages = host.Pages.Select(p => p.ElementFullClassName.Substring(p.ElementFullClassName.LastIndexOf('.') + 1)).ToArray();
				Assert.That(pages, Has.Member("APYTDPaidTotalsSimplePage").And.Member("AREntrySettingsPage").And.Member("BeforeYouStartPage"));
				// Payroll and job cost pages are absent because PR and JC were not registered as
				// installed.
				Assert.That(pages, Has.No.Member("PayrollTimeWorkedPage").And.No.Member("JCBegBalPage"));
				Assert.That(((Control)host.Pages[0].ElementReference).Visible, Is.True);
				Assert.That(new ConfigurationService().GetSetupTaskState("BeginningBalances"), Is.EqualTo(SetupTaskState.InProgress));

				// Finish Later closes the wizard back to the hub; the task stays in progress.
				All(host).OfType<Sage.Windows.Forms.Controls.WizardComponent.WizardCommandButtonsFrame>().Single().FinishLaterButton.PerformClick();
				Assert.That(frame.Controls.OfType<BBWizardHost>(), Is.Empty);
				Assert.That(frame.Controls.OfType<SetupCentralHub>().Single().Visible, Is.True);
				Assert.That(new ConfigurationService().GetSetupTaskState("BeginningBalances"), Is.EqualTo(SetupTaskState.InProgress));
			}
			finally
			{
				desktop.Close();
			}
		}

		[Test]
		public void TheTimeWorkedPageSavesTheEnteredTimeAndUnlocksTheEmployees()
		{
			// Shown in a window before OnOneTimePreActivate loads the grid.
			PayrollTimeWorkedPage page = Show(new PayrollTimeWorkedPage(PageSet()));
			try
			{
				page.OnOneTimePreActivate();
				DataGridView grid = All(page).OfType<DataGridView>().Single();
				Assert.That(grid.Rows.Count, Is.EqualTo(2));

				// Row 1 is employee E2, the one checked in the table below.
				grid.CurrentCell = grid.Rows[1].Cells["HOURS"];
				// The user types the time into the cell and leaves it.
				grid.BeginEdit(true);
				grid.EditingControl.Text = "1600";
				grid.NotifyCurrentCellDirty(true);
				grid.EndEdit();
				Assert.That(page.OnElementDeactivate(Sage.Windows.Forms.ElementDeactivationDirection.Next), Is.True);

				// HOURS is NUMERIC, so the value comes back as a decimal.
				Assert.That(CompanyData.Query(_company, "SELECT HOURS FROM PRM_MASTER__EMPLOYEE_STATE WHERE EMPLOYEE = 'E2'").Rows[0][0], Is.EqualTo(1600m));
				// Another user can take the employees now.
				EntityService other = new EntityService(new AccountingConnectionInfo(_company.Database, "bob", "pw"));
				// A second connection under another user must be able to take the employee states
				// after the page saved. The unlock that follows leaves them free again.
				Assert.DoesNotThrow(() => other.ExecuteAndReturn("PR_Entity_Commands:PRGetEmployeeStatesAndTaxesForEnteringTimeWorked", new[] { "PRData" }));
				other.ExecuteAndReturn("PR_Entity_Commands:PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked", new string[0]);
			}
			finally
			{
				// Closes the window that Show created.
				page.FindForm().Close();
			}
		}

		[Test]
		public void TheYTDPaidPageShowsTheVendorsAndSavesTheEnteredTotalToTheCompany()
		{
			APYTDPaidTotalsSimplePage page = Show(new APYTDPaidTotalsSimplePage(PageSet()));
			try
			{
				page.OnOneTimePreActivate();
				page.OnElementActivate();
				DataGridView grid = All(page).OfType<DataGridView>().Single();
				// Only the first two seeded vendors are expected in the grid; the type-4 vendor is
				// left out.
				Assert.That(grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["VNAME"].Value), Is.EqualTo(new[] { "Acme Supply", "Birch Lumber" }));

				// The user types the vendor's total paid this year and leaves the page.
				grid.CurrentCell = grid.Rows[1].Cells["VYTDPD"];
				grid.BeginEdit(true);
				grid.EditingControl.Text = "1234.5";
				grid.NotifyCurrentCellDirty(true);
				grid.EndEdit();
				Assert.That(page.OnElementDeactivate(Sage.Windows.Forms.ElementDeactivationDirection.Next), Is.True);

				// Without a current.apt the amount and 1099 totals are the paid total.
				DataRow vendor = CompanyData.Query(_company, "SELECT VYTDPD, VYTDAMT, VTY1099 FROM APM_MASTER__VENDOR WHERE VENDOR = '20'").Rows[0];
				// The columns are REAL, so all three read back as doubles.
				Assert.That(vendor.ItemArray, Is.EqualTo(new object[] { 1234.5, 1234.5, 1234.5 }));
			}
			finally
			{
				page.FindForm().Close();
			}
		}

		/// <summary>
		/// Lazy pre-order walk: each control comes before all of its descendants.
		/// </summary>
		private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		/// <summary>What the assistant's pages find in its working set.</summary>
		private WorkingSet PageSet()
		{
			// A fresh set on each call, holding only the values the pages read.
			WorkingSet ws = new WorkingSet();
			ws.AddValue("PreviewMode", false);
			ws.AddValue("AccountingConnection", _company);
			ws.AddValue("ServiceProxy", new ServiceProxy(_company));
			ws.AddValue("TextService", new TextService(System.IO.Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, BBWizardHost.TEXTFILE)));
			return ws;
		}

		/// <summary>
		/// Generic so that callers get their page type back without a cast.
		/// </summary>
		private static T Show<T>(T page) where T : Control
		{
			// The page is shown in the wizard's window, which its bindings need.
			Form window = new Form();
			window.Controls.Add(page);
			window.Show();
			return page;
		}

		/// <summary>
		/// Pre-activation runs after the page is in a window, because it loads the bound values.
		/// </summary>
		private AREntrySettingsPage OpenARPage()
		{
			AREntrySettingsPage page = Show(new AREntrySettingsPage(PageSet()));
			page.OnOneTimePreActivate();
			return page;
		}
	}
}
