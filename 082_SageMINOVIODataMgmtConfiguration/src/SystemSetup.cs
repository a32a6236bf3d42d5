/*
 * Checks for the Pervasive engine by calling
 * Sage.Data.ELNETIA.PervasiveEngineStarter.Start(false). If it returns true, the hub task is
 * reported Complete. Otherwise the task is reported Incomplete and a warning is written to the
 * event log.
 */
using System;

namespace Sage.MINOVIO.DataMgmtConfigurationHubTasks
{
	public class SystemSetup : Sage.Windows.Forms.Controls.HubControl.TasksBase
	{
		protected override bool OnInvokeTask()
		{
			bool foundPervasive = Sage.Data.ELNETIA.PervasiveEngineStarter.Start(false);
			if (foundPervasive)
			{
				FireUpdateTasksStatus(this, new Sage.HubService.TaskStatusEventArgs(TaskProperties.TaskId, Sage.Constants.HubTaskState.Complete));
				return true;
			}
			else
			{
				FireUpdateTasksStatus(this, new Sage.HubService.TaskStatusEventArgs(TaskProperties.TaskId, Sage.Constants.HubTaskState.Incomplete));
				Sage.Diagnostics.EventLogger.WriteMessage("Configuration Manager", String.Format(Strings.FailedFindPvEngine), Sage.Diagnostics.MessageType.Warning);
				return false;
			}
		}

		protected override bool DetermineTaskDisplay()
		{
			// The task is listed in the hub whatever its state.
			return true;
		}

		const int m_maxBtrieveRetries = 5;
	}
}
