/*
 * Each test points SAGE_DATA_FOLDER at a new temporary folder, registers AP and JC as installed
 * applications, writes .mnu files with MnuFiles, and checks how MnuDesignProvider and MnuServices
 * read, create, merge and clean the default and user menus.
 */
using System;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Sage.Business.Reporting;
using Sage.Configuration;

namespace tsInqMnu.Tests
{
	[TestFixture]
	public class MnuServicesTests
	{
		private string _reports;

		[SetUp]
		public void SetUp()
		{
			string data = Path.Combine(Path.GetTempPath(), "inqmnu-" + Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", data);
			// Derived only after SAGE_DATA_FOLDER is set, so each test gets its own reports
			// folder.
			_reports = Path.Combine(Paths.Accounting.ApplicationDataFolder, "Accounting", "Report");
			IKeyedValues apps = DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications");
			apps.SetValue("Applications", "AP", "Accounts Payable");
			apps.SetValue("Applications", "JC", "Job Cost");
		}

		private static string[] Titles(IDesignInfoCollection designs)
		{
			// Titles are listed in the collection's index order, so EqualTo checks order as well
			// as content.
			return Enumerable.Range(0, designs.Count).Select(i => designs.DesignInfo(i).Title).ToArray();
		}

		[Test]
		public void UserMenuIsMadeFromTheDefaultAndListsItsCrystalReports()
		{
			MnuFiles.Write(Path.Combine(_reports, "AP.mnu"), new[] { "Aging", "", "ap/aging.rpt" }, new[] { "1099s", "Forms", "ap/1099.rpt" });
			MnuFiles.Write(Path.Combine(_reports, "JC.mnu"), new[] { "Job Status", "", "jc/status.rpt" });

			// Only the default menus exist beforehand, and InstalledDesigns creates APuser.mnu
			// from AP.mnu. AP counts 2 because the entry in the Forms sub menu is included.
			IAppDesignInfoCollection[] apps = new MnuDesignProvider().InstalledDesigns();

			Assert.That(File.Exists(Path.Combine(_reports, "APuser.mnu")), Is.True);
			Assert.That(apps.Select(a => a.AppAbbrev + ":" + a.DesignInfoCollection.Count), Is.EquivalentTo(new[] { "AP:2", "JC:1" }));
			// The reports from every application's menus are combined; EquivalentTo ignores their
			// order.
			Assert.That(MnuServices.GetCrystalReportsFromReportMenus(), Is.EquivalentTo(new[] { "ap/aging.rpt", "ap/1099.rpt", "jc/status.rpt" }));
		}

		[Test]
		public void DefaultDesignsMissingFromTheUserMenuAreMergedIn()
		{
			MnuFiles.Write(Path.Combine(_reports, "AP.mnu"), new[] { "Aging", "", "ap/aging.rpt" }, new[] { "Checks", "", "ap/checks.rpt" });
			MnuFiles.Write(Path.Combine(_reports, "APuser.mnu"), new[] { "Aging", "", "ap/aging.rpt" });

			IDesignInfoCollection designs = new MnuDesignProvider().DesignsFromAppAbbreviation("AP");

			// Aging comes from the user menu, and Checks, which only the default menu has, is
			// appended after it.
			Assert.That(Titles(designs), Is.EqualTo(new[] { "Aging", "Checks" }));
		}

		[Test]
		public void CleaningTheUserMenuDropsTheListedFormsAndKeepsTheRest()
		{
			string user = Path.Combine(_reports, "APuser.mnu");
			// The entries under the "Forms" and "PPS Reporting" sub menus are removed, and Aging,
			// with no sub menu, is kept.
			MnuFiles.Write(user, new[] { "Aging", "", "ap/aging.rpt" }, new[] { "1099s", "Forms", "ap/1099.rpt" }, new[] { "Vendor Forms", "PPS Reporting", "ap/pps.rpt" });

			MnuServices.CleanUserMnuFiles("AP");

			Assert.That(Titles(new MnuDesignProvider().DesignsFromFileAndPath(user)), Is.EqualTo(new[] { "Aging" }));
		}
	}
}
