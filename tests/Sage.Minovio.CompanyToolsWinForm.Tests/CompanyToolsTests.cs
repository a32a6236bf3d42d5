/*
 * Runs the company tools' upgrade hub task and upgrade dialog against a fresh application data
 * folder for each test, in an STA apartment as Windows Forms controls need. SetUp creates
 * Accounting/Misc under a temporary root, points SAGE_DATA_FOLDER at the root and saves the
 * working directory. TearDown restores that directory and clears SAGE_SYSTEM_MODE, which the hub
 * test sets. Company makes a company data folder with a control file and a company information
 * row, and Query runs SQL against such a folder. The tests write the ts.dir and tswk.dir lists,
 * run the code under test, then read back files, table rows and the arguments passed to TSUP.EXE.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using Microsoft.Win32;
using NUnit.Framework;
using Sage.Constants;
using Sage.Data.ELNETIA;
using Sage.HubService;
using Sage.Windows.Forms.Controls.HubControl;
using Syncfusion.Windows.Forms.Tools;

namespace Sage.Minovio.CompanyToolsWinForm.Tests
{
	/// <summary>
	/// The company tools on an application data folder (SAGE_DATA_FOLDER) made for each test, whose
	/// Accounting/Misc dir files list company data folders made with their company information.
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class CompanyToolsTests
	{
		private string _root;
		private string _misc;
		private string _workingFolder;

		[SetUp]
		public void SetUp()
		{
			_root = Path.Combine(Path.GetTempPath(), "company-tools-" + Guid.NewGuid().ToString("N"));
			_misc = Path.Combine(_root, "Accounting", "Misc");
			Directory.CreateDirectory(_misc);
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", _root);
			_workingFolder = Environment.CurrentDirectory;
		}

		[TearDown]
		public void TearDown()
		{
			// The hub test changes the working directory, so TearDown puts it back even when the
			// test fails.
			Environment.CurrentDirectory = _workingFolder;
			Environment.SetEnvironmentVariable("SAGE_SYSTEM_MODE", null);
		}

		private string Company(string name, string company, string description)
		{
			string folder = Path.Combine(_root, name);
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, "TS.CTL"), "<ControlFile CompanyName=\"" + company + "\" Description=\"" + description + "\" />");
			Query(folder, "CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)");
			// The update procedure finds the row by all its original values, so none is null.
			Query(folder, "INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('" + company + "', '', '', '', '', '', '', 0, 0, '', 0, '', '', '', '', '" + description + "')");
			return folder;
		}

		private static DataTable Query(string folder, string sql)
		{
			// Opens a connection for the folder as the test user, runs one statement, and returns
			// its first table or null.
			using (tsDbConnection connection = new tsDbConnection(new AccountingConnectionInfo(folder, "ann", "").ConnectionString))
			{
				connection.Open();
				tsDbCommand command = (tsDbCommand)connection.CreateCommand();
				command.CommandText = sql;
				int recordsAffected;
				DataSet result = (DataSet)command.Execute(out recordsAffected);
				return result.Tables.Count > 0 ? result.Tables[0] : null;
			}
		}

		[Test]
		public void HubTask_AddsTheFolderThatTsDirNamesAndTheCompanyListLacks()
		{
			// Enterprise mode holds for this test only; TearDown clears it.
			Environment.SetEnvironmentVariable("SAGE_SYSTEM_MODE", "Enterprise");
			string known = Company("known", "Acme", "Main");
			// Two folders share a company name but differ in description. tswk.dir lists only the
			// first, with its drive, so the task has the second to add.
			string other = Company("other", "Acme", "Payroll");
			// ts.dir names folders without their drive, which the search drives give: drive C and the
			// volume separator ('/' here) are a link to the root in the working folder.
			Environment.CurrentDirectory = _root;
			// ln makes C inside the root a link to '/', so drive-prefixed paths resolve once the
			// root is the working folder.
			Process.Start("ln", "-s / C").WaitForExit();
			string drive = "C" + Path.VolumeSeparatorChar;
			using (RegistryKey general = Registry.CurrentUser.CreateSubKey("Software\\Solvinor\\General"))
			{
				// The search drives value names only C, the drive the task puts in front of ts.dir
				// entries.
				general.SetValue("Search Drives", "C");
			}
			File.WriteAllLines(Path.Combine(_misc, "ts.dir"), new[] { known, other });
			File.WriteAllLines(Path.Combine(_misc, "tswk.dir"), new[] { drive + known });

			UpgradeConfigurationHubTask task = new UpgradeConfigurationHubTask { TaskProperties = new TaskProperties { TaskId = "Upgrade" }, InitialState = HubTaskState.NotStarted };
			List<HubTaskState> reported = new List<HubTaskState>();
			task.UpdateTasksStatus += (sender, e) => reported.Add(e.State);
			task.InvokeTask();

			Assert.That(reported, Is.EqualTo(new[] { HubTaskState.Completed }));
			// The task keeps the existing entries, appends other with the drive prefix, and
			// reports Completed exactly once.
			Assert.That(File.ReadAllLines(Path.Combine(_misc, "ts.dir")), Is.EqualTo(new[] { known, other, drive + other }));
			// The company management service now finds the added entry as well.
			Assert.That(new Sage.Business.ELNETIA.CompanyManagementService().DataFolderEntryExists(drive + other), Is.True);
		}

		[Test]
		public void UpgradeDialog_TickedFolderWithEditedDescription_UpdatesTheRowAndRunsTheUpgrade()
		{
			string folder = Company("main", "Acme", "Main");
			File.WriteAllLines(Path.Combine(_misc, "tswk.dir"), new[] { folder });
			// TSUP.EXE, the product's data upgrade program: a program of the test that records its arguments.
			string tools = Path.Combine(_root, "tools");
			Directory.CreateDirectory(tools);
			string marker = Path.Combine(_root, "tsup.args");
			// TSUP.EXE is compiled during the test into a folder put first on PATH. When the
			// dialog starts it, it writes its arguments, joined with '|', to the marker file.
			CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(
				new CompilerParameters { OutputAssembly = Path.Combine(tools, "TSUP.EXE"), GenerateExecutable = true },
				"class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + marker + "\", string.Join(\"|\", a)); } }");
			Assert.That(compiled.Errors.HasErrors, Is.False, "compiling TSUP.EXE");
			Environment.SetEnvironmentVariable("PATH", tools + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));

			using (UpgradeCompaniesDialog dialog = new UpgradeCompaniesDialog())
			{
				dialog.Show();
				Application.DoEvents();
				TreeViewAdv tree = Find<TreeViewAdv>(dialog);
				tree.ExpandAll();
				// The first child of the first root node is the data folder. Ticking it and
				// editing its description box is what the OK button acts on.
				TreeNodeAdv folderNode = (TreeNodeAdv)tree.Nodes[0].Nodes[0];
				folderNode.Checked = true;
				((TextBox)folderNode.CustomControl).Text = "Main office";
				Application.DoEvents();
				Find<Button>(dialog, "btnOk").PerformClick();
			}

			// The edited description reaches both the table and TS.CTL. TSUP.EXE is started with
			// -SP, the folder and a print file option.
			Assert.That(Query(folder, "SELECT DFDESC FROM CTL_TS_COMPANY_INFORMATION").Rows[0][0], Is.EqualTo("Main office"));
			Assert.That(File.ReadAllText(marker), Does.StartWith("-SP|--folder=" + folder + "|--print-file="));
			Assert.That(File.ReadAllText(Path.Combine(folder, "TS.CTL")), Does.Contain("Description=\"Main office\""));
		}

		/// <summary>
		/// Searches the control tree depth first and returns the first control of type T, matching
		/// the name when one is given. It returns null when none matches.
		/// </summary>
		private static T Find<T>(Control parent, string name = null) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				if (child is T && (name == null || child.Name == name))
				{
					return (T)child;
				}
				T found = Find<T>(child, name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
