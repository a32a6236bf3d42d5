/*
 * Builds a throwaway installation folder whose core database holds security tables for two roles
 * and one user, then checks how ReportDataHelpers reads reports from them. The one-time setup
 * points SAGE_DATA_FOLDER at the folder, opens the core connection for a session, stores that
 * session in the management working set and turns security on before it creates and fills the
 * tables. Every test reads the same rows. The tests expect the activity with an empty TASK to be
 * left out and repeated grants to be collapsed.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using NUnit.Framework;
using Sage.AOF;
using Sage.Configuration;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.ReportAccessor.Tests
{
	/// <summary>
	/// The reports of security roles and users, read from the core data of an installation made for the
	/// test: role R1 holds the reports A1 (granted twice) and A2 and an activity that is no report; R2
	/// holds A2 and A4; ann holds both roles.
	/// </summary>
	[TestFixture]
	public class ReportDataHelpersTests
	{
		private string _root;

		[OneTimeSetUp]
		public void MakeInstallation()
		{
			// A GUID suffix keeps repeated runs from sharing a folder, and the teardown deletes
			// the folder with everything inside it.
			_root = Path.Combine(Path.GetTempPath(), "reportroles-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(_root);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			ELNETIASession session = new ELNETIASession(_root, "ann", "");
			ConnectionProvider.EstablishCoreConnection(session);
			new WorkingSet().AddValue(Constants.Session, session, WorkingSetScope.Management);
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", "true");
			// The tables are made through a separate connection on the session's core connection
			// string. USER_ID compares without case, so a lookup of the user matches however the
			// name is cased.
			using (tsDbConnection core = new tsDbConnection(session.CoreConnection.ConnectionString))
			{
				core.Open();
				// A1 is granted to R1 twice and A2 to both roles, which gives the repeats the
				// tests count. A3 has empty application and task values.
				foreach (string text in new[] {
					"CREATE TABLE SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
					"CREATE TABLE SEC_ACTIVITIES (ACTIVITY_ID TEXT PRIMARY KEY, ACTIVITY_NAME TEXT, DESCRIPTION TEXT, DISPLAY_NAME TEXT, ALTERNATE_ACTIVITY_ID TEXT, TASK TEXT)",
					"CREATE TABLE SEC_ROLE_ACTIVITIES (ROLE_ID TEXT, ACTIVITY_ID TEXT)",
					"INSERT INTO SEC_ACTIVITIES (ACTIVITY_ID, DESCRIPTION, ALTERNATE_ACTIVITY_ID, TASK) VALUES ('A1', 'Aging', 'AP1000', 'RN'), ('A2', 'Job List', 'JC1000', 'LN'), ('A3', 'Invoices', '', ''), ('A4', 'Trial Balance', 'GL1000', 'RN')",
					"INSERT INTO SEC_ROLE_ACTIVITIES VALUES ('R1', 'A1'), ('R1', 'A2'), ('R1', 'A1'), ('R1', 'A3'), ('R2', 'A2'), ('R2', 'A4')",
					"INSERT INTO SEC_USER_ROLES VALUES ('ann', 'R1'), ('ann', 'R2')" })
				{
					using (DbCommand command = core.CreateCommand())
					{
						command.CommandText = text;
						command.ExecuteNonQuery();
					}
				}
			}
		}

		[OneTimeTearDown]
		public void RemoveInstallation()
		{
			Directory.Delete(_root, true);
		}

		/// <summary>
		/// Sorts the activity ids so the assertions do not depend on the row order the helper
		/// returns.
		/// </summary>
		private static string[] Activities(DataTable reports)
		{
			return reports.Rows.Cast<DataRow>().Select(r => (string)r["SecurityActivityId"]).OrderBy(a => a).ToArray();
		}

		[Test]
		public void ARolesTwoReportsAreListedOnceEach()
		{
			DataTable reports = ReportDataHelpers.GetReportsForSecurityRole("R1");

			Assert.That(Activities(reports), Is.EqualTo(new[] { "A1", "A2" }));
			Assert.That(reports.Select("SecurityActivityId = 'A1'").Single()["Description"], Is.EqualTo("Aging"));
		}

		[Test]
		public void AUsersReportsFromAllRolesAreListedOnceAndTheRepeatsToldApart()
		{
			string xml;
			DataTable reports = ReportDataHelpers.GetReportsForSecurityUser_WithoutDuplicates("ann", out xml);

			Assert.That(Activities(reports), Is.EqualTo(new[] { "A1", "A2", "A4" }));
			Assert.That(xml, Does.StartWith("3 reports were found."));
			Assert.That(xml, Does.Contain("1 duplicate reports were found."));
			// The expected line for A4 pairs its description with GL, the leading letters of its
			// GL1000 id, and with its RN task.
			Assert.That(xml, Does.Contain("Description: Trial Balance, Application:GL, Task,RN"));
			// A2 carries JC1000 and LN, and the lower-case query still matches, so application and
			// task compare without case. The second call is false because the JC report's task is
			// LN, not RN.
			Assert.That(ReportDataHelpers.IsReportAccessibleToUser(reports, "jc", "ln"), Is.True);
			Assert.That(ReportDataHelpers.IsReportAccessibleToUser(reports, "JC", "RN"), Is.False);
		}
	}
}
