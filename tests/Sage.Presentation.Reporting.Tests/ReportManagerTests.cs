/*
 * Drives the Reports Manager task end to end. One-time setup creates a company folder holding a
 * REPORT_MENU table with two AP reports and one GL report, shows a DesktopForm, and subscribes to
 * its ReportMenuChange broadcasts. The test starts the task while a polling timer waits for its
 * DataSetupForm. The timer then adds, edits and deletes a report through the dialog's controls,
 * snapshots the tree and the stored AP rows after each step, and closes the dialog so Execute
 * returns. All assertions run afterwards, on those snapshots and on the shared change counter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Business.ELNETIA.Tests;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.Desktop;
using Sage.Messaging;
using Sage.UI.AppShell;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Presentation.Reporting.Tests
{
	/// <summary>
	/// The Reports Manager as the desktop opens it (108's ReportManagerTask), over the company's report menu
	/// (REPORT_MENU, through the ReportMenu metadata that ships in the shared folder).
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class ReportManagerTests
	{
		private DesktopForm _desktop;
		private AccountingConnectionInfo _company;
		/// <summary>
		/// Counts the ReportMenuChange broadcasts received; it is shared across the fixture and
		/// expected to reach 3 after the one test.
		/// </summary>
		private int _menuChanges;

		[OneTimeSetUp]
		public void MakeCompanyAndDesktop()
		{
			// The folder is new for each run, named from eight hex digits of a GUID, so data from
			// an earlier run is never reused.
			string root = Path.Combine(Path.GetTempPath(), "SPR" + Guid.NewGuid().ToString("N").Substring(0, 8));
			// The desktop's company: its data folder (SAGE_DATA_FOLDER).
			Directory.CreateDirectory(root);
			_company = new AccountingConnectionInfo(root, "ann", "");
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
			CompanyData.Query(_company, "CREATE TABLE REPORT_MENU (ReportMenuId INTEGER PRIMARY KEY, Application TEXT, Name TEXT, GroupPath TEXT, FilePath TEXT, GroupOrder INT, ActivityId TEXT)");
			// Budget belongs to GL, so the AP-scoped manager must not show it. The two AP rows
			// give a Reports group with a nested Lists group.
			CompanyData.Query(_company, "INSERT INTO REPORT_MENU (Application, Name, GroupPath, FilePath, GroupOrder, ActivityId) VALUES ('AP', 'Aging', 'Reports', 'aging.rpt', 0, 'a1'), ('AP', 'Vendors', 'Reports\\Lists', 'vendors.rpt', 0, 'a2'), ('GL', 'Budget', 'Reports', 'budget.rpt', 0, 'a3')");
			_desktop = new DesktopForm();
			_desktop.Show();
			((IMessageTargetDispatchers)_desktop)["BROADCAST"].RegisterMessageTargetDelegate("ReportMenuChange", this, "OnReportMenuChange");
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
		}

		/// <summary>
		/// Registered by name as a message target, so renaming this method or changing its
		/// parameters breaks the subscription.
		/// </summary>
		private void OnReportMenuChange(string xmlTypeDescriptor, object argument)
		{
			_menuChanges++;
		}

		/// <summary>
		/// Reads the AP rows back as GroupPath\Name, sorted by Name. This is the same backslash
		/// form as TreeNode.FullPath, so the two lists compare directly.
		/// </summary>
		private string[] StoredReports()
		{
			return CompanyData.Query(_company, "SELECT GroupPath, Name FROM REPORT_MENU WHERE Application = 'AP' ORDER BY Name")
				.Rows.Cast<DataRow>().Select(row => row["GroupPath"] + "\\" + row["Name"]).ToArray();
		}

		/// <summary>
		/// Walks depth-first, parent before children, so the order of the results follows the
		/// control tree.
		/// </summary>
		private static IEnumerable<Control> All(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control descendant in All(child))
					yield return descendant;
			}
		}

		/// <summary>
		/// Uses the same preorder walk over tree nodes, which fixes the order of each tree
		/// snapshot.
		/// </summary>
		private static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				yield return node;
				foreach (TreeNode child in Nodes(node.Nodes))
					yield return child;
			}
		}

		private static void Click(Form dialog, string text)
		{
			// Single throws if no item or more than one carries the text; inside the timer that
			// exception lands in failure.
			All(dialog).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Text == text).PerformClick();
		}

		private static void SaveDetail(Form dialog, string name, string group, string file)
		{
			// Relies on the first three text boxes in control-tree order being name, group and
			// file.
			TextBox[] boxes = All(dialog).OfType<TextBox>().ToArray();
			boxes[0].Text = name;
			boxes[1].Text = group;
			boxes[2].Text = file;
			All(dialog).OfType<Button>().Single(b => b.Text == "Save").PerformClick();
		}

		[Test]
		public void TheManagerShowsTheMenuAndAddsEditsAndDeletesAReport()
		{
			TaskReferenceFactory factory = new TaskReferenceFactory();
			factory.Initialize(_desktop);
			// The task is described by a TaskElement XML string, and Application='AP' scopes it to
			// AP reports.
			ITask task = factory.CreateTask(
				"<TaskElement ActivationType='DOT_NET' Assembly='tsDesktopTasks' Type='Sage.ApplicationServices.UI.Desktop.ReportManagerTask'>" +
				"<TaskInfo ID='6a0f7c1e-0108-4c1e-9a10-000000000108' ShortName='Reports Manager' Application='AP' /></TaskElement>");
			List<string[]> trees = new List<string[]>();
			List<string[]> stored = new List<string[]>();
			Exception failure = null;
			// A Windows Forms timer ticks on the UI thread, so it can act while Execute keeps the
			// dialog open.
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				DataSetupForm dialog = Application.OpenForms.OfType<DataSetupForm>().FirstOrDefault();
				// Keeps polling until the dialog exists and is visible.
				if (dialog == null || !dialog.Visible)
					return;
				// Stopped before the work so the steps run only once.
				timer.Stop();
				try
				{
					TreeView tree = All(dialog).OfType<TreeView>().Single();
					Func<string[]> shown = () => Nodes(tree.Nodes).Select(n => n.FullPath).ToArray();
					trees.Add(shown());

					Click(dialog, "Add Report");
					SaveDetail(dialog, "Checks", "Reports\\Lists", "checks.rpt");
					trees.Add(shown());
					stored.Add(StoredReports());

					// Saving the selected Checks under a new name and group moves it from
					// Reports\Lists to Reports.
					tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Text == "Checks");
					SaveDetail(dialog, "Check Register", "Reports", "checks.rpt");
					trees.Add(shown());
					stored.Add(StoredReports());

					tree.SelectedNode = Nodes(tree.Nodes).Single(n => n.Text == "Check Register");
					Click(dialog, "Delete Report");
					trees.Add(shown());
					stored.Add(StoredReports());
				}
				catch (Exception e)
				{
					// Caught so the fault is reported, with its full text, by the assert after
					// Execute returns.
					failure = e;
				}
				finally
				{
					// Closing the dialog in every case is what lets Execute return.
					dialog.Close();
				}
			};
			// Mono fires no timer again while its Tick runs, so a second one closes an error message box until
			// the test ends: a fault then fails the test instead of waiting.
			System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
			closer.Tick += delegate
			{
				// Matched by type name because the message box type is not referenced here.
				Form message = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (message != null)
					message.Close();
			};
			closer.Start();
			timer.Start();
			task.Execute();
			timer.Dispose();
			closer.Dispose();

			Assert.IsNull(failure, failure == null ? null : failure.ToString());
			// Budget, the GL report, is absent from the starting tree.
			Assert.That(trees[0], Is.EqualTo(new[] { "Reports", "Reports\\Aging", "Reports\\Lists", "Reports\\Lists\\Vendors" }));
			Assert.That(trees[1], Does.Contain("Reports\\Lists\\Checks"));
			Assert.That(stored[0], Is.EqualTo(new[] { "Reports\\Aging", "Reports\\Lists\\Checks", "Reports\\Lists\\Vendors" }));
			Assert.That(trees[2], Does.Contain("Reports\\Check Register").And.Not.Contain("Reports\\Lists\\Checks"));
			Assert.That(stored[1], Is.EqualTo(new[] { "Reports\\Aging", "Reports\\Check Register", "Reports\\Lists\\Vendors" }));
			// After the delete, the tree is back to its starting state.
			Assert.That(trees[3], Is.EqualTo(trees[0]));
			Assert.That(stored[2], Is.EqualTo(new[] { "Reports\\Aging", "Reports\\Lists\\Vendors" }));
			Assert.That(_menuChanges, Is.EqualTo(3), "each change is broadcast as ReportMenuChange");
		}
	}
}
