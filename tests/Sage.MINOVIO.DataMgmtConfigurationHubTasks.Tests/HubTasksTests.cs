/*
 * Tests the hub's configuration tasks as the hub drives them. Each task is built with a task id
 * equal to its type name and a chosen initial state. The test then calls DisplayTask and
 * InvokeTask and checks the states the task reports, in order. SetUp resets the reported list,
 * resolves the installer path in the shared folder and sets the system mode to Enterprise. The
 * install tests write a shell script at that path to control its exit code, and TearDown clears
 * the mode and deletes the script and its argument record.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using NUnit.Framework;
using Sage.Constants;
using Sage.HubService;
using Sage.Windows.Forms.Controls.HubControl;

namespace Sage.MINOVIO.DataMgmtConfigurationHubTasks.Tests
{
	/// <summary>The hub's tasks run as the hub runs them: given their properties and recorded state,
	/// asked whether they are shown, invoked, and their reported states recorded under their id.</summary>
	[TestFixture]
	public class HubTasksTests
	{
		/// <summary>
		/// States reported through UpdateTasksStatus, in order; SetUp makes a new list for each
		/// test.
		/// </summary>
		private List<HubTaskState> _reported;
		private string _installer;

		private T Task<T>(HubTaskState initialState) where T : TasksBase, new()
		{
			T task = new T { TaskProperties = new TaskProperties { TaskId = typeof(T).Name }, InitialState = initialState };
			// Every report must carry the id set just above, so a task reporting under another id
			// fails the test.
			task.UpdateTasksStatus += (sender, e) => { Assert.That(e.TaskId, Is.EqualTo(typeof(T).Name)); _reported.Add(e.State); };
			return task;
		}

		/// <summary>Puts a database installer into the shared folder that records its arguments and
		/// exits with the given code.</summary>
		private void InstallerExiting(int exitCode)
		{
			File.WriteAllText(_installer, "#!/bin/sh\necho \"$@\" > \"$0.args\"\nexit " + exitCode + "\n");
			// The script must be executable before the task starts it; WaitForExit makes sure
			// chmod has finished first.
			Process.Start("chmod", "+x \"" + _installer + "\"").WaitForExit();
		}

		[SetUp]
		public void SetUp()
		{
			_reported = new List<HubTaskState>();
			_installer = Path.Combine(Sage.Configuration.PathRegistrar.ResolveUrl("tspath://shared"), "DBInstaller.exe");
			// Set for every test because TaskInstallEnterprise is shown only in this mode.
			Environment.SetEnvironmentVariable("SAGE_SYSTEM_MODE", "Enterprise");
		}

		[TearDown]
		public void TearDown()
		{
			Environment.SetEnvironmentVariable("SAGE_SYSTEM_MODE", null);
			File.Delete(_installer);
			File.Delete(_installer + ".args");
		}

		[Test]
		public void SystemSetupStartsTheEngineAndIsComplete()
		{
			SystemSetup task = Task<SystemSetup>(HubTaskState.NotStarted);
			Assert.That(task.DisplayTask(), Is.True);
			Assert.That(task.InvokeTask(), Is.True);
			Assert.That(_reported, Is.EqualTo(new[] { HubTaskState.Complete }));
		}

		[Test]
		public void InstallEnterpriseRunsTheDatabaseInstallerAndIsThenHidden()
		{
			InstallerExiting(0);
			TaskInstallEnterprise task = Task<TaskInstallEnterprise>(HubTaskState.NotStarted);
			Assert.That(task.DisplayTask(), Is.True);

			Assert.That(task.InvokeTask(), Is.True);
			// The script wrote its arguments to the .args file, so this checks the exact command
			// line the task passes.
			Assert.That(File.ReadAllText(_installer + ".args").Trim(), Is.EqualTo("-Command:DatabaseServer -noreboot /hide"));
			Assert.That(_reported, Is.EqualTo(new[] { HubTaskState.InProgress, HubTaskState.Complete }));
			// After a successful run the task hides itself and refuses to run again.
			Assert.That(task.DisplayTask(), Is.False);
			Assert.That(task.InvokeTask(), Is.False, "a finished task does not run again");
		}

		[Test]
		public void InstallEnterpriseFailingInstallerLeavesTheStateUnknownAndTheTaskShown()
		{
			InstallerExiting(3);
			TaskInstallEnterprise task = Task<TaskInstallEnterprise>(HubTaskState.NotStarted);

			Assert.That(task.InvokeTask(), Is.False);
			// Exit code 3 ends in Unknown after InProgress rather than Complete, and the task
			// stays displayed.
			Assert.That(_reported, Is.EqualTo(new[] { HubTaskState.InProgress, HubTaskState.Unknown }));
			Assert.That(task.DisplayTask(), Is.True);
		}

		[Test]
		public void InstallEnterpriseIsShownOnlyInEnterpriseModeAndUntilComplete()
		{
			// A task that starts out Complete is not shown.
			Assert.That(Task<TaskInstallEnterprise>(HubTaskState.Complete).DisplayTask(), Is.False);

			TaskInstallEnterprise hidden = Task<TaskInstallEnterprise>(HubTaskState.Complete);
			// Asking once hides the task; setting InitialState back to NotStarted afterwards does
			// not bring it back.
			hidden.DisplayTask();
			hidden.InitialState = HubTaskState.NotStarted;
			Assert.That(hidden.DisplayTask(), Is.False, "once hidden the task stays hidden");

			// Any mode other than Enterprise hides even a task that has not started; TearDown
			// clears the variable afterwards.
			Environment.SetEnvironmentVariable("SAGE_SYSTEM_MODE", "Standalone");
			Assert.That(Task<TaskInstallEnterprise>(HubTaskState.NotStarted).DisplayTask(), Is.False);
		}
	}
}
