/*
 * Tests company settings services on folders made by CompanyData. CompanyInfoServices reads and
 * saves the company information row, and AppInterfaceServices activates interfaces between
 * applications. ConfigurationService keeps the Setup Central state and task states, and
 * ReportTaskRetriever finds task XML in a catalog file. Saves are checked by reading back through
 * new service instances.
 */
using System.IO;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA.Tests
{
	[TestFixture]
	public class CompanySettingsTests
	{
		[Test]
		public void HybridCompanyIsMadeAccrualWithoutBatchTotals()
		{
			// ACTMTHD 2 reads back as AccrualCash, and BTCHTOT 1 as batch totals on.
			AccountingConnectionInfo company = CompanyData.Create(
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme', '', '', 'Oslo', '', '', '', 2, 1, '', 0, '', '', '', 'F1', 'Main')");
			CompanyInfoServices service = new CompanyInfoServices(company);
			ICompanyInfo info = service.GetCompanyInfo();
			Assert.AreEqual(AccountingMethodEnum.AccrualCash, info.AccountingMethod);

			info.BatchTotal = false;
			info.AccountingMethod = AccountingMethodEnum.Accrual;
			service.SaveCompanyInfo(info);

			// A new service rereads the row, showing that the save reached the database and left
			// the company name unchanged.
			ICompanyInfo saved = new CompanyInfoServices(company).GetCompanyInfo();
			Assert.AreEqual(AccountingMethodEnum.Accrual, saved.AccountingMethod);
			Assert.IsFalse(saved.BatchTotal);
			Assert.AreEqual("Acme", saved.CompanyName);
		}

		[Test]
		public void InterfaceIsActivatedAndItsSettingsChanged()
		{
			AccountingConnectionInfo company = CompanyData.Create(
				"CREATE TABLE CTL_TS_INTERFACES (SRCAPPL TEXT, DSTAPPL TEXT, CRTENTR INTEGER, UPDCTRL INTEGER, CTRLTOT INTEGER)");
			AppInterfaceServices service = new AppInterfaceServices(company);
			IAppInterface appInterface;
			// An empty interface table has no active PR to GL interface.
			Assert.IsFalse(service.GetActiveInterfaceInfo("PR", "GL", out appInterface));

			// Activating the same pair twice updates the existing row: one row remains, holding
			// the second call's settings.
			service.ActivateInterface("PR", "GL", true, PostingSettingEnum.Automatically, false);
			service.ActivateInterface("PR", "GL", false, PostingSettingEnum.Manually, false);

			Assert.IsTrue(service.GetActiveInterfaceInfo("PR", "GL", out appInterface));
			Assert.AreEqual("GL", appInterface.DestinationApplication);
			Assert.IsFalse(appInterface.CreateEntries);
			Assert.AreEqual(PostingSettingEnum.Manually, appInterface.PostingSetting);
			Assert.AreEqual(1, CompanyData.Query(company, "SELECT * FROM CTL_TS_INTERFACES").Rows.Count);
		}

		[Test]
		public void SetupCentralKeepsTheFoldersSetupAndTaskStates()
		{
			// Makes sure the shared session exists before ConfigurationService is created.
			CompanyData.Session();
			Directory.CreateDirectory(ConfigurationService.SetupCentralSupportingFilesFolder);
			// Task order in the file is the order SetupTasks returns and the order
			// AllPriorTasksAreComplete checks against.
			File.WriteAllText(Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "SetupCentralTasks.xml"),
				"<SetupTasks><Task ID='GL' Title='General ledger'/><Task ID='AP' Title='Payables'/><Task ID='GoLive'/></SetupTasks>");
			ConfigurationService config = new ConfigurationService();
			Assert.AreEqual(SetupState.New, config.SetupCentralState);
			// Moving to First_Time puts the data folder into setup mode.
			config.SetupCentralState = SetupState.First_Time;
			config.SetSetupTaskState("GL", SetupTaskState.Completed);
			config.SetSetupTaskState("AP", SetupTaskState.InProgress);

			ConfigurationService again = new ConfigurationService();
			CollectionAssert.AreEqual(new string[] { "GL", "AP", "GoLive" }, again.SetupTasks);
			Assert.AreEqual("Payables", ((System.Xml.XmlElement)again.GetTaskConfiguration("AP")).GetAttribute("Title"));
			Assert.IsTrue(again.DataFolderSettings.SetupMode);
			// AP's only prior task, GL, is completed, while GoLive's prior task AP is still in
			// progress. Tasks never set read as NotStarted.
			Assert.IsTrue(again.AllPriorTasksAreComplete("AP"));
			Assert.IsFalse(again.AllPriorTasksAreComplete("GoLive"));
			Assert.AreEqual(SetupTaskState.NotStarted, again.GetSetupTaskState("GoLive"));

			// Production turns setup mode off, as a new DatabaseFolderSettings then reports.
			again.DataFolderSettings.SetupState = SetupState.Production;
			Assert.IsFalse(new DatabaseFolderSettings().SetupMode);
		}

		[Test]
		public void ReportTaskIsFoundByItsId()
		{
			string catalog = Path.Combine(Path.GetTempPath(), "reporttasks-" + System.Guid.NewGuid().ToString("N") + ".xml");
			File.WriteAllText(catalog, "<Catalog><TaskElement Assembly='tsShellTasks'><TaskInfo ID='BS' ShortName='Billing summary'/></TaskElement><TaskInfo ID='CI' ShortName='Inquiry'/></Catalog>");
			ReportTaskRetriever retriever = new ReportTaskRetriever(catalog);
			// A task inside a TaskElement comes back as that whole element's XML, and a top-level
			// task as its own element; both are re-serialized with double quotes. An unknown ID
			// gives null.
			StringAssert.StartsWith("<TaskElement Assembly=\"tsShellTasks\"><TaskInfo ID=\"BS\"", retriever.GetTaskXml("BS"));
			StringAssert.StartsWith("<TaskInfo ID=\"CI\"", retriever.GetTaskXml("CI"));
			Assert.IsNull(retriever.GetTaskXml("XX"));
		}
	}
}
