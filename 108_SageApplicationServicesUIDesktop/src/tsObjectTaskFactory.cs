/*
 * Builds a tsObjectTask for a file by passing the shell, a fixed tspath program location and the
 * file path to Initialize.
 */
using Sage.Configuration;
using Sage.UI.AppShell;

namespace Sage.ApplicationServices.UI.Desktop
{
	public class tsObjectTaskFactory: TaskFactoryBase
	{
		override public ITask CreateTask(string fileNameAndPath) 
		{
			tsObjectTask objectTask = new tsObjectTask();
			objectTask.Initialize(_appshell, "tspath://accounting/tsObject.exe", fileNameAndPath);
			return objectTask;
		}
	}
}
