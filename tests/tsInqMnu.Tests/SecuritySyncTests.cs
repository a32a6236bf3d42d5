/*
 * Each test creates a company folder under a new data folder, opens a session on it, establishes
 * its connections and stores the session in the working set. It then calls
 * ActivityClass.GetActivities and seeds a reports category tree (RI containing APR) and a role R1.
 * Menus writes identical default and user AP menus, and ReportsUpdated calls the COM component
 * ReportingUpdated for an application. Rows and Sql open their own connections to the company
 * database to read and write the security tables directly. The tests check activities, categories,
 * nested-set numbers and role links after a first sync, after a resync that drops a report, and
 * after a rename through SecurityActivityUpdater.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using NUnit.Framework;
using Sage.Activation;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Business.Reporting;
using Sage.Business.Security;
using Sage.Configuration;
using Sage.Data.ELNETIA;

namespace tsInqMnu.Tests
{
	/// <summary>
	/// The report activities of the company's security data, kept in step with the report menus by the
	/// COM class ReportingUpdated, and renamed by SecurityActivityUpdater.
	/// </summary>
	[TestFixture]
	public class SecuritySyncTests
	{
		private string _reports;
		private ELNETIASession _session;

		[SetUp]
		public void SetUp()
		{
			string data = Path.Combine(Path.GetTempPath(), "inqsec-" + Guid.NewGuid().ToString("N"));
			string company = Path.Combine(data, "Company1");
			Directory.CreateDirectory(company);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", data);
			_reports = Path.Combine(Paths.Accounting.ApplicationDataFolder, "Accounting", "Report");
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications").SetValue("Applications", "AP", "Accounts Payable");
			_session = new ELNETIASession(company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(_session);
			// Stored at Management scope before the session is fetched through
			// SessionFactoryLoader on the next statement.
			new WorkingSet().SetValue(Constants.Session, _session, WorkingSetScope.Management);

			// the company's security setup: the reports tree and the administrators' role
			ActivityClass.GetActivities(EntityServiceFactory.Create(SessionFactoryLoader.GetSession()));
			// LEFT_NUMBER and RIGHT_NUMBER are nested-set bounds: RI (1–4) encloses APR (2–3).
			// After one sync with two reports, each report category takes two numbers inside APR,
			// giving APR 2–7 and RI 1–8.
			Sql("INSERT INTO SEC_ACTIVITY_CATEGORIES (SASACCI, ACTIVITY_CATEGORY_NAME, PARENT_SASACCI, LEFT_NUMBER, RIGHT_NUMBER) VALUES ('RI', 'Reports and Inquiries', NULL, 1, 4), ('APR', 'AP Reports', 'RI', 2, 3)",
				"INSERT INTO SEC_ROLES VALUES ('R1', 'Application Administrator')");
		}

		/// <summary>
		/// Each call creates a new COM instance by its ProgID and runs one update for the given
		/// application.
		/// </summary>
		private static void ReportsUpdated(string app)
		{
			((IReportingUpdated)TypeFactory.CreateCOMComponent("Sage.Business.Reporting.ReportingUpdated")).ReportsUpdated(app);
		}

		private void Menus(params string[][] reports)
		{
			MnuFiles.Write(Path.Combine(_reports, "AP.mnu"), reports);
			// Both menus hold the same entries, so merging the user menu with the default gives
			// exactly these reports.
			MnuFiles.Write(Path.Combine(_reports, "APuser.mnu"), reports);
		}

		[Test]
		public void AReportMenuChangeAddsEachReportsActivityInItsCategoryGrantedToTheAdministrators()
		{
			Menus(new[] { "Aging", "", "ap/aging.rpt" }, new[] { "Vendor List", "Lists", "ap/vendors.rpt" });

			ReportsUpdated("AP");

			// Activities are named "AP - <title>.Report", get alternate IDs AP6010 and AP6011 in
			// menu order, and use the bare title as the display name.
			Assert.That(Rows("SELECT ACTIVITY_NAME, ALTERNATE_ACTIVITY_ID, DISPLAY_NAME FROM SEC_ACTIVITIES"),
				Is.EquivalentTo(new[] { "AP - Aging.Report|AP6010|Aging", "AP - Vendor List.Report|AP6011|Vendor List" }));
			// Each report gets its own category directly under APR. The Lists sub menu adds no
			// level of its own, since Vendor List sits beside Aging.
			Assert.That(Rows("SELECT c.ACTIVITY_CATEGORY_NAME, c.PARENT_SASACCI, c.DISPLAYED, c.LEFT_NUMBER, c.RIGHT_NUMBER FROM SEC_ACTIVITY_CATEGORIES c ORDER BY c.LEFT_NUMBER"),
				Is.EqualTo(new[] { "Reports and Inquiries||1|1|8", "AP Reports|RI|1|2|7", "AP - Aging.Report|APR|1|3|4", "AP - Vendor List.Report|APR|1|5|6" }), "the tree renumbered");
			Assert.That(Rows("SELECT a.ACTIVITY_NAME, c.ACTIVITY_CATEGORY_NAME FROM SEC_CATEGORY_ACTIVITIES l JOIN SEC_ACTIVITIES a ON a.ACTIVITY_ID = l.ACTIVITY_ID JOIN SEC_ACTIVITY_CATEGORIES c ON c.SASACCI = l.SASACCI"),
				Is.EquivalentTo(new[] { "AP - Aging.Report|AP - Aging.Report", "AP - Vendor List.Report|AP - Vendor List.Report" }));
			// Role R1 is granted both activities here and both report categories below.
			Assert.That(Rows("SELECT a.ACTIVITY_NAME FROM SEC_ROLE_ACTIVITIES r JOIN SEC_ACTIVITIES a ON a.ACTIVITY_ID = r.ACTIVITY_ID WHERE r.ROLE_ID = 'R1'"),
				Is.EquivalentTo(new[] { "AP - Aging.Report", "AP - Vendor List.Report" }));
			Assert.That(Rows("SELECT c.ACTIVITY_CATEGORY_NAME FROM SEC_ROLE_CATEGORIES r JOIN SEC_ACTIVITY_CATEGORIES c ON c.SASACCI = r.SASACCI WHERE r.ROLE_ID = 'R1'"),
				Is.EquivalentTo(new[] { "AP - Aging.Report", "AP - Vendor List.Report" }));
		}

		[Test]
		public void ResyncingKeepsTheReportsStillListedAndDeletesTheActivitiesOfThoseDropped()
		{
			Menus(new[] { "Aging", "", "ap/aging.rpt" }, new[] { "Checks", "", "ap/checks.rpt" });
			ReportsUpdated("AP");
			// Aging's ID is captured so the resync can be shown to keep its existing row rather
			// than recreating it.
			string[] aging = Rows("SELECT ACTIVITY_ID FROM SEC_ACTIVITIES WHERE ACTIVITY_NAME = 'AP - Aging.Report'");

			Menus(new[] { "Aging", "", "ap/aging.rpt" });
			ReportsUpdated("AP");

			// Only Aging's activity is left; the activity of the dropped Checks report is deleted.
			Assert.That(Rows("SELECT ACTIVITY_ID FROM SEC_ACTIVITIES"), Is.EqualTo(aging));
			Assert.That(Rows("SELECT ACTIVITY_CATEGORY_NAME, DISPLAYED FROM SEC_ACTIVITY_CATEGORIES WHERE PARENT_SASACCI = 'APR'"), Is.EqualTo(new[] { "AP - Aging.Report|1" }));
			Assert.That(Rows("SELECT ACTIVITY_ID FROM SEC_CATEGORY_ACTIVITIES"), Is.EqualTo(aging), "no link is added twice");
			Assert.That(Rows("SELECT ACTIVITY_ID FROM SEC_ROLE_ACTIVITIES"), Is.EqualTo(aging));
			// A single R1 category grant is left after the resync.
			Assert.That(Rows("SELECT ROLE_ID FROM SEC_ROLE_CATEGORIES"), Is.EqualTo(new[] { "R1" }));
		}

		[Test]
		public void RenamingAReportRenamesItsActivityAndCategory()
		{
			Menus(new[] { "Aging", "", "ap/aging.rpt" });
			ReportsUpdated("AP");

			SecurityActivityUpdater updater = new SecurityActivityUpdater("AP");
			// UpdateReport looks the activity up by its old title and returns true when found. It
			// renames the activity's name, description and display name, and the category's name
			// and display name.
			Assert.IsTrue(updater.UpdateReport("Aging", "Aged Payables"));

			Assert.That(Rows("SELECT ACTIVITY_NAME, DESCRIPTION, DISPLAY_NAME FROM SEC_ACTIVITIES"), Is.EqualTo(new[] { "AP - Aged Payables.Report|AP - Aged Payables.Report|Aged Payables" }));
			Assert.That(Rows("SELECT ACTIVITY_CATEGORY_NAME, DISPLAY_NAME FROM SEC_ACTIVITY_CATEGORIES WHERE PARENT_SASACCI = 'APR'"), Is.EqualTo(new[] { "AP - Aged Payables.Report|Aged Payables" }));
			// The old title no longer matches any activity after the rename, so the call returns
			// false.
			Assert.IsFalse(updater.UpdateReport("Aging", "Older"), "no activity of that name");
		}

		private string[] Rows(string select)
		{
			// Each row becomes its values joined with '|'. A NULL column gives an empty field, as
			// in "Reports and Inquiries||1|1|8".
			DataTable table = new DataTable();
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandText = select;
					using (DbDataReader reader = command.ExecuteReader())
						table.Load(reader);
				}
			}
			List<string> rows = new List<string>();
			foreach (DataRow row in table.Rows)
				rows.Add(string.Join("|", row.ItemArray));
			return rows.ToArray();
		}

		private void Sql(params string[] texts)
		{
			// The statements run in order on one connection, each with its own command and no
			// transaction, so if one fails the earlier ones stay applied.
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				foreach (string text in texts)
				{
					using (DbCommand command = connection.CreateCommand())
					{
						command.CommandText = text;
						command.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
