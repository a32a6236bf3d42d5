using System.IO;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// A factory that creates web link tasks for web files.
    /// </summary>
    public class WebFileTaskFactory : TaskFactoryBase
    {
        #region API
        /// <summary>
        /// Creates a web link task that browses to the specified file.
        /// </summary>
        public override ITask CreateTask(string fileNameAndPath)
        {
            // Local web files use the same task type as web addresses; the file path becomes the
            // document.
            SDIDocumentWindowTask task = new WebLinkTask();
            task.Initialize(_appshell, fileNameAndPath);
            return task;
        }

        /// <summary>
        /// Creates a reference to a task.
        /// </summary>
        /// <remarks>
        /// A reference to a task is useful when the same "thing" is being sought in two different ways.
        /// For example, a sneaky Taskbar might have instances o Tasks and a strict Menu might have references
        /// to the very same Tasks.  If the task is altered in the taskbar, all references to the same task
        /// will see that change.
        /// </remarks>
        /// <param name="fileNameAndPath">The file and path to the web site.</param>
        /// <returns>
        /// A task reference as described by <paramref name="fileNameAndPath"/>
        /// </returns>
        /// <seealso cref="ITask"/>
        public override ITask CreateTaskReference(string fileNameAndPath)
        {
            // The reference gets a name of its own, the file name with extension: page.htm for
            // C:\Site\page.htm. It therefore does not follow the task's LongName.
            ITask task = new TaskReference(CreateTask(fileNameAndPath));
            ((ITaskReference)task).Name = Path.GetFileName(fileNameAndPath);
            return task;

        }
        #endregion
    }
}
