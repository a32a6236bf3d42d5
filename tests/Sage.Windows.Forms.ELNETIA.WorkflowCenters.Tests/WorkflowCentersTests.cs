/*
 * Seeds the shared data folder with the workflow-centres catalog, a list of installed applications
 * holding GL and JC, and company tables, then opens one real DesktopForm for the whole fixture.
 * Each test finds a task node by its caption with Find, executes it through Open, and waits for
 * the resulting frame with Opened, which pumps the message loop for up to about five seconds. All
 * walks a control tree so tests can reach named buttons and labels and check their text or
 * visibility. The desktop and the frames it has opened are shared across tests, so a later test
 * can still see frames opened by an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.AOF;
using Sage.Business.AOF.Tests;
using Sage.Business.ELNETIA.Tests;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Desktop;
using Sage.UI.AppShell;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters.Tests
{
	/// <summary>The workflow centres as the desktop opens them from its catalog.</summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class WorkflowCentersTests
	{
		/// <summary>
		/// Shared by all tests; CloseDesktop closes it.
		/// </summary>
		private DesktopForm _desktop;

		[OneTimeSetUp]
		public void StartDesktop()
		{
			string utilities = Path.Combine(Metadata.DataFolder, "Config", "Utilities");
			Directory.CreateDirectory(utilities);
			// Copies the catalog shipped beside the WorkflowCentersFrame assembly; File.Copy
			// throws if the data folder already holds the file.
			File.Copy(Path.Combine(Path.GetDirectoryName(typeof(WorkflowCentersFrame).Assembly.Location), "Config", "Utilities", "WorkflowCentersInfo.xml"),
				Path.Combine(utilities, "WorkflowCentersInfo.xml"));
			// The entity services are those of the shipped Components metadata; GL and JC are installed, PR is not.
			IKeyedValues applications = DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications");
			foreach (string application in new[] { "GL", "JC" })
				applications.SetValue("Applications", application, application);
			// The desktop's company (SAGE_DATA_FOLDER), with GL's and JC's master files (GL in month 3, JC in month 7) and the custom
			// descriptions that the pages' captions use.
			AccountingConnectionInfo company = new AccountingConnectionInfo(Metadata.DataFolder, "ann", "pw");
			// Each statement runs on its own; ZZ_FILE_SCAN_DATA also lists PJM with a job row,
			// which the job-cost test relies on.
			foreach (string sql in new[] {
				"CREATE TABLE CTL_TS_COMPANY_INFORMATION (CMPNAME TEXT, DATAFID TEXT)",
				"INSERT INTO CTL_TS_COMPANY_INFORMATION VALUES ('Acme', 'F1')",
				"CREATE TABLE CTL_TS_SECTIONS (FLDCODE INTEGER, SECTION INTEGER, CSLEN INTEGER, CSDESC TEXT)",
				"INSERT INTO CTL_TS_SECTIONS VALUES (652, 0, 0, 'change order')",
				"CREATE TABLE ZZ_FILE_SCAN_DATA (FILENAME TEXT, EXTENSION TEXT)",
				"INSERT INTO ZZ_FILE_SCAN_DATA VALUES ('MASTER', 'GLM'), ('MASTER', 'JCM'), ('MASTER', 'PJM')",
				"CREATE TABLE GLM_MASTER__FISCAL_CONTROLS (FISCENT INTEGER, PDATE INTEGER)",
				"INSERT INTO GLM_MASTER__FISCAL_CONTROLS VALUES (0, 3)",
				"CREATE TABLE JCM_MASTER__JC_COST_CONTROLS (CCURMTH INTEGER)",
				"INSERT INTO JCM_MASTER__JC_COST_CONTROLS VALUES (7)",
				"CREATE TABLE PJM_MASTER__JOB (JOB TEXT)",
				"INSERT INTO PJM_MASTER__JOB VALUES ('J100')" })
			{
				CompanyData.Query(company, sql);
			}
			_desktop = new DesktopForm();
			_desktop.Show();
			// DoEvents lets the messages queued by Show run before any test touches the tree.
			Application.DoEvents();
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
		}

		/// <summary>
		/// Depth-first search that returns the first node whose text matches and whose Tag is an
		/// ITask, so group nodes with the same caption are passed over; it returns null when
		/// nothing matches, and Open then throws.
		/// </summary>
		private static TreeNode Find(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode node in nodes)
			{
				if (node.Text == text && node.Tag is ITask)
					return node;
				TreeNode found = Find(node.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>The window of that type that the desktop shows (its tab is the one selected).</summary>
		private static T Opened<T>() where T : Form
		{
			// Tries up to 100 times with 50 ms sleeps, about five seconds, pumping messages
			// between tries; LastOrDefault picks the most recently opened visible form, and null
			// on timeout lets the assertion report it.
			for (int i = 0; i < 100; i++)
			{
				T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
				if (form != null)
					return form;
				Application.DoEvents();
				Thread.Sleep(50);
			}
			return null;
		}

		/// <summary>
		/// Yields matching descendants depth first, each parent before its children; the root
		/// control itself is never yielded.
		/// </summary>
		private static IEnumerable<T> All<T>(Control control) where T : Control
		{
			foreach (Control child in control.Controls)
			{
				if (child is T)
					yield return (T)child;
				foreach (T found in All<T>(child))
					yield return found;
			}
		}

		private void Open(string task)
		{
			((ITask)Find(_desktop.Tree.Nodes, task).Tag).Execute();
			Application.DoEvents();
		}

		[Test]
		public void AWorkflowCentreShowsItsDiagramAndItsButtonRunsTheTaskInTheDesktop()
		{
			Open("Cash and Account Management Workflow");
			GeneralLedgerFrame frame = Opened<GeneralLedgerFrame>();

			Assert.That(frame, Is.Not.Null);
			Assert.That(All<WorkflowButton>(frame).Count(), Is.GreaterThanOrEqualTo(3));
			ImageButton monthly = All<ImageButton>(frame).Single(b => b.Name == "imbMonthlyTasks");
			// The button's label is what the user clicks.
			Label label = All<Label>(monthly).First(l => l.Name == "lblImageButton");
			// OnClick is protected, so reflection invokes it on the label to raise the Click event
			// the user's click would raise.
			typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });

			Assert.That(Opened<MonthlyTasksFrame>(), Is.Not.Null, "EXECUTE_TASK_FROM_PROVIDER AdditionalTools.acx opens Monthly Tasks");
		}

		[Test]
		public void TheIntroPagesLinkStartsItsWorkflowCentre()
		{
			Open("Workflow Centers");
			WorkflowCentersIntroFrame intro = Opened<WorkflowCentersIntroFrame>();
			LinkLabel monthly = All<LinkLabel>(intro).Single(l => l.Name == "llbMonthlyTasks");

			// The user clicks the link.
			typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
				.Invoke(monthly, new object[] { new LinkLabelLinkClickedEventArgs(monthly.Links[0]) });

			Assert.That(Opened<MonthlyTasksFrame>(), Is.Not.Null, "EXECUTE_TASK_FROM_PROVIDER AdditionalTools.acx opens Monthly Tasks");
		}

		[Test]
		public void MonthlyTasksShowTheMonthsOfTheInstalledModules()
		{
			Open("Monthly Tasks");
			MonthlyTasksFrame frame = Opened<MonthlyTasksFrame>();
			// Keys are the names of the labels ending in CurrentMonth; ToDictionary throws if two
			// labels share a name.
			Dictionary<string, string> months = All<Label>(frame).Where(l => l.Name.EndsWith("CurrentMonth")).ToDictionary(l => l.Name, l => l.Text);

			// PR is not in the installed applications, so it shows NA, while JC's month 7 and GL's
			// month 3 from the master tables are expected as Jul and Mar.
			Assert.That(months["lblPRCurrentMonth"], Is.EqualTo("NA"));
			Assert.That(months["lblJCCurrentMonth"], Does.Contain("Jul"));
			Assert.That(months["lblGLCurrentMonth"], Does.Contain("Mar"));
		}

		[Test]
		public void TheJobCostPageShowsThePJButtonsWhenPJExists()
		{
			Open("Job Costing and Contracts Workflow");
			JobCostFrame frame = Opened<JobCostFrame>();
			ImageButton[] buttons = All<ImageButton>(frame).ToArray();

			// Since PJM is listed and has a job, the PJ button is expected to be visible and the
			// JC one hidden.
			Assert.That(buttons.Single(b => b.Name == "imbPJOwnerChangeOrders").Visible, Is.True);
			Assert.That(buttons.Single(b => b.Name == "imbJCOwnerChangeOrders").Visible, Is.False);
		}
	}
}
