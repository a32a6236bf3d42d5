/*
 * Pairs one process with the task targets running in it, adding targets without duplicates. The
 * process may exit only when none of its targets is still found in its task's active registry.
 * Unregistering clears the registry entries for the first target's cached process ID.
 */
using System;
using System.Diagnostics;
using System.Collections;
using Sage.UI.AppShell;


namespace Sage.ApplicationServices.UI.Desktop
{
	internal class TasksProcess
	{
		private TasksProcess ()
		{}
		public TasksProcess(Process p)
		{
			ProcessForTasks = p;
		}

		public Process ProcessForTasks
		{
			get
			{
				return theProcess;
			}

			protected set
			{
				theProcess = value;
			}
		}

		public void AddTaskTarget(SolvinorApplicationTaskTarget target)
		{
			
			lock(taskTargetList)
			{
				if (!taskTargetList.Contains(target))
				{
					taskTargetList.Add(target);
				}
			}
		}

		public bool ProcessCanExit()
		{
			lock(taskTargetList)
			{
				foreach (SolvinorApplicationTaskTarget theTarget in taskTargetList)
				{
					// A single target still registered under its cached process ID is enough to
					// block exit.
					if (((BaseTask)theTarget.Task).ActiveTaskRegistry.Find(((BaseTask)theTarget.Task).ID, theTarget.CacheProcessID) !=null)
					{
						return false;
					}
				}
			}
			return true;
		}

		public void UnregisterAllTask()
		{
			if (taskTargetList.Count>0)
			{
				// The first target's registry and cached ID are used for the whole list.
				int procID= ((SolvinorApplicationTaskTarget)taskTargetList[0]).CacheProcessID;
				((BaseTask)((SolvinorApplicationTaskTarget)taskTargetList[0]).Task).ActiveTaskRegistry.UnregisterAllTaskForProcess(procID);
			}
		}

		private Process theProcess= null;
		/// <summary>
		/// AddTaskTarget and ProcessCanExit lock on this list.
		/// </summary>
		private ArrayList taskTargetList= new ArrayList();
	}
}
