/*
 * Tests the report menu read through SQLReportInfoProvider and changed through
 * ReportDatabaseHelper. All tests share one company made once in a fresh data folder, with a
 * REPORT_MENU of two AP and two GL reports. The company's session is registered in the working set
 * at management scope, and the providers and activity services in the tests rely on it. The
 * add-and-delete test puts AP back as it was, and the move test uses its own application, JC, so
 * the tests do not change each other's rows.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.Security;
using Sage.Data.ELNETIA;

namespace Sage.Business.Reporting.Tests
{
	/// <summary>
	/// The report menu of a company (its REPORT_MENU table on the Pervasive stand-in), through the
	/// ReportMenu entity whose metadata ships with Sage.Business.Reporting.
	/// </summary>
	[TestFixture]
	public class ReportMenuTests
	{
		private ELNETIASession _session;

		[OneTimeSetUp]
		public void MakeCompany()
		{
			// A random root folder keeps every run's company separate.
			string root = Path.Combine(Path.GetTempPath(), "SBR" + Guid.NewGuid().ToString("N").Substring(0, 8));
			string company = Path.Combine(root, "Company1");
			Directory.CreateDirectory(company);
			// SAGE_DATA_FOLDER points the data layer at the new root before the session is opened.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
			_session = new ELNETIASession(company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(_session);
			// Providers built without arguments below find the company through this session.
			new WorkingSet().AddValue(Constants.Session, _session, WorkingSetScope.Management);
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				foreach (string text in new[] {
					"CREATE TABLE REPORT_MENU (ReportMenuId INTEGER PRIMARY KEY, Application TEXT, Name TEXT, GroupPath TEXT, FilePath TEXT, GroupOrder INT, ActivityId TEXT)",
					"INSERT INTO REPORT_MENU (Application, Name, GroupPath, FilePath, GroupOrder, ActivityId) VALUES ('AP', 'Aging', 'Reports', 'aging.rpt', 0, 'a1'), ('AP', 'Vendors', 'Reports\\Lists', 'vendors.rpt', 0, 'a2'), ('GL', 'Trial Balance', 'Reports', 'tb.rpt', 0, 'a3'), ('GL', 'Budget', 'Reports', 'budget.rpt', 1, 'a4')" })
				{
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText = text;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		private static string[] Titles(string app)
		{
			IReportElementInfoCollection reports = new SQLReportInfoProvider().GetReportElements(app);
			// The collection is indexed by position. Sorting the titles makes the checks
			// independent of menu order.
			return Enumerable.Range(0, reports.Count()).Select(i => reports[i].Title).OrderBy(t => t).ToArray();
		}

		[Test]
		public void TheReportsOfAnApplicationAreListed()
		{
			Assert.That(Titles("GL"), Is.EqualTo(new[] { "Budget", "Trial Balance" }));
			// An application with no rows gives an empty list rather than an error.
			Assert.That(Titles("PR"), Is.Empty);
		}

		[Test]
		public void AReportMenuRowIsAddedAndDeletedWithItsActivity()
		{
			// The AP table is read only for its schema. GroupOrder and ActivityId are left for the
			// add to fill in.
			DataTable menu = new SQLReportInfoProvider().GetReportElementsInDataTable("AP");
			DataRow added = menu.NewRow();
			added["Application"] = "AP";
			added["Name"] = "Checks";
			added["GroupPath"] = "Reports";
			added["FilePath"] = "checks.rpt";

			ReportDatabaseHelper.AddDeleteReportMenuRow(added, ReportDatabaseHelper.UpdateType.Add);
			// Reads the row back to get the values the add assigned.
			DataRow stored = new SQLReportInfoProvider().GetReportElementsInDataTable("AP").Select("Name = 'Checks'").Single();
			ActivityServices activity = new ActivityServices { SessionInfo = _session };
			activity.GetActivityById((string)stored["ActivityId"]);

			Assert.That(Titles("AP"), Is.EqualTo(new[] { "Aging", "Checks", "Vendors" }));
			// In the "Reports" group AP already has Aging at order 0, so Checks becomes 1. Vendors
			// sits in a different group.
			Assert.That(stored["GroupOrder"], Is.EqualTo(1), "last of its group");
			Assert.That(activity.CachedActivity.Description, Is.EqualTo("Report Reports\\Checks"));

			// Deleting the stored row also removes its activity, so looking it up again throws.
			ReportDatabaseHelper.AddDeleteReportMenuRow(stored, ReportDatabaseHelper.UpdateType.Delete);

			Assert.That(Titles("AP"), Is.EqualTo(new[] { "Aging", "Vendors" }));
			Assert.Throws<ArgumentException>(() => activity.GetActivityById((string)stored["ActivityId"]));
		}

		[Test]
		public void AReportMovedLaterInItsGroupTakesTheRequestedPlace()
		{
			foreach (string name in new[] { "First", "Second", "Third", "Fourth" })
			{
				DataRow added = new SQLReportInfoProvider().GetReportElementsInDataTable("JC").NewRow();
				added["Application"] = "JC";
				added["Name"] = name;
				added["GroupPath"] = "Reports";
				added["FilePath"] = name + ".rpt";
				// Each add puts its report last, so First, Second, Third and Fourth take orders 0
				// to 3.
				ReportDatabaseHelper.AddDeleteReportMenuRow(added, ReportDatabaseHelper.UpdateType.Add);
			}
			DataRow moved = new SQLReportInfoProvider().GetReportElementsInDataTable("JC").Select("Name = 'First'").Single();
			moved["GroupOrder"] = 2;

			// Moving First from 0 to 2 shifts Second and Third up one place. Fourth keeps order 3.
			ReportDatabaseHelper.UpdateReportMenuRow(moved, ReportDatabaseHelper.UpdateType.Move);

			string[] order = new SQLReportInfoProvider().GetReportElementsInDataTable("JC").Select("", "GroupOrder").Select(r => (string)r["Name"]).ToArray();
			Assert.That(order, Is.EqualTo(new[] { "Second", "Third", "First", "Fourth" }));
		}
	}
}
