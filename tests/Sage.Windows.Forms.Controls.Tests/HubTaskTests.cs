using System.Collections.Generic;
using NUnit.Framework;
using Sage.Constants;
using Sage.HubService;
using Sage.Windows.Forms.Controls.HubControl;

namespace Sage.Windows.Forms.Controls.Tests
{
	[TestFixture]
	public class HubTaskTests
	{
		/// <summary>A task shaped as 080's and 082's: shown until its recorded state is finished, and
		/// reporting its result when run.</summary>
		private class SetupTask : UITasksBase
		{
			public bool Succeeds;

			protected override bool DetermineTaskDisplay()
			{
				return InitialState != HubTaskState.Complete;
			}

			protected override bool OnInvokeTask()
			{
				FireUpdateTasksStatus(this, new TaskStatusEventArgs(TaskProperties.TaskId, Succeeds ? HubTaskState.Completed : HubTaskState.Incomplete));
				return base.OnInvokeTask() && Succeeds;
			}
		}

		[Test]
		public void RunTaskReportsItsStateUnderItsIdAndAFinishedTaskIsHidden()
		{
			Dictionary<string, HubTaskState> recorded = new Dictionary<string, HubTaskState>();
			SetupTask task = new SetupTask { TaskProperties = new TaskProperties { TaskId = "SystemSetup" }, InitialState = HubTaskState.NotStarted };
			task.UpdateTasksStatus += (sender, e) => recorded[e.TaskId] = e.State;
			Assert.That(task.DisplayTask(), Is.True);

			Assert.That(task.InvokeTask(), Is.False);
			Assert.That(recorded["SystemSetup"], Is.EqualTo(HubTaskState.Incomplete));

			task.Succeeds = true;
			Assert.That(task.InvokeTask(), Is.True);
			// 080 reports Completed, 082 checks Complete: the hub hands the one finished state back.
			task.InitialState = recorded["SystemSetup"];
			Assert.That(task.DisplayTask(), Is.False);
		}
	}
}
