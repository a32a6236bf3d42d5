/*
 * Tasks are built from catalog-style task XML through TaskReferenceFactory with the minimal test
 * shell. Each task carries one FileExistsPolicy or AppInstalledPolicy, and the tests check how the
 * policy's outcome sets Enabled, Visible and DisabledReasons. Before each test, SetUp creates a
 * real empty temporary file, giving a path that exists; missing paths are built from fresh GUIDs.
 * Other tests drive FileExistsPolicy directly: its Action setter, its answer for a folder and the
 * XML it writes. The installed-application test points SAGE_DATA_FOLDER at a new empty folder and
 * restores the old value in finally.
 */
using System;
using System.IO;
using NUnit.Framework;

namespace Sage.UI.AppShell.Tests
{
	[TestFixture]
	public class TaskPolicyTests
	{
		private string _existing;

		[SetUp]
		public void SetUp()
		{
			// GetTempFileName creates a zero-byte file and returns its path, so the policy finds
			// an existing file.
			_existing = Path.GetTempFileName();
		}

		[TearDown]
		public void TearDown()
		{
			// Deleted after each test, so every test starts from a new file.
			File.Delete(_existing);
		}

		/// <summary>A modeless-window task (it checks no file itself) with one FileExistsPolicy, as a catalog holds it.</summary>
		private static ITask CreateTask(string fileSpec, string action)
		{
			// Every call gets a new GUID as the task ID, so no two tasks share an identity. The
			// action text goes verbatim into the policy's Action attribute.
			string xml =
				"<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsShellTasks\" Type=\"Sage.UI.AppShell.ModelessWindowTask\">" +
				"<TaskInfo ID=\"" + Guid.NewGuid() + "\" ShortName=\"Form\" LongName=\"Open form\" Assembly=\"System.Windows.Forms\" Type=\"System.Windows.Forms.Form\">" +
				"<TaskPolicies><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsShellTaskPolicies\" Type=\"Sage.UI.AppShell.FileExistsPolicy\" Action=\"" + action + "\">" +
				"<PolicyInfo><FileExistsInfo FileSpec=\"" + fileSpec + "\"/></PolicyInfo></TaskPolicy></TaskPolicies>" +
				"</TaskInfo></TaskElement>";
			TaskReferenceFactory factory = new TaskReferenceFactory();
			factory.Initialize(new ShellForTests());
			// The tests read Enabled and Visible right after this call, so the policy's result is
			// already applied when CreateTask returns.
			return factory.CreateTask(xml);
		}

		[Test]
		public void TaskWhoseFileIsMissingIsDisabledWithTheReason()
		{
			// A fresh GUID name makes it certain that no such file exists.
			string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".exe");

			ITask task = CreateTask(missing, "Enable");

			// With the Enable action, a failing check disables the task but leaves it visible.
			Assert.IsFalse(task.Enabled);
			Assert.IsTrue(task.Visible);
			Assert.AreEqual(1, task.DisabledReasons.Count);
			// Exactly one reason is recorded, and it names the missing path.
			StringAssert.Contains(missing, (string)task.DisabledReasons[0]);
		}

		[Test]
		public void TaskWhoseFileExistsIsEnabled()
		{
			ITask task = CreateTask(_existing, "Enable");

			Assert.IsTrue(task.Enabled);
			Assert.AreEqual(0, task.DisabledReasons.Count);
		}

		[Test]
		public void HideActionHidesTheTaskWhenThePolicyHolds()
		{
			ITask task = CreateTask(_existing, "Hide");

			// With Hide, a policy that holds hides the task and leaves Enabled untouched.
			Assert.IsFalse(task.Visible);
			Assert.IsTrue(task.Enabled);
		}

		[Test]
		public void DisabledTaskDoesNotRun()
		{
			// The task's form type can't be created: running it would throw.
			ITask task = CreateTask(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), "Enable");

			// Passing here shows that Execute returns without creating the form when the task is
			// disabled.
			Assert.DoesNotThrow(task.Execute);
		}

		[Test]
		public void UnknownActionIsRefusedAndTheOldOneKept()
		{
			FileExistsPolicy policy = new FileExistsPolicy();
			policy.Action = "Disable";

			// The setter throws for an unknown action and leaves the earlier value in place.
			Assert.Throws<ArgumentException>(() => policy.Action = "Remove");
			Assert.AreEqual("Disable", policy.Action);
		}

		[Test]
		public void FileExistsPolicyAnswersForAFolder()
		{
			FileExistsPolicy policy = new FileExistsPolicy();
			// The temporary path is a folder, not a file, and the policy is expected to report
			// true for it.
			policy.InitializeFromXml(new ShellForTests(), "<PolicyInfo><FileExistsInfo FileSpec=\"" + Path.GetTempPath() + "\"/></PolicyInfo>");

			Assert.IsTrue(policy.ValueForFolder);
		}

		[Test]
		public void PolicyWritesItselfBackAsTaskPolicyXml()
		{
			FileExistsPolicy policy = new FileExistsPolicy();
			policy.Action = "Enable";
			policy.InitializeFromXml(new ShellForTests(), "<PolicyInfo><FileExistsInfo FileSpec=\"x.exe\"/></PolicyInfo>");

			// The expected XML carries the policy's assembly, its action and its FileSpec, in the
			// same form the catalog XML uses.
			string xml = policy.Xml;

			StringAssert.StartsWith("<TaskPolicy", xml);
			StringAssert.Contains("Assembly=\"tsShellTaskPolicies\"", xml);
			StringAssert.Contains("Action=\"Enable\"", xml);
			StringAssert.Contains("FileSpec=\"x.exe\"", xml);
		}

		[Test]
		public void TaskOfAnApplicationThatIsNotInstalledIsDisabled()
		{
			// RE has no program file of its own: the installed applications alone decide.
			Func<string> xml = () =>
				"<TaskElement ActivationType=\"DOT_NET\" Assembly=\"tsShellTasks\" Type=\"Sage.UI.AppShell.ModelessWindowTask\">" +
				"<TaskInfo ID=\"" + Guid.NewGuid() + "\" ShortName=\"Form\" LongName=\"Open form\" Assembly=\"System.Windows.Forms\" Type=\"System.Windows.Forms.Form\">" +
				"<TaskPolicies><TaskPolicy ActivationType=\"DOT_NET\" Assembly=\"tsShellTaskPolicies\" Type=\"Sage.UI.AppShell.AppInstalledPolicy\" Action=\"Enable\">" +
				"<PolicyInfo><AppInfo Abbr=\"RE\"/></PolicyInfo></TaskPolicy></TaskPolicies></TaskInfo></TaskElement>";
			// The old value is saved for the finally block. If it was null, setting null there
			// removes the variable again.
			string dataFolder = Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
			// A new, never-created folder, so no installed applications are recorded when the
			// first task is built.
			Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")));
			try
			{
				TaskReferenceFactory factory = new TaskReferenceFactory();
				factory.Initialize(new ShellForTests());
				// xml() is called for each task, so each one gets its own GUID.
				ITask task = factory.CreateTask(xml());
				Assert.IsFalse(task.Enabled);
				Assert.AreEqual(1, task.DisabledReasons.Count);

				// Records RE as installed under the temporary data folder. Only a task created
				// after this is expected to be enabled.
				Sage.Configuration.DataRegistry.CreateKeyedValueSet(Sage.Configuration.DataScope.Global, "InstalledApplications", "Applications").SetValue("Applications", "RE", "Real Estate");
				Assert.IsTrue(factory.CreateTask(xml()).Enabled);
			}
			finally
			{
				Environment.SetEnvironmentVariable("SAGE_DATA_FOLDER", dataFolder);
			}
		}
}
}
