/*
 * Runs the database installer from the shared path as a hub task, which is offered only in
 * enterprise installation mode and only while not yet complete. Invoking it reports InProgress,
 * then starts the installer, elevated on OS major version 6 or later. A worker thread waits for
 * the installer while the UI thread pumps messages through a paint-only filter, and the exit code
 * is then logged. Exit code 0 reports Complete and hides the task; any other outcome reaches the
 * finally block, which reports Unknown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Sage.MINOVIO.DataMgmtConfigurationHubTasks
{
	public class TaskInstallEnterprise : Sage.Windows.Forms.Controls.HubControl.TasksBase, System.Windows.Forms.IMessageFilter
	{
		string _saveFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "__installhelper__.InstallRoot.__installhelper");

		protected bool _display = true;
		
		protected override bool DetermineTaskDisplay()
		{
			if (!Sage.Configuration.Sql.EnterpriseInstallationInfo.IsEnterpriseInstallationMode)
			{
				return false;
			}

			if (_display)
			{
				// _display only moves from true to false, here when the initial state is Complete
				// or after a successful run, so a finished task stays hidden.
				_display = (InitialState == Sage.Constants.HubTaskState.Complete) ? false : true;
			}

			return _display;
		}

		protected override bool OnInvokeTask()
		{
			bool success = false;
			try
			{
				// A hidden task does nothing and reports failure; this return comes before the
				// inner try, so no Unknown status is sent.
				if (!_display)
				{
					return false;
				}

				FireUpdateTasksStatus(this, new Sage.HubService.TaskStatusEventArgs(TaskProperties.TaskId, Sage.Constants.HubTaskState.InProgress));
				try
				{
					ProcessStartInfo info = new ProcessStartInfo();
					info.Arguments = Constants.InstallEnterpriseCommandLine;

					// The runas verb with UseShellExecute asks Windows to start the installer
					// elevated; earlier major versions start it without that verb.
					if (Environment.OSVersion.Version.Major >= 6)
					{
						info.Verb = "runas";
						info.UseShellExecute = true;
					}

					info.FileName = Path.Combine(Sage.Configuration.PathRegistrar.ResolveUrl("tspath://shared"), Constants.DBInstallerExe);

					if (File.Exists(info.FileName))
					{
						Process proc = Process.Start(info);
						ParameterizedThreadStart tStart = new ParameterizedThreadStart(RunProcess);
						Thread thread = new Thread(tStart);
						// WaitForExit blocks the worker thread instead of the UI thread, which
						// keeps calling Application.DoEvents until the thread ends.
						thread.Start(proc);

						// While this filter is installed, DoEvents dispatches only WM_PAINT, so
						// the window still redraws but ignores input until the installer exits.
						Application.AddMessageFilter(this);

						while (thread.IsAlive)
						{
							Application.DoEvents();
						}

						Application.RemoveMessageFilter(this);

						try
						{
							Sage.Diagnostics.EventLogger.WriteMessage("Sage.MINOVIO.DataMgmtConfigurationHubTasks", String.Format(Constants.ErrorCodeReturned, proc.ExitCode, info.Arguments), Sage.Diagnostics.MessageType.Informational);
						}
						catch
						{
						}

						// Any non-zero exit code leaves success false, so the finally block
						// reports Unknown.
						if (proc.ExitCode == 0)
						{
							FireUpdateTasksStatus(this, new Sage.HubService.TaskStatusEventArgs(TaskProperties.TaskId, Sage.Constants.HubTaskState.Complete));
							_display = false;
							success = true;
						}
					}
					else
					{
						// show msg
						System.Windows.Forms.MessageBox.Show(String.Format(Constants.CantLocateDBInstaller, info.FileName), Constants.Configuration, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

						try
						{
							Sage.Diagnostics.EventLogger.WriteMessage("Sage.MINOVIO.DataMgmtConfigurationHubTasks", String.Format(Constants.CantFindDBInstaller), Sage.Diagnostics.MessageType.Warning);
						}
						catch
						{
						}
					}
				}
				finally
				{
					//Just in case something went wrong revert state. If File doesn't exist state will be unknown by definition; at this point state shouldn't ever be unknown if task is displayed in Tasks Manager
					if (!success)
					{
						FireUpdateTasksStatus(this, new Sage.HubService.TaskStatusEventArgs(TaskProperties.TaskId, Sage.Constants.HubTaskState.Unknown));
					}
				}
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show(String.Format(Constants.FailedToExecuteTask, ex.Message), "Execute Task", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				return false;
			}

			return success;
		}

		private void RunProcess(object o)
		{
			Process process = o as Process;
			process.WaitForExit();
		}

		const uint WM_PAINT = 0x000F;

		public bool PreFilterMessage(ref System.Windows.Forms.Message m)
		{
			if (m.Msg == WM_PAINT)
			{
				return false;
			}
			else
			{
				// Returning true drops every other message before it is dispatched.
				return true;
			}
		}
	}
}
