/*
 * Drives the report upgrade program in-process through reflection into its private fields, click
 * handlers and entry point, using report and data folders made under the temp directory. Search
 * and check run on a form built with command-line switches. The silent upgrade runs the entry
 * point and watches the proxy manager's list of started proxies. The company-mode tests run the
 * whole program with Application.Run and answer its modal dialogs from an Application.Idle
 * handler. The data folder and working folder are process-wide, so each test sets the data folder
 * it needs, and tests that change the working folder put it back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Interop.tsDataFolder;
using NUnit.Framework;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Security.Cryptography;

namespace UpgradeCrystalReports.Tests
{
	[TestFixture]
	public class UpgradeFormTests
	{
		private static T Field<T>(object form, string name)
		{
			// Reads a private instance field of the form by name. A wrong name gives a null
			// FieldInfo and so a NullReferenceException.
			return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
		}

		[Test]
		public void SearchListsTheOneReportHoldingTheText()
		{
			string folder = Path.Combine(Path.GetTempPath(), "upgradecr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.Combine(folder, "data"));
			// Only the formula line holds the pattern, and it is in upper case, so the lower-case
			// search needs ignore-case to be on.
			File.WriteAllLines(Path.Combine(folder, "Aging.rpt"), new[] { "Crystal Reports 11.5", "ReportTitle=AP Aging", "FormulaField=Held={APTRANS.RETAINAGE} * 2" });
			File.WriteAllLines(Path.Combine(folder, "Checks.rpt"), new[] { "Crystal Reports 11.5", "ReportTitle=Check Register" });

			using (Form form = new UpgradeForm(new[] { "/s" }))
			{
				Field<TextBox>(form, "textboxReportDirectory").Text = folder;
				Field<TextBox>(form, "textboxSearchPattern").Text = "retainage";
				Field<CheckBox>(form, "checkboxIgnoreCase").Checked = true;
				// The click handler is private, so it is invoked directly with a null sender.
				form.GetType().GetMethod("buttonSearchReports_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

				string results = Field<RichTextBox>(form, "richtextboxResults").Text;
				Assert.That(results, Does.Contain("Aging.rpt").And.Contain("Formula Held"));
				Assert.That(results, Does.Not.Contain("Checks.rpt"));
				// One item is found in one report, because Checks.rpt has no match.
				Assert.That(results, Does.Contain("1 items found containing search pattern in 1 reports"));
			}
		}

		/// <summary>A data folder of the test's own and a folder holding two version 11.5 reports.</summary>
		private static string MakeReports()
		{
			string folder = Path.Combine(Path.GetTempPath(), "upgradecr-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path.Combine(folder, "Reports"));
			// Each call points the data folder at the call's own folder, so the upgrade log ends
			// up under this test's folder.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.Combine(folder, "data"));
			File.WriteAllLines(Path.Combine(folder, "Reports", "Aging.rpt"), new[] { "Crystal Reports 11.5", "ReportTitle=AP Aging" });
			File.WriteAllLines(Path.Combine(folder, "Reports", "Checks.rpt"), new[] { "Crystal Reports 11.5", "ReportTitle=Check Register" });
			return folder;
		}

		/// <summary>
		/// Mono can't see another process's ready event nor call over WCF named pipes, so each report's proxy is
		/// started and then given up on after its 30 seconds: the upgrade itself stops at that door.
		/// </summary>
		[Test]
		public void SilentUpgradeStartsAProxyForEachReportLogsTheResultAndPutsBackTheCurrentLibrary()
		{
			string folder = MakeReports();
			// Crystal's folder of user function libraries, under the working folder (Mono has no Program Files (x86)).
			string crystalLibrary = Path.Combine(folder, "Business Objects", "Common", "4.0", "bin", "U2LTS.dll");
			Directory.CreateDirectory(Path.GetDirectoryName(crystalLibrary));
			string currentLibrary = Path.Combine(Paths.SharedFolder, "U2LTS.dll");
			// The marker text lets the assertion show that this copy was put back into the library
			// folder.
			File.WriteAllText(currentLibrary, "U2LTS current");
			string workingFolder = Environment.CurrentDirectory;
			Environment.CurrentDirectory = folder;

			int proxies = 0;
			// The count is sampled on every idle pass and the highest value kept, so the assertion
			// does not depend on the moment the list is read.
			IList<Process> started = (IList<Process>)typeof(Sage.MINOVIO.Core.Proxy.ProxyManager).GetField("_startedProxies", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			EventHandler idle = delegate { proxies = Math.Max(proxies, started.Count); };
			Application.Idle += idle;
			try
			{
				// The upgrade switch has its folder joined straight onto it, with no space.
				typeof(UpgradeForm).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "/u" + Path.Combine(folder, "Reports") } });
			}
			finally
			{
				Application.Idle -= idle;
				Environment.CurrentDirectory = workingFolder;
				// Empties the shared library file so later runs do not start with the marker text.
				File.WriteAllText(currentLibrary, "");
			}

			// Checks that at one point two proxies were listed at once, one for each report.
			Assert.AreEqual(2, proxies, "a proxy of its own for each report");
			Assert.AreEqual("U2LTS current", File.ReadAllText(crystalLibrary), "the current library is back in Crystal's folder");
			string log = File.ReadAllText(Path.Combine(folder, "data", "Logs", "CrystalReportsUpgrade.log"));
			Assert.That(log, Does.Contain("Upgrading reports in '" + Path.Combine(folder, "Reports") + "' and subfolders...").And.Contain("Upgrade completed"));
		}

		[Test]
		public void CheckReportsPrintsItsSummaryAndPutsBackTheOverwriteOption()
		{
			string folder = MakeReports();
			Directory.CreateDirectory(Path.Combine(folder, "Business Objects", "Common", "4.0", "bin"));
			string workingFolder = Environment.CurrentDirectory;
			Environment.CurrentDirectory = folder;
			try
			{
				using (Form form = new UpgradeForm(new[] { "/c", "/a" }))
				{
					Field<TextBox>(form, "textboxReportDirectory").Text = Path.Combine(folder, "Reports");
					// Overwrite is turned on so the test can see that the check puts the user's
					// choice back when it finishes.
					Field<CheckBox>(form, "checkboxOverwriteReportFiles").Checked = true;
					form.GetType().GetMethod("buttonCheckReports_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });
					Label status = Field<Label>(form, "labelStatus");
					// The check finishes asynchronously. Messages are pumped every 50 ms until the
					// status reads Ready. or 90 seconds have passed.
					for (DateTime end = DateTime.Now.AddSeconds(90); status.Text != "Ready." && DateTime.Now < end; Thread.Sleep(50))
						Application.DoEvents();

					string results = Field<RichTextBox>(form, "richtextboxResults").Text;
					Assert.That(results, Does.Contain("Checking reports in '" + Path.Combine(folder, "Reports") + "' and subfolders..."));
					Assert.That(results, Does.Contain("Reports that successfully load and save:").And.Contain("Reports that failed to save:")
						.And.Contain("Reports that encountered internal error:").And.Contain("Total number Crystal Reports"));
					Assert.IsTrue(Field<CheckBox>(form, "checkboxOverwriteReportFiles").Checked, "the user's overwrite option is back");
					Assert.IsTrue(Field<Button>(form, "buttonCheckReports").Enabled);
				}
			}
			finally
			{
				Environment.CurrentDirectory = workingFolder;
			}
		}

		/// <summary>
		/// Company folder cached for the whole fixture. It is null until Company is first called.
		/// </summary>
		private static string _company;

		/// <summary>
		/// A company data folder of the test's own (and the data folder above it): Sample Builders, where ann is a
		/// clerk and bob an Application Administrator. One for all the tests: a session, once the program opens it,
		/// is kept for the rest of the process.
		/// </summary>
		private static string Company()
		{
			// Only the first call creates the folder and its tables; later calls go straight to
			// resetting the data folder.
			if (_company == null)
			{
				_company = Path.Combine(Path.GetTempPath(), "upgradecr-" + Guid.NewGuid().ToString("N"), "Company1");
				Directory.CreateDirectory(_company);
				File.WriteAllText(Path.Combine(_company, "TS.CTL"), "<ControlFile CompanyName=\"Sample Builders\" />");
				ELNETIASession session = new ELNETIASession(_company, "ann", "");
				ConnectionProvider.EstablishCompanyConnections(session);
				using (tsDbConnection connection = new tsDbConnection(session.CompanyDataFolderConnection.ConnectionString))
				{
					connection.Open();
					// Role names and user ids compare without regard to case, so lookups match any
					// casing of a name.
					foreach (string text in new[] { "CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, DATAFID TEXT)",
						"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Sample Builders', 'F1')",
						"CREATE TABLE SEC_ROLES (ROLE_ID TEXT PRIMARY KEY, ROLE_NAME TEXT COLLATE NOCASE)",
						"CREATE TABLE SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
						"INSERT INTO SEC_ROLES VALUES ('R1', 'Application Administrator'), ('R2', 'Clerk')",
						"INSERT INTO SEC_USER_ROLES VALUES ('ann', 'R2'), ('bob', 'R1')" })
					{
						using (DbCommand command = connection.CreateCommand())
						{
							command.CommandText = text;
							command.ExecuteNonQuery();
						}
					}
				}
			}
			// Reset on every call because other tests point SAGE_DATA_FOLDER at their own folders.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.GetDirectoryName(_company));
			return _company;
		}

		[Test]
		public void CompanyModeRefusesAUserWhoIsNotAnApplicationAdministrator()
		{
			string company = Company();
			IKeyedValues security = DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security");
			security.SetValue("Security", "Enabled", "true");
			// Users and their password hashes go into the global security set, while roles live in
			// the company's tables.
			security.SetValue("Users", "ann", Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw1"));
			security.SetValue("Users", "bob", Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw2"));
			// The roles are read from the company the user last worked in.
			new DataFolderClass().LastDataFolder = company;

			// ann is a clerk, so a single refusal message appears and no folder dialog follows.
			List<string> shown = StartInCompanyMode("ann", "pw1", null);
			Assert.AreEqual(1, shown.Count, "one message, and no data folder dialog");
			StringAssert.StartsWith("You do not have authorization to upgrade these reports.", shown[0]);

			// folder is null here, so the data folder dialog is closed and its name recorded
			// instead.
			Assert.AreEqual(new[] { "DataFolderDlg" }, StartInCompanyMode("bob", "pw2", null), "an administrator goes on to choose the company");
		}

		/// <summary>First, so that no session is open yet.</summary>
		[Test, Order(1)]
		public void CompanyModeWithSecurityOffWorksOnTheChosenCompany()
		{
			string company = Company();
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "Security", "Security").SetValue("Security", "Enabled", "false");

			// With security off, the folder dialog is given the company, and the company name on
			// the window is the only entry recorded.
			Assert.AreEqual(new[] { "Company name: Sample Builders" }, StartInCompanyMode(null, null, company));
		}

		/// <summary>
		/// Starts the program and answers its dialogs as they open: the mode (company), the log-in (user), the data
		/// folder (the folder given, else it is closed), then records and closes whatever comes next: a message's
		/// text, else the dialog's name, or the company that the window shows. The program ends then (or is given
		/// up on after 30 seconds).
		/// </summary>
		private static List<string> StartInCompanyMode(string user, string password, string folder)
		{
			List<string> shown = new List<string>();
			UpgradeForm form = null;
			EventHandler idle = delegate
			{
				foreach (Form dialog in Application.OpenForms)
				{
					// Handles only visible modal dialogs that have not been answered yet. The Tag
					// marks a dialog as handled so later idle passes leave it alone.
					if (!dialog.Modal || !dialog.Visible || dialog.Tag != null)
						continue;
					dialog.Tag = "answered";
					if (dialog is SelectModeForm)
					{
						((RadioButton)dialog.Controls["CompanyFolder"]).Checked = true;
						((Button)dialog.Controls["OK"]).PerformClick();
					}
					else if (dialog.Name == "CredentialDlg")
					{
						dialog.Controls["UserID"].Text = user;
						dialog.Controls["Password"].Text = password;
						((Button)dialog.Controls["OK"]).PerformClick();
					}
					else if (dialog.Name == "DataFolderDlg" && folder != null)
					{
						dialog.Controls["Folder"].Text = folder;
						((Button)dialog.Controls["OK"]).PerformClick();
					}
					else
					{
						// Message boxes are recognised by a private msgbox_text field, and other
						// dialogs are recorded by name.
						FieldInfo text = dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
						shown.Add(text != null ? (string)text.GetValue(dialog) : dialog.Name);
						dialog.Close();
					}
					// Answers at most one dialog per idle pass, and any others wait for a later
					// pass.
					return;
				}
				// Once no dialog is left open, a filled company name on the main window is
				// recorded last, and closing the window ends Application.Run.
				if (form != null && form.Visible && Field<TextBox>(form, "textboxCompanyName").Text != "")
				{
					shown.Add("Company name: " + Field<TextBox>(form, "textboxCompanyName").Text);
					form.Close();
				}
			};
			Application.Idle += idle;
			// A Windows Forms timer ticks on this thread, so it can end the message loop if
			// nothing expected shows up within 30 seconds.
			System.Windows.Forms.Timer giveUp = new System.Windows.Forms.Timer { Interval = 30000 };
			giveUp.Tick += delegate { shown.Add("(no answer)"); Application.Exit(); };
			try
			{
				giveUp.Start();
				form = new UpgradeForm(new string[0]);
				Application.Run(form);
				Assert.IsTrue(form.IsDisposed, "the program ends");
			}
			finally
			{
				giveUp.Dispose();
				// The handler is unhooked so it cannot answer dialogs in later tests.
				Application.Idle -= idle;
			}
			return shown;
		}
	}
}
