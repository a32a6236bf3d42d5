using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// The name of the class explains it all.
    /// </summary>
    /// <remarks>
    /// Take a look at WindowsAPI.ShellLinkFile.cs
    /// </remarks>
    public class ShellLinkTaskFactory : TaskFactoryBase
    {
        /// <summary>
        /// The link file is a Windows .lnk that is <b>supposed</b> to launch 
        /// the and application.  Let's check it out.
        /// </summary>
        public override ITask CreateTask(string linkFile)
        {
            ShellLinkTask task  = new ShellLinkTask();
            string arguments    = string.Empty;

            ShellLinkFile link  = new ShellLinkFile();
            // Opening reads the .lnk so its stored command-line arguments can be handed to the
            // task.
            link.Open(linkFile);
            arguments           = link.GetArguments();

            task.Initialize(_appshell, linkFile, arguments);
            

            return task;
        }

        public override ITask CreateTaskReference(string linkFile)
        {
            ITask task  = CreateTask(linkFile);
            // A fresh task is built on each call, so two references made from the same link wrap
            // different tasks.
            return CreateReferenceWrapper(linkFile, task);
        }
    }
}
