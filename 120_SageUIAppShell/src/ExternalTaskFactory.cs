namespace Sage.UI.AppShell
{
    /// <summary>
    /// A factory class to create external task instances.
    /// </summary>
	public class ExternalTaskFactory : TaskFactoryBase
	{
		public override ITask CreateTask(string fileNameAndPath) 
		{
			ExternalTask task = new ExternalTask();
			// The third argument is left null, so no extra data goes with the file.
			task.Initialize(_appshell,fileNameAndPath, null);
			return task;
		}
	}
}
