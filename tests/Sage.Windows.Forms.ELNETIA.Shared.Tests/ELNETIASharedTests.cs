/*
 * Builds a temporary company folder with a one-entity operations catalog and a few tables, and
 * registers its session in the management working set. It then drives shared WinForms pieces
 * against that company: the vendor insurance form reached through COM, the list data provider, the
 * data-file accessibility check, the agent activator and the custom description replacer. Modal
 * dialogs are handled by WhenOpen, which polls the open forms on a WinForms timer so that a
 * callback can read or press a dialog while the call that opened it is still blocked. Sql runs raw
 * statements on the company connection, both in setup and in the middle of a test. The tests rely
 * on the environment variable, session and tables that MakeCompany creates.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Activation;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.ApplicationAccessor;

namespace Sage.Windows.Forms.ELNETIA.Shared.Tests
{
	/// <summary>
	/// 097 on one company of the Pervasive stand-in, the session of the test process. Message boxes
	/// are read and closed as they open. Runs under Xvfb.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class ELNETIASharedTests
	{
		/// <summary>
		/// Random temporary folder that serves as the data folder; RemoveCompany deletes it with
		/// everything under it.
		/// </summary>
		private string _root;
		private ELNETIASession _session;

		[OneTimeSetUp]
		public void MakeCompany()
		{
			// Eight hex characters of a new GUID give each run its own folder.
			_root = Path.Combine(Path.GetTempPath(), "SWS" + Guid.NewGuid().ToString("N").Substring(0, 8));
			string company = Path.Combine(_root, "Company1");
			Directory.CreateDirectory(Path.Combine(_root, "metadata"));
			Directory.CreateDirectory(company);
			// Points SAGE_DATA_FOLDER at the temporary root, whose metadata folder holds the
			// catalog written below.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			// The catalog maps the entity and operation pair Vendors/All to a SELECT on APVEN over
			// the company-folder connection; the provider's Command "Vendors,All" names this row.
			DataTable operations = new DataTable("EntityOperations");
			foreach (string column in new[] { "Entity", "OperationSet", "TableName", "Command", "BuilderComponent", "ConnectionType" })
				operations.Columns.Add(column, typeof(string));
			operations.Rows.Add("Vendors", "All", "APVEN", "SELECT VENDOR, VNAME FROM APVEN ORDER BY VENDOR", null, "CompanyDataFolderConnection");
			// The schema and the rows go to separate .sch and .dta files, so the table can be read
			// back with its column types.
			operations.WriteXmlSchema(Path.Combine(_root, "metadata", "EntityOperations.sch"));
			operations.WriteXml(Path.Combine(_root, "metadata", "EntityOperations.dta"));

			_session = new ELNETIASession(company, "ann", "");
			ConnectionProvider.EstablishCompanyConnections(_session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, _session, WorkingSetScope.Management);
			// APVEN feeds the list provider; ZZ_FILE_SCAN_DATA lists MASTER.GLM but not
			// MASTER.JCM; the CTL_TS_SECTIONS row with code 69 holds the text the replacer test
			// expects.
			Sql("CREATE TABLE APVEN (VENDOR TEXT, VNAME TEXT)",
				"INSERT INTO APVEN VALUES ('10-1', 'Acme Supply'), ('2-7', 'Birch Lumber')",
				"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"CREATE TABLE ZZ_FILE_SCAN_CORRUPT_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"INSERT INTO ZZ_FILE_SCAN_DATA VALUES ('MASTER', 'GLM')",
				"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, FILECOD INTEGER, ASKNAME INTEGER, DATAPTH TEXT)",
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"INSERT INTO CTL_TS_SECTIONS VALUES (69, 0, 0, 'account type')");
		}

		[OneTimeTearDown]
		public void RemoveCompany()
		{
			Directory.Delete(_root, true);
		}

		[Test]
		public void InsuranceFormByProgId_ReturnsTheValuesEditedInIt()
		{
			IAPVendorInsuranceLauncher launcher = (IAPVendorInsuranceLauncher)TypeFactory.CreateCOMComponent("Sage.Compliance.VendorInsuranceForm");
			double limit = 500000;
			launcher.SetVendorInfo(1, "10-1");
			// Seeds one policy. The date triples run month, day, year, so the dates are 1/15/2026
			// and 12/31/2026, and the received date is left at 0/0/0.
			launcher.AddInsuranceValues(true, false, "Acme Mutual", "P-1", false, 0, 0, 0, false, 1, 15, 2026, 12, 31, 2026, ref limit);

			bool dirty, ok;
			// Queued before ShowForm, because ShowForm is modal and returns only after this
			// callback presses the accept button.
			WhenOpen<APVendorInsurance>(form =>
			{
				// The editor is the single APVendorInsuranceControl inside the form's only
				// FlowLayoutPanel; Single throws if that layout changes.
				APVendorInsuranceControl insurance = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<APVendorInsuranceControl>().Single();
				insurance.Controls.Find("companyTextBox", true)[0].Text = "Birch Assurance";
				insurance.Controls.Find("limitNumericTextBox", true)[0].Text = "750000";
				form.AcceptButton.PerformClick();
			});
			launcher.ShowForm("Acme Supply", false, out dirty, out ok);

			Assert.IsTrue(dirty);
			Assert.IsTrue(ok);
			Assert.IsTrue(launcher.OK());
			bool proof, perCommitment, received, overrideCheck;
			string company, policy;
			short rm, rd, ry, em, ed, ey, xm, xd, xy;
			// Row 0 is the seeded policy: company and limit must show the edits, while the dates
			// come back exactly as they were given.
			launcher.GetInsuranceValues(0, out proof, out perCommitment, out company, out policy, out received, out rm, out rd, out ry, out overrideCheck, out em, out ed, out ey, out xm, out xd, out xy, ref limit);
			Assert.AreEqual("Birch Assurance", company);
			Assert.AreEqual(750000, limit);
			Assert.AreEqual(new short[] { 0, 0, 0, 1, 15, 2026, 12, 31, 2026 }, new[] { rm, rd, ry, em, ed, ey, xm, xd, xy });
			Assert.IsTrue(proof);
		}

		[Test]
		public void ListDataProvider_FindsARowByExactLookupAndRefetchesOnRequery()
		{
			ListDataProvider provider = new ListDataProvider { Command = "Vendors,All", ValueMember = "VENDOR", DisplayMember = "VNAME" };
			string value;
			// The lookup is expected to ignore the leading space and the letter case, matching the
			// VNAME of vendor 2-7 and returning its VENDOR value.
			Assert.IsTrue(provider.FindExact(" birch lumber", out value));
			Assert.AreEqual("2-7", value);
			Assert.IsFalse(provider.FindExact("Cole Paving", out value));
			Assert.AreEqual("Acme Supply", provider.GetRow("10-1")["VNAME"]);

			// The row is inserted without the provider's knowledge; the count of 2 shows the grid
			// data is cached until Requery.
			Sql("INSERT INTO APVEN VALUES ('3-0', 'Cole Paving')");
			Assert.AreEqual(2, provider.GridDataSource.Rows.Count, "cached");
			int requeried = 0;
			provider.DataSourceRequeried += (s, e) => requeried++;
			// Requery must refetch and raise DataSourceRequeried exactly once, which makes the
			// third vendor findable.
			provider.Requery();
			Assert.AreEqual(3, provider.GridDataSource.Rows.Count);
			Assert.IsTrue(provider.FindExact("Cole Paving", out value));
			Assert.AreEqual(1, requeried);
		}

		[Test]
		public void AccessibilityChecker_NamesAMissingDataFile()
		{
			DataFileAccessibilityChecker checker = new DataFileAccessibilityChecker(_session.CompanyDataFolder, "ann", "", false);
			// MASTER.GLM is listed in ZZ_FILE_SCAN_DATA, so this check passes without a message
			// box.
			Assert.IsTrue(checker.EnsureSingleFileAccessibility("MASTER.GLM"));

			string message = null;
			// Registered before the failing call because the checker shows a modal message box;
			// the callback reads its text and closes it so the call can return.
			WhenOpen<Form>(form => { message = MessageText(form); form.Close(); }, "MessageBoxForm");
			Assert.IsFalse(checker.EnsureSingleFileAccessibility("MASTER.JCM"));
			StringAssert.Contains("MASTER.JCM", message);
			StringAssert.Contains("does not exist", message);
		}

		[Test]
		public void AgentActivator_ShowsWhatTheAgentThrows()
		{
			string message = null;
			WhenOpen<Form>(form => { message = MessageText(form) + "|" + form.Text; form.Close(); }, "MessageBoxForm");
			// The agent's exception is expected as a message box whose text is the exception
			// message and whose caption is the name passed in.
			AgentActivator.Activate(new FailingAgent(), new WorkingSet(), "Setup Central");
			Assert.AreEqual("No fiscal year.|Setup Central", message);
		}

		[Test]
		public void CustomDescriptionReplacer_PutsTheCompanysDescriptionInALabel()
		{
			using (Form form = new Form())
			{
				// After layout, the token is expected to be replaced by the CTL_TS_SECTIONS
				// description with field code 69, capitalised: "account type" becomes "Account
				// type".
				Label label = new Label { Text = "[69I] list" };
				form.Controls.Add(label);
				// Setting Parent attaches the replacer to the form; Show and PerformLayout let it
				// rewrite the label before the assertion.
				CustomDescriptionReplacer replacer = new CustomDescriptionReplacer { Parent = form };
				form.Show();
				form.PerformLayout();
				Assert.AreEqual("Account type list", label.Text);
			}
		}

		/// <summary>
		/// Agent that always throws, so the test can see how AgentActivator reports the failure.
		/// </summary>
		private class FailingAgent : IAgent
		{
			public void Activate(WorkingSet workingSet)
			{
				throw new InvalidOperationException("No fiscal year.");
			}
		}

		/// <summary>Runs <paramref name="act"/> on the first form of that type (or type name) that opens.</summary>
		private static void WhenOpen<T>(Action<T> act, string typeName = null) where T : Form
		{
			// A WinForms timer ticks through the message loop that a modal dialog runs, so this
			// callback fires while the opening call is still blocked.
			Timer timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// With typeName null, any form of type T matches; otherwise the runtime class name
				// must equal typeName, which reaches classes the caller cannot name in code.
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => typeName == null || f.GetType().Name == typeName);
				// A form that is open but not yet visible is skipped, and the timer keeps ticking
				// until it shows.
				if (form == null || !form.Visible)
					return;
				// Stopped before act runs, so the callback runs at most once even if more dialogs
				// open.
				timer.Stop();
				act(form);
			};
			timer.Start();
		}

		private static string MessageText(Form messageBox)
		{
			// Reads the private msgbox_text field by reflection; GetField returns null on a form
			// without that field, and GetValue then throws.
			return (string)messageBox.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(messageBox);
		}

		private void Sql(params string[] texts)
		{
			// Each call opens its own connection and runs the statements in order; the first one
			// that fails throws and stops the rest.
			using (tsDbConnection connection = new tsDbConnection(_session.CompanyDataFolderConnection.ConnectionString))
			{
				connection.Open();
				foreach (string text in texts)
				{
					using (System.Data.Common.DbCommand command = connection.CreateCommand())
					{
						command.CommandText = text;
						command.ExecuteNonQuery();
					}
				}
			}
		}
	}
}
