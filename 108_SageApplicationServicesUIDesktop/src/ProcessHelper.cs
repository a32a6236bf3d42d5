using System;
using System.Collections.Specialized;
using System.Diagnostics;

namespace Sage.ApplicationServices.UI.Desktop
{
	internal class ProcessHelper
	{
		/// <summary>
		/// Maps an application name to its TasksProcess. Every read or write goes through a lock on
		/// this list.
		/// </summary>
		private static ListDictionary		tasksProcessList = new ListDictionary();	// a list to mantain the relation about application and process.

		/// <summary>
		/// Get the process according to the SolvinorApplicationTask instance.
		/// </summary>
		/// <param name="appName"></param>
		/// <returns></returns>
		public static Process GetProcessForApp(string appName)
		{
			Process theInstanceProcess= null;
			lock(tasksProcessList)
			{
				if (tasksProcessList.Contains(appName))
				{
					theInstanceProcess = ((TasksProcess)tasksProcessList[appName]).ProcessForTasks;

					// the process is still running? 
					bool running = true;
					// HasExited throws when the process cannot be queried. That case is treated as
					// exited, so the stale entry is dropped and null returned.
					try
					{
						running = !theInstanceProcess.HasExited;
					}
					catch{ running=false; } //can't access process

					if (!running)
					{
						tasksProcessList.Remove (appName);
						theInstanceProcess= null;
					}
				}
			}
			return theInstanceProcess;
		}

		/// <summary>
		/// Register a process entry in the internal list.
		/// </summary>
		/// <param name="appName">The name of the application that has been startted</param>
		/// <param name="appProcess">The process hanlder of the application that has been started</param>
		private static void AddProcessForApp(string appName, Process appProcess)
		{
			// The caller must hold the list lock. The first process registered for a name wins; a
			// later one for the same name is ignored.
			if (!tasksProcessList.Contains(appName))
			{
				tasksProcessList.Add(appName, new TasksProcess(appProcess));

				// Exited is only raised when EnableRaisingEvents is true.
				appProcess.EnableRaisingEvents = true;
				appProcess.Exited += new EventHandler(process_Exited);
			}
		}

		public static void AddProcessAndTargetForApp(string appName, Process appProcess, SolvinorApplicationTaskTarget tarkTarget)
		{
			if (!string.IsNullOrEmpty(appName) && appProcess!=null && tarkTarget!=null)
			{
				lock(tasksProcessList)
				{
					AddProcessForApp(appName, appProcess);

					// insert the target only if the Add process is succeeded.
					if (((TasksProcess)tasksProcessList[appName]).ProcessForTasks == appProcess)
					{
						((TasksProcess)tasksProcessList[appName]).AddTaskTarget(tarkTarget);
					}
				}
			}
		}

		/// <summary>
		/// An unknown process id is allowed to exit.
		/// </summary>
		public static bool CanProcessExit(int procID)
		{
			lock(tasksProcessList)
			{
				string foundKey= GetTaskProcessKeyByProcID(procID);
				if (!string.IsNullOrEmpty(foundKey))
				{
					return ((TasksProcess)tasksProcessList[foundKey]).ProcessCanExit();
				}
			}

			return true;
		}

		private static string GetTaskProcessKeyByProcID(int procID)
		{
			// Exceptions from reading a process Id are swallowed, so such entries simply do not
			// match.
			try
			{
				foreach (System.Collections.DictionaryEntry d in tasksProcessList)
				{
					if (((TasksProcess)d.Value).ProcessForTasks.Id == procID)
					{
						return (string)d.Key;
					}
				}
			}
			catch
			{
			}
			return string.Empty;
		}

		/// <summary>
		/// Matches by reference, not by Id. The caller must hold the list lock.
		/// </summary>
		private static string GetTaskProcessKeyByProcess(Process proc)
		{
			foreach (System.Collections.DictionaryEntry d in tasksProcessList)
			{
				if (((TasksProcess)d.Value).ProcessForTasks==proc)
				{
					return (string)d.Key;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Exited can arrive on another thread, hence the lock before touching the list.
		/// </summary>
		private static void process_Exited(object sender, EventArgs e)
		{
			lock(tasksProcessList)
			{
				Process eventProcess= (Process)sender;
				if (eventProcess != null)
				{
					string foundKey= GetTaskProcessKeyByProcess(eventProcess);
					if(!string.IsNullOrEmpty(foundKey))
					{
						// unregister all the task that belongs to that process.
						((TasksProcess)tasksProcessList[foundKey]).UnregisterAllTask();
						tasksProcessList.Remove(foundKey);
					}
				}
			}
		}
	}
}
