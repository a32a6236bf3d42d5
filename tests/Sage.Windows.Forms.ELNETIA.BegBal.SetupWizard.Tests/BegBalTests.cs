using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Threading;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.AOF.Tests;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA.Tests;
using Sage.Data.ELNETIA;
using Sage.Desktop;
using Sage.UI.AppShell;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.Tests
{
	/// <summary>The AR service at the door of the accounting server: the AR settings of the company, kept in memory.</summary>
	public class ARCommands
	{
		public static DataSet Stored;

		public void GetARSettings(WorkingSet ws)
		{
			if (Stored == null)
			{
				DataTable settings = new DataTable("ARSettings");
				settings.Columns.Add("SLSTINV", typeof(string));
				settings.Columns.Add("SLSTINN", typeof(uint));
				settings.Columns.Add("SDRWNUM", typeof(short));
				settings.Rows.Add("1000", 5u, (short)1);
				Stored = new DataSet("ARData");
				Stored.Tables.Add(settings);
			}
			ws.SetValue("ARData", Stored.Copy());
		}

		public void UpdateARSettings(WorkingSet ws)
		{
			Stored = ((DataSet)ws.GetValue("ARData")).Copy();
		}
	}

	/// <summary>The payroll service at the server's door: two employees' states, their saved time and the unlocks.</summary>
	public class PRCommands
	{
		public static DataSet Saved;
		public static int Unlocked;

		public void PRGetEmployeeStatesAndTaxesForEnteringTimeWorked(WorkingSet ws)
		{
			DataTable states = new DataTable("PREmployeeStates");
			states.Columns.Add("EMPLOYEE", typeof(string));
			states.Columns.Add("STATE", typeof(string));
			states.Columns.Add("HOURS", typeof(decimal));
			states.Rows.Add("E1", "NY", 0m);
			states.Rows.Add("E2", "NJ", 0m);
			DataSet data = new DataSet("PRData");
			data.Tables.Add(states);
			ws.SetValue("PRData", data);
		}

		public void PRUpdateEmployeeStatesAndTaxesForEnteringTimeWorked(WorkingSet ws)
		{
			Saved = ((DataSet)ws.GetValue("PRData")).Copy();
		}

		public void PRUnlockEmployeeStatesAndTaxesForEnteringTimeWorked(WorkingSet ws)
		{
			Unlocked++;
		}
	}

	/// <summary>The data folder's configuration service at the server's door: GL, AP and AR are installed, PR and JC are not.</summary>
	public class DataFolderConfigurationService
	{
		public void ApplicationInstalled(WorkingSet ws)
		{
			ws.SetValue("ApplicationInstalled", Array.IndexOf(new[] { "GL", "AP", "AR" }, (string)ws.GetValue("@abbr")) >= 0 ? 1 : 0);
		}
	}

	/// <summary>The beginning-balances assistant's settings on a new company's data.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class BegBalTests
	{
		private AccountingConnectionInfo _company;

		[OneTimeSetUp]
		public void NewCompany()
		{
			Metadata.WriteComponents("AR_Entity_Commands", typeof(ARCommands), "",
				"DataFolderConfigurationService", typeof(DataFolderConfigurationService), "",
				"PR_Entity_Commands", typeof(PRCommands), "");
			_company = CompanyData.Create(
				"CREATE TABLE CTL_TS_INTERFACES (SRCAPPL TEXT, DSTAPPL TEXT, CRTENTR INTEGER, UPDCTRL INTEGER, CTRLTOT INTEGER)",
				"INSERT INTO CTL_TS_INTERFACES VALUES ('AR', 'GL', 1, 1, 0)",
				"CREATE TABLE ARM_MASTER_AR_SETTINGS (SLSTINV TEXT, SLSTINN INTEGER, SDRWNUM INTEGER)",
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme', '', '', 'Oslo', '', '', '', 1, 0, '', 0, '', '', '', 'F1', 'Main')");
			CurrentConnectionInfo.SetAccountingInfo(_company);
			ELNETIASession session = new ELNETIASession(_company.Database, "ann", "pw");
			ConnectionProvider.EstablishCompanyConnections(session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, session, WorkingSetScope.Management);
		}

		[Test]
		public void BeginningBalanceModeSetOnReadsBackFromTheStore()
		{
			WorkingSet ws = new WorkingSet();
			ws.AddValue("ConfigurationService", new ConfigurationService());

			BBStaticFunctions.SetBeginningBalancesMode(ws, true);

			Assert.That(BBStaticFunctions.GetBeginningBalanceMode(ws), Is.True);
			Assert.That(new ConfigurationService().DataFolderSettings.DataStore.GetBooleanValue("GeneralSettings", BBConstants.BEGBALMODESTATUS), Is.True);
		}

		[Test]
		public void SwitchedInterfaceSettingsAreRestored()
		{
			AppInterfaceServices interfaces = new AppInterfaceServices(_company);
			IAppInterface original;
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
			System.Windows.Forms.TextBox invoice = (System.Windows.Forms.TextBox)page.Controls.Find("txtInvoiceNumber", true)[0];
			System.Windows.Forms.TextBox draw = (System.Windows.Forms.TextBox)page.Controls.Find("txtDrawNumber", true)[0];
			Assert.That(invoice.Text, Is.EqualTo("1000"));
			Assert.That(draw.Text.TrimStart('0', ' '), Is.EqualTo("5"));
			invoice.Text = "2000";
			draw.Text = "42";
			// Leaving the field writes it to the bound settings row.
			foreach (System.Windows.Forms.Binding binding in invoice.DataBindings)
			{
				binding.WriteValue();
				binding.BindingManagerBase.EndCurrentEdit();
			}

			Assert.That(page.OnElementDeactivate(Sage.Windows.Forms.ElementDeactivationDirection.Next), Is.True);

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
				TreeNode node = desktop.Tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Setup Central");
				((ITask)node.Tag).Execute();
				Application.DoEvents();
				SetupCentralFrame frame = Application.OpenForms.OfType<SetupCentralFrame>().Last();
				SetupCentralHubTask row = All(frame.Controls.OfType<SetupCentralHub>().Single()).OfType<SetupCentralHubTask>()
					.Single(r => r.TaskID == "BeginningBalances");
				// The user clicks the task's title.
				LinkLabel title = row.Controls.Find("_ApplicationLink", true).OfType<LinkLabel>().Single();
				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(title, new object[] { new LinkLabelLinkClickedEventArgs(title.Links[0]) });
				Application.DoEvents();

				BBWizardHost host = frame.Controls.OfType<BBWizardHost>().Single();
				string[] pages = host.Pages.Select(p => p.ElementFullClassName.Substring(p.ElementFullClassName.LastIndexOf('.') + 1)).ToArray();
				Assert.That(pages, Has.Member("APYTDPaidTotalsSimplePage").And.Member("AREntrySettingsPage").And.Member("BeforeYouStartPage"));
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
			WorkingSet ws = new WorkingSet();
			ws.AddValue("PreviewMode", false);
			ws.AddValue("AccountingConnection", _company);
			ws.AddValue("TextService", new TextService(System.IO.Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, BBWizardHost.TEXTFILE)));
			PayrollTimeWorkedPage page = new PayrollTimeWorkedPage(ws);
			Form window = new Form();
			window.Controls.Add(page);
			window.Show();
			try
			{
				page.OnOneTimePreActivate();
				DataGridView grid = All(page).OfType<DataGridView>().Single();
				Assert.That(grid.Rows.Count, Is.EqualTo(2));

				grid.CurrentCell = grid.Rows[1].Cells["HOURS"];
				// The user types the time into the cell and leaves it.
				grid.BeginEdit(true);
				grid.EditingControl.Text = "1600";
				grid.NotifyCurrentCellDirty(true);
				grid.EndEdit();
				Assert.That(page.OnElementDeactivate(Sage.Windows.Forms.ElementDeactivationDirection.Next), Is.True);

				Assert.That(PRCommands.Saved.Tables["PREmployeeStates"].Rows[1]["HOURS"], Is.EqualTo(1600m));
				Assert.That(PRCommands.Unlocked, Is.EqualTo(1));
			}
			finally
			{
				window.Close();
			}
		}

		private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		private AREntrySettingsPage OpenARPage()
		{
			WorkingSet ws = new WorkingSet();
			ws.AddValue("PreviewMode", false);
			ws.AddValue("AccountingConnection", _company);
			AREntrySettingsPage page = new AREntrySettingsPage(ws);
			// The page is shown in the wizard's window, which its bindings need.
			System.Windows.Forms.Form window = new System.Windows.Forms.Form();
			window.Controls.Add(page);
			window.Show();
			page.OnOneTimePreActivate();
			return page;
		}
	}
}
