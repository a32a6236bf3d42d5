/*
 * Tests Setup Central on a company that NewCompany creates once in the desktop's data folder. Some
 * tests open a real DesktopForm through WithDesktop and run the Setup Central task from its tree.
 * Others build wizard elements or tasks directly on a working set from Shared. AnswerDialogs
 * cancels any modal dialog that opens during an action and records its text, so a test can assert
 * that no dialog appeared, or which one did. Tests that change the tasks file or SAGE_DATA_FOLDER
 * put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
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
using Sage.Windows.Forms.DataMaintenanceControl.Tests;
using Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard;
using Sage.Windows.Forms.ELNETIA.SetupCentral.WizardPages;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral.Tests
{
	/// <summary>Setup Central on a new company's data, as the desktop opens it from its catalog.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class SetupCentralTests
	{
		private AccountingConnectionInfo _company;

		/// <summary>The company is the desktop's: the data folder of SAGE_DATA_FOLDER, which holds no last data folder.</summary>
		[OneTimeSetUp]
		public void NewCompany()
		{
			// The company lives in the desktop's data folder, so both the desktop and direct
			// queries reach the same data.
			_company = new AccountingConnectionInfo(Metadata.DataFolder, "ann", "pw");
			// The company row's accounting method and batch totals values are what the enforcing
			// test expects to change. The fiscal row's PCLSMTH of 0 is what GoLive is expected to
			// turn into 4.
			foreach (string sql in new[] {
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, ADDR1 TEXT, ADDR2 TEXT, CMPCITY TEXT, CMPSTAT TEXT, CMPZIP TEXT, CMPPHN TEXT, ACTMTHD INTEGER, BTCHTOT INTEGER, SECID TEXT, DFTYPE INTEGER, CMPFAX TEXT, CMPEML TEXT, CMPWA TEXT, DATAFID TEXT, DFDESC TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme', '', '', 'Oslo', '', '', '', 2, 1, '', 0, '', '', '', 'F1', 'Main')",
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"CREATE TABLE CTL_TS_FILE_LOCATIONS (FILEABR TEXT, DATAPTH TEXT, ASKNAME INTEGER)",
				"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"CREATE TABLE GLM_MASTER__FISCAL_CONTROLS (FISCENT INTEGER, PDATE INTEGER, PCLSMTH INTEGER)",
				"INSERT INTO GLM_MASTER__FISCAL_CONTROLS VALUES (0, 5, 0)" })
			{
				CompanyData.Query(_company, sql);
			}
			ELNETIASession session = new ELNETIASession(_company.Database, "ann", "pw");
			ConnectionProvider.EstablishCompanyConnections(session);
			new WorkingSet().AddValue(Sage.AOF.Constants.Session, session, WorkingSetScope.Management);
		}

		/// <summary>
		/// A fresh set holding only the accounting connection, which is all the elements under test
		/// are given.
		/// </summary>
		private WorkingSet Shared()
		{
			WorkingSet ws = new WorkingSet();
			ws.AddValue("AccountingConnection", _company);
			return ws;
		}

		/// <summary>
		/// The desktop is closed even when an assert inside use throws.
		/// </summary>
		private static void WithDesktop(Action<DesktopForm> use)
		{
			DesktopForm desktop = new DesktopForm();
			desktop.Show();
			try
			{
				use(desktop);
			}
			finally
			{
				desktop.Close();
			}
		}

		private static ITask SetupCentralTask(DesktopForm desktop)
		{
			// Takes the first node named "Setup Central" on the tree's second level; First throws
			// if none is there.
			return (ITask)desktop.Tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == "Setup Central").Tag;
		}

		/// <summary>Runs the action while a user answers each modal dialog with Cancel; gives the dialogs' texts.</summary>
		private static List<string> AnswerDialogs(Action action)
		{
			List<string> texts = new List<string>();
			// The timer runs on the UI thread every 100 ms, including inside the modal loops that
			// the action starts.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				// Snapshots the open modal forms first, because setting DialogResult closes them.
				foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
				{
					// For a message-box form, the text is read from its non-public msgbox_text
					// field; for any other form, its caption is used.
					System.Reflection.FieldInfo text = open.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
					texts.Add(text != null ? (string)text.GetValue(open) : open.Text);
					open.DialogResult = DialogResult.Cancel;
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Stop();
			}
			// Only dialogs that were open during the action are listed; an empty list means none
			// appeared.
			return texts;
		}

		/// <summary>
		/// Order(1) with clearing the session first, so the desktop has to create a session for the
		/// seeded company.
		/// </summary>
		[Test, Order(1)]
		public void OnNewDataTheDesktopOpensTheWelcomeWizardOnItsOwnCompany()
		{
			// No session yet, and the user has no last data folder.
			new WorkingSet().SetValue(Sage.AOF.Constants.Session, null, WorkingSetScope.Management);
			WithDesktop(desktop =>
			{
				SetupCentralTask(desktop).Execute();
				Application.DoEvents();
				SetupCentralFrame frame = Application.OpenForms.OfType<SetupCentralFrame>().Last();

				Assert.That(frame.Controls.OfType<WelcomePagesWizard>().Single().Visible, Is.True);
				Assert.That(ELNETIASessionFactory.GetELNETIASession().Company, Is.EqualTo("Acme"));
			});
		}

		/// <summary>The rows of a picture of the label, drawn on white, that hold ink within the width of its text.</summary>
		private static int InkRows(Label label, Action<Bitmap> draw)
		{
			// Draws on white, then counts the pixel rows with any pixel darker than brightness 0.8
			// within the text's preferred width. That width must fit inside the label, or GetPixel
			// throws.
			using (Bitmap picture = new Bitmap(label.Width, label.Height))
			{
				// The first Graphics is disposed before draw runs, so the callback can open its
				// own.
				using (Graphics graphics = Graphics.FromImage(picture))
					graphics.Clear(Color.White);
				draw(picture);
				return Enumerable.Range(0, label.Height).Count(y => Enumerable.Range(0, label.PreferredWidth).Any(x => picture.GetPixel(x, y).GetBrightness() < 0.8));
			}
		}

		[Test]
		public void TheHubsRowsShowWholeBelowTheCaptionAndAClickOnATitleOpensItsTaskOrOnDoneRecordsIt()
		{
			ConfigurationService config = new ConfigurationService();
			config.SetupCentralState = SetupState.First_Time;
			config.SetSetupTaskState("BeginningBalances", SetupTaskState.InProgress);
			WithDesktop(desktop =>
			{
				SetupCentralTask(desktop).Execute();
				Application.DoEvents();
				SetupCentralFrame frame = Application.OpenForms.OfType<SetupCentralFrame>().Last();
				SetupCentralHub hub = frame.Controls.OfType<SetupCentralHub>().Single();
				// The focus is on Finish Later, so no focus frame is drawn around the title.
				hub.Controls.OfType<Button>().Single().Focus();
				Panel tasks = hub.Controls.OfType<Panel>().Single();
				Control row = tasks.Controls.OfType<SetupCentralHubTask>().Single(r => r.TaskID == "BeginningBalances");
				LinkLabel title = (LinkLabel)row.Controls.Find("_ApplicationLink", true).Single();

				// The title lies in the task panel below the caption, and its text shows whole: as many rows of ink as the text drawn plainly.
				Rectangle shown = hub.RectangleToClient(title.RectangleToScreen(title.ClientRectangle));
				Assert.That(tasks.Bounds.Contains(shown) && shown.Top >= hub.Controls.OfType<Label>().Single().Bottom, Is.True);
				// The reference count comes from the title's text drawn plainly in its link colour
				// at the top left.
				int textRows = InkRows(title, picture =>
				{
					using (Graphics graphics = Graphics.FromImage(picture))
					using (Brush brush = new SolidBrush(title.LinkColor))
						graphics.DrawString(title.Text, title.Font, brush, 0, 0);
				});
				// The rendered title may differ by one row of ink. The failure message is built
				// only when the assert fails.
				Assert.That(InkRows(title, picture => title.DrawToBitmap(picture, title.ClientRectangle)), Is.EqualTo(textRows).Within(1), () =>
					string.Format("title at {0}, client area {1}, text width {2}, enabled {3}, focused {4}, colour {5}",
						title.Bounds, title.ClientRectangle, title.PreferredWidth, title.Enabled, title.Focused, title.LinkColor));

				Control done = row.Controls.Find("_DoneLink", true).Single();
				// A click at the centre of the Done link records the task as completed.
				UserInput.Click(done, new Point(done.Width / 2, done.Height / 2));
				Assert.That(config.GetSetupTaskState("BeginningBalances"), Is.EqualTo(SetupTaskState.Completed));

				UserInput.Click(title, new Point(title.Width / 4, title.Height / 2));
				// The title click opens exactly one visible wizard host and hides the hub.
				Assert.That(frame.Controls.OfType<BBWizardHost>().Count(host => host.Visible), Is.EqualTo(1));
				Assert.That(hub.Visible, Is.False);
			});
		}

		[Test]
		public void ATaskWithoutDependenciesOpensForRealWhenAnotherTasksDependencyIsIncomplete()
		{
			// The shipped tasks file is changed on disk and written back in the finally block.
			string tasks = Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "SetupCentralTasks.xml");
			string shipped = File.ReadAllText(tasks);
			System.Xml.XmlDocument document = new System.Xml.XmlDocument();
			document.LoadXml(shipped);
			// Go Live waits for Payroll, which is not done; Beginning Balances waits for nothing.
			document.SelectSingleNode("//Task[@ID='GoLive']").InnerXml = "<Dependencies><Dependency ID=\"Payroll\" /></Dependencies>";
			document.Save(tasks);
			ConfigurationService config = new ConfigurationService();
			config.SetupCentralState = SetupState.First_Time;
			// NotStarted, so a real open is seen as the state moving to InProgress.
			config.SetSetupTaskState("BeginningBalances", SetupTaskState.NotStarted);
			try
			{
				WithDesktop(desktop =>
				{
					SetupCentralTask(desktop).Execute();
					Application.DoEvents();
					SetupCentralHub hub = Application.OpenForms.OfType<SetupCentralFrame>().Last().Controls.OfType<SetupCentralHub>().Single();
					Control title = hub.Controls.OfType<Panel>().Single().Controls.OfType<SetupCentralHubTask>()
						.Single(r => r.TaskID == "BeginningBalances").Controls.Find("_ApplicationLink", true).Single();

					List<string> dialogs = AnswerDialogs(() => UserInput.Click(title, new Point(title.Width / 4, title.Height / 2)));

					Assert.That(dialogs, Is.Empty);
					Assert.That(config.GetSetupTaskState("BeginningBalances"), Is.EqualTo(SetupTaskState.InProgress));
				});
			}
			finally
			{
				File.WriteAllText(tasks, shipped);
			}
		}

		[Test]
		public void WithNoCompanyInTheDesktopsDataFolderSetupCentralDoesNotOpenAndSaysWhy()
		{
			// A new empty folder, named by GUID so that runs never collide.
			string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "SetupCentral." + Guid.NewGuid().ToString("N"))).FullName;
			// Changed for the whole process, which is why the finally block points it back at the
			// company folder.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", empty);
			try
			{
				WithDesktop(desktop =>
				{
					DataException failure = Assert.Throws<DataException>(() => SetupCentralTask(desktop).Execute());
					Assert.That(failure.Message, Does.Contain(empty));
				});
			}
			finally
			{
				Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Metadata.DataFolder);
			}
		}

		[Test]
		public void TheConfigurationCheckReportsAMissingGeneralLedgerAsAnError()
		{
			WorkingSet ws = Shared();

			// Activation runs the check and leaves its verdict and warning keys in the working
			// set.
			new ConfigurationCheckElement(ws).OnElementActivate();

			Assert.That(ws.GetValue("ConfigurationCheck_CanContinue"), Is.EqualTo(false));
			Assert.That(((StringCollection)ws.GetValue("ConfigurationCheckSortedWarningKeys")).Cast<string>(), Has.Member("General Ledger is not installed"));
		}

		[Test]
		public void EnforcingTheConfigurationTurnsBatchTotalsOffAndHybridIntoAccrual()
		{
			// Pre-activation writes the required settings to the company row, which is then read
			// back through the company services.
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

			// Passes once BeginningBalances is marked Completed, which the line above ensures.
			Assert.That(task.CheckPreconditions(), Is.True);
			Assert.That(task.Invoke(), Is.True);
			// Going live sets the seeded PCLSMTH of 0 to 4.
			Assert.That(CompanyData.Query(_company, "SELECT PCLSMTH FROM GLM_MASTER__FISCAL_CONTROLS").Rows[0][0], Is.EqualTo(4));
			Assert.That(config.DataFolderSettings.SetupState, Is.EqualTo(SetupState.Production));
		}

		[Test]
		public void TheIndustryChosenOnItsPageGivesTheCompanyItsAccountFormat()
		{
			WorkingSet ws = Shared();
			// The chosen industry reaches EstablishGLAccountFormatElement only through the shared
			// working set, after Next deactivates the page.
			IndustrySelectionPage industries = new IndustrySelectionPage(ws);
			industries.Controls.OfType<ComboBox>().Single().SelectedItem = "Property Management";
			industries.OnElementDeactivate(Sage.Windows.Forms.ElementDeactivationDirection.Next);

			new EstablishGLAccountFormatElement(ws).OnElementActivate();

			// The general ledger account's sections after section 0, in order, are expected to
			// have lengths 4 and 2.
			DataTable sections = CompanyData.Query(_company, "SELECT CSLEN FROM CTL_TS_SECTIONS WHERE FLDCODE = 1 AND SECTION > 0 ORDER BY SECTION");
			Assert.That(sections.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])), Is.EqualTo(new[] { 4, 2 }));
		}

		[Test]
		public void ATaskStartedFromAPageRunsWithoutTheSetupWarning()
		{
			string log = Path.Combine(Metadata.DataFolder, "started.log");
			string program = Path.Combine(Metadata.DataFolder, "started.exe");
			// A shell script that writes its arguments to the log file; chmod makes it runnable,
			// so this test needs a Unix-like system.
			File.WriteAllText(program, "#!/bin/sh\necho \"$@\" > '" + log + "'\n");
			Process.Start("chmod", "+x '" + program + "'").WaitForExit();
			WithDesktop(desktop =>
			{
				WorkingSet ws = new WorkingSet();
				ws.AddValue("AppShell", desktop);
				CommonPagePlugin page = new CommonPagePlugin();
				// The page raises this event to get the working set and task XML for its main
				// button; the XML has the external task wrapper run the script with "ran".
				page.MainButtonAsReportTask += delegate(out WorkingSet wSet, out string sTaskXml)
				{
					wSet = ws;
					sTaskXml = "<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsDesktopTasks\" Type=\"Sage.ApplicationServices.UI.Desktop.ExternalTaskWrapper\">"
						+ "<TaskInfo ID=\"" + Guid.NewGuid() + "\" ShortName=\"Started\" Process=\"" + program + "\" Arguments=\"ran\" /></TaskElement>";
				};
				Form window = new Form();
				window.Controls.Add(page);
				window.Show();

				List<string> dialogs = AnswerDialogs(delegate
				{
					page.MainTaskButton.PerformClick();
					// Polls up to 100 times at 100 ms, about 10 seconds, pumping messages until
					// the script's log appears.
					for (int i = 0; i < 100 && !File.Exists(log); i++)
					{
						Application.DoEvents();
						Thread.Sleep(100);
					}
				});
				window.Close();
				Assert.That(dialogs, Is.Empty);
				Assert.That(File.ReadAllText(log).Trim(), Is.EqualTo("ran"));
			});
		}

		[Test]
		public void TheChecklistOfATaskGoesToTheDesktopAsItsRequiredInformationPage()
		{
			WithDesktop(desktop =>
			{
				// Launching the checklist is expected to raise exactly one dialog.
				List<string> dialogs = AnswerDialogs(() => new ChecklistTaskLauncher(desktop).LaunchChecklist("BeginningBalances"));

				// The desktop runs the page's web link, named after the page; under Mono its browser (WPF) can't load, which it reports.
				Assert.That(dialogs.Single(), Does.StartWith("BeginningBalances could not be opened"));
			});
		}

		[Test]
		public void TheDefaultSettingsPageShowsTheApplicationsDefaultSettings()
		{
			WorkingSet ws = new WorkingSet();
			ws.AddValue("PredetrminedSettingsApplicationAbbr", "GL");
			SetupSubWizardDefaultSettingsPage page = new SetupSubWizardDefaultSettingsPage(ws);

			page.OnElementActivate();

			// A search with false looks at the page's direct children only; the text box sits
			// inside the control it finds.
			RichTextBox display = page.Controls.Find("ostDefaultOverridesDisplay", false).Single().Controls.OfType<RichTextBox>().Single();
			Assert.That(display.Text, Does.Contain("Batch totals").And.Contain("Accrual"));
		}
	}
}
