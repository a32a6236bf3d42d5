using System;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.AOF.Tests;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA.Tests;
using Sage.Data.ELNETIA;
using Sage.Desktop;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral.Tests
{
	/// <summary>The general ledger service at the door of the accounting server: closing prior periods is recorded.</summary>
	public class GLCommands
	{
		public static int Closed;

		public void CloseAllPriorPeriods(WorkingSet ws)
		{
			Closed++;
		}
	}

	/// <summary>Setup Central on a new company's data, as the desktop opens it from its catalog.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class SetupCentralTests
	{
		private AccountingConnectionInfo _company;

		[OneTimeSetUp]
		public void NewCompany()
		{
			Metadata.WriteComponents("GL_Entity_Commands", typeof(GLCommands), "");
			_company = CompanyData.Create(
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme', '', '', 'Oslo', '', '', '', 2, 1, '', 0, '', '', '', 'F1', 'Main')",
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, DATAPTH TEXT, ASKNAME INTEGER)",
				"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)");
			ELNETIASession session = new ELNETIASession(_company.Database, "ann", "pw");
			ConnectionProvider.EstablishCompanyConnections(session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, session, WorkingSetScope.Management);
		}

		private WorkingSet Shared()
		{
			WorkingSet ws = new WorkingSet();
			ws.AddValue("AccountingConnection", _company);
			return ws;
		}

		[Test, Order(1)]
		public void OnNewDataTheDesktopOpensTheWelcomeWizard()
		{
			DesktopForm desktop = new DesktopForm();
			desktop.Show();
			try
			{
				TreeNode node = desktop.Tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Setup Central");
				((ITask)node.Tag).Execute();
				Application.DoEvents();
				SetupCentralFrame frame = Application.OpenForms.OfType<SetupCentralFrame>().Last();

				Assert.That(frame.Controls.OfType<WelcomePagesWizard>().Single().Visible, Is.True);
			}
			finally
			{
				desktop.Close();
			}
		}

		[Test]
		public void TheConfigurationCheckReportsAMissingGeneralLedgerAsAnError()
		{
			WorkingSet ws = Shared();

			new ConfigurationCheckElement(ws).OnElementActivate();

			Assert.That(ws.GetValue("ConfigurationCheck_CanContinue"), Is.EqualTo(false));
			Assert.That(((StringCollection)ws.GetValue("ConfigurationCheckSortedWarningKeys")).Cast<string>(), Has.Member("General Ledger is not installed"));
		}

		[Test]
		public void EnforcingTheConfigurationTurnsBatchTotalsOffAndHybridIntoAccrual()
		{
			new EnforceRequiredConfigurationElement(Shared()).OnOneTimePreActivate();

			ICompanyInfo info = new CompanyInfoServices(_company).GetCompanyInfo();
			Assert.That(info.BatchTotal, Is.False);
			Assert.That(info.AccountingMethod, Is.EqualTo(AccountingMethodEnum.Accrual));
		}

		[Test]
		public void GoingLiveClosesThePriorPeriodsAndSetsProduction()
		{
			ConfigurationService config = new ConfigurationService();
			config.SetSetupTaskState("BeginningBalances", SetupTaskState.Completed);
			GoLive task = new GoLive();
			((IRequireWorkingSet)task).WorkingSet = Shared();
			task.TaskID = "GoLive";

			Assert.That(task.CheckPreconditions(), Is.True);
			Assert.That(task.Invoke(), Is.True);
			Assert.That(GLCommands.Closed, Is.EqualTo(1));
			Assert.That(config.DataFolderSettings.SetupState, Is.EqualTo(SetupState.Production));
		}
	}
}
