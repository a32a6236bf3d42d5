/*
 * Builds a temporary data folder holding installed applications, report menu files and a company
 * REPORT_MENU table, then opens one desktop form for the whole fixture on an STA thread. The tests
 * check the task folders the desktop builds from task XML. Each test reads a folder, changes its
 * source (a user menu file, the installed-applications list plus a broadcast message, or the
 * REPORT_MENU table plus a broadcast message), then uses Refreshes to pump the message loop, count
 * FolderContentsChanged events and read the folder again. The data is set up once for all tests,
 * so files and rows one test adds remain for the tests after it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using Sage.Business.ELNETIA.Tests;
using Sage.AOF;
using Sage.Configuration;
using Sage.Data.ELNETIA;
using Sage.Desktop;
using Sage.Messaging;
using Sage.UI.AppShell;
using tsInqMnu.Tests;

namespace Sage.UI.Desktop.Tests
{
	/// <summary>
	/// The desktop's provider folders, created from task XML by the desktop (its sample catalog, or a folder of it):
	/// the report menus of the installed applications (111's providers) and the company's report menu (029).
	/// </summary>
	[TestFixture, Apartment(ApartmentState.STA)]
	public class TaskProviderFolderTests
	{
		/// <summary>
		/// Template for the tasks a dynamic provider creates, where {0} fills in the task type.
		/// {{0}} survives string.Format as {0}: string.Format(Template, "SQLReportTask") gives
		/// Type='…Desktop.SQLReportTask' with Description='Report: {0}', leaving the placeholder
		/// for the provider.
		/// </summary>
		private const string Template = "<TaskElement ActivationType='DOT_NET' Assembly='tsDesktopTasks' Type='Sage.ApplicationServices.UI.Desktop.{0}'>" +
			"<TaskInfo Application='tspath://accounting/AP.EXE' SolvinorTaskID='6010' Description='Report: {{0}}'><SecurityInfo /></TaskInfo></TaskElement>";
		private DesktopForm _desktop;
		private string _reports;
		private AccountingConnectionInfo _company;

		[OneTimeSetUp]
		public void StartDesktop()
		{
			string root = Path.Combine(Path.GetTempPath(), "TDP" + Guid.NewGuid().ToString("N").Substring(0, 8));
			// This must be set before Paths.Accounting is read on the next line, because the
			// reports folder is derived from it.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", root);
			_reports = Path.Combine(Paths.Accounting.ApplicationDataFolder, "Accounting", "Report");
			// AP and JC are the installed applications. Their names title the menu folders
			// ("Accounts Payable Reports") and the Information Assistant's subfolders.
			IKeyedValues apps = DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications");
			apps.SetValue("Applications", "AP", "Accounts Payable");
			apps.SetValue("Applications", "JC", "Job Cost");
			// Each array holds a title, a sub menu and a report path; a non-empty sub menu such as
			// "Forms" becomes a subfolder.
			MnuFiles.Write(Path.Combine(_reports, "AP.mnu"), new[] { "Aging", "", "ap/aging.rpt" }, new[] { "Checks", "", "ap/checks.rpt" }, new[] { "1099s", "Forms", "ap/1099.rpt" });
			MnuFiles.Write(Path.Combine(_reports, "JC.mnu"), new[] { "Job Status", "", "jc/status.rpt" });

			// The desktop's company: its data folder (SAGE_DATA_FOLDER).
			Directory.CreateDirectory(root);
			_company = new AccountingConnectionInfo(root, "ann", "");
			CompanyData.Query(_company, "CREATE TABLE REPORT_MENU (ReportMenuId INTEGER PRIMARY KEY, Application TEXT, Name TEXT, GroupPath TEXT, FilePath TEXT, GroupOrder INT, ActivityId TEXT)");
			// In C#, "\\" is a single backslash, so Vendors gets GroupPath Reports\Lists. The test
			// below shows that "Reports" is the folder itself and "Lists" becomes a subfolder.
			CompanyData.Query(_company, "INSERT INTO REPORT_MENU (Application, Name, GroupPath, FilePath, GroupOrder, ActivityId) VALUES ('AP', 'Aging', 'Reports', 'aging.rpt', 0, 'a1'), ('AP', 'Vendors', 'Reports\\Lists', 'vendors.rpt', 0, 'a2')");

			_desktop = new DesktopForm();
			_desktop.Show();
			// Lets the form finish loading so its tree holds the sample catalog before the first
			// test reads it.
			Application.DoEvents();
		}

		[OneTimeTearDown]
		public void CloseDesktop()
		{
			_desktop.Close();
		}

		/// <summary>The one element of a folder that the desktop makes from the element's task XML.</summary>
		private ITaskFolder Folder(string taskElement)
		{
			// The element is wrapped in a TaskInfo with SubElements so the desktop instantiates
			// it. Single throws unless exactly one element results.
			TaskFolder folder = new TaskFolder();
			folder.InitializeFromXml(_desktop, "<TaskInfo Name='Test'><SubElements>" + taskElement + "</SubElements></TaskInfo>");
			return (ITaskFolder)folder.SubElements.Cast<ITaskElement>().Single();
		}

		private static string[] Names(ITaskFolder folder)
		{
			// A task is listed by its ShortName and a folder by its Name plus a trailing
			// backslash, so one array shows both kinds in folder order.
			return folder.SubElements.Cast<ITaskElement>().Select(e => e is ITask ? ((ITask)e).ShortName : ((ITaskFolder)e).Name + "\\").ToArray();
		}

		private static ITaskFolder Sub(ITaskFolder folder, string name)
		{
			return folder.SubElements.OfType<ITaskFolder>().Single(f => f.Name == name);
		}

		/// <summary>Pumps the desktop's messages while the folder is refreshed (or for a second), and counts the refreshes.</summary>
		private static int Refreshes(ITaskFolder folder, Action change)
		{
			// The handler is attached before change runs, so events raised during the change
			// itself are counted too.
			int refreshes = 0;
			EventHandler count = delegate { refreshes++; };
			folder.FolderContentsChanged += count;
			change();
			// The loop always runs 40 × 50 ms, about two seconds, and does not stop at the first
			// refresh, so a count of exactly 1 also shows that no second refresh followed.
			for (int i = 0; i < 40; i++)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
			// Detached so that later calls on the same folder count only their own refreshes.
			folder.FolderContentsChanged -= count;
			return refreshes;
		}

		[Test]
		public void AMenuFolderListsTheApplicationsReportsAndFollowsItsMenuFile()
		{
			TreeNode samples = _desktop.Tree.Nodes.Cast<TreeNode>().Single(n => n.Text == "Sample Tasks");
			// The desktop's tree stores each task folder in its node's Tag.
			ITaskFolder menu = (ITaskFolder)samples.Nodes.Cast<TreeNode>().Single(n => n.Text == "Accounts Payable Reports").Tag;

			Assert.That(Names(menu), Is.EqualTo(new[] { "Aging", "Checks", "Forms\\" }));
			Assert.That(Names(Sub(menu, "Forms")), Is.EqualTo(new[] { "1099s" }));
			Assert.That(((ITask)menu.SubElements[0]).LongName, Is.EqualTo("Accounts Payable > Aging"));

			// Writing the user menu APuser.mnu is enough to refresh the folder; Payments is new
			// and Aging repeats a default entry.
			int refreshes = Refreshes(menu, () => MnuFiles.Write(Path.Combine(_reports, "APuser.mnu"), new[] { "Aging", "", "ap/aging.rpt" }, new[] { "Payments", "", "ap/payments.rpt" }));

			Assert.That(refreshes, Is.EqualTo(1));
			// The user menu's entries come first (Aging, Payments), followed by the default
			// entries missing from it (Checks) and the Forms subfolder.
			Assert.That(Names(menu), Is.EqualTo(new[] { "Aging", "Payments", "Checks", "Forms\\" }), "the default menu's designs are merged in");
		}

		[Test]
		public void AnInformationAssistantFolderHasAFolderForEachApplicationWithDesigns()
		{
			ITaskFolder assistant = Folder("<TaskElement ActivationType='DOT_NET' Assembly='tsDesktopTaskProviders' Type='Sage.UI.Desktop.InfoAssistantTaskFolder'>" +
				"<TaskInfo Name='Information Assistant' DisplayName='Information Assistant' Folder='tspath://accounting.applicationdata/Accounting/Report'>" +
				"<DynamicProvider ActivationType='DOT_NET' Assembly='tsInqMnu' Type='Sage.Business.Reporting.MnuDesignProvider'>" + string.Format(Template, "SingleInstanceTask") +
				"</DynamicProvider></TaskInfo></TaskElement>");

			Assert.That(Names(assistant), Is.EqualTo(new[] { "Accounts Payable\\", "Job Cost\\" }));
			Assert.That(Names(Sub(assistant, "Job Cost")), Is.EqualTo(new[] { "Job Status" }));
			Assert.That(((ITask)Sub(assistant, "Job Cost").SubElements[0]).LongName, Is.EqualTo("Information Assistant > JC > Job Status"));

			// Registering Payroll and writing its menu changes nothing until the IA.UpdateAppList
			// message is broadcast.
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications").SetValue("Applications", "PR", "Payroll");
			MnuFiles.Write(Path.Combine(_reports, "PR.mnu"), new[] { "Checks", "", "pr/checks.rpt" });
			int refreshes = Refreshes(assistant, () => _desktop.BroadcastMessageBoard.SendMessage(new MessageTypeDescriptor("IA.UpdateAppList").Xml, null));

			Assert.That(refreshes, Is.EqualTo(1));
			Assert.That(Names(assistant), Is.EqualTo(new[] { "Accounts Payable\\", "Job Cost\\", "Payroll\\" }));
		}

		[Test]
		public void AReportFolderShowsTheCompanysReportMenuAndRebuildsWhenAFormChangesIt()
		{
			ITaskFolder reports = Folder("<TaskElement ActivationType='DOT_NET' Assembly='tsDesktopTaskProviders' Type='Sage.UI.Desktop.ReportTaskFolder'>" +
				"<TaskInfo Name='AP Reports' DisplayName='Accounts Payable' AppAbbreviation='AP'>" +
				"<DynamicProvider ActivationType='DOT_NET' Assembly='Sage.Business.Reporting' Type='Sage.Business.Reporting.SQLReportInfoProvider'>" + string.Format(Template, "SQLReportTask") +
				"</DynamicProvider></TaskInfo></TaskElement>");

			Assert.That(Names(reports), Is.EqualTo(new[] { "Aging", "Lists\\" }));
			Assert.That(Names(Sub(reports, "Lists")), Is.EqualTo(new[] { "Vendors" }));

			// With GroupOrder 1, Checks sorts after the GroupOrder 0 entries, so it appears after
			// the Lists subfolder.
			CompanyData.Query(_company, "INSERT INTO REPORT_MENU (Application, Name, GroupPath, FilePath, GroupOrder, ActivityId) VALUES ('AP', 'Checks', 'Reports', 'checks.rpt', 1, 'a3')");
			string changed = new MessageTypeDescriptor("ReportMenuChange").Xml;
			// The same message is sent twice. With a null sender there is no rebuild; with the
			// desktop form as sender there is exactly one.
			int withoutForm = Refreshes(reports, () => _desktop.BroadcastMessageBoard.SendMessage(changed, null));
			int fromForm = Refreshes(reports, () => _desktop.BroadcastMessageBoard.SendMessage(changed, _desktop));

			Assert.That(withoutForm, Is.EqualTo(0));
			Assert.That(fromForm, Is.EqualTo(1));
			Assert.That(Names(reports), Is.EqualTo(new[] { "Aging", "Lists\\", "Checks" }));
		}
	}
}
