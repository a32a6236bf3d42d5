using System.Data;
using System.Threading;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.AOF.Tests;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA.Tests;
using Sage.Data.ELNETIA;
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

	/// <summary>The beginning-balances assistant's settings on a new company's data.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class BegBalTests
	{
		private AccountingConnectionInfo _company;

		[OneTimeSetUp]
		public void NewCompany()
		{
			Metadata.WriteComponents("AR_Entity_Commands", typeof(ARCommands), "");
			_company = CompanyData.Create(
				"CREATE TABLE CTL_TS_INTERFACES (SRCAPPL TEXT, DSTAPPL TEXT, CRTENTR INTEGER, UPDCTRL INTEGER, CTRLTOT INTEGER)",
				"INSERT INTO CTL_TS_INTERFACES VALUES ('AR', 'GL', 1, 1, 0)",
				"CREATE TABLE ARM_MASTER_AR_SETTINGS (SLSTINV TEXT, SLSTINN INTEGER, SDRWNUM INTEGER)");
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
