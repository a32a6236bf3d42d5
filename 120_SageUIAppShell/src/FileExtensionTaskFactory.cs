using System;
using System.IO;
using System.Xml.XPath;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// A manager class for creating Tasks.
    /// </summary>
    /// <remarks>
    /// Instances of this class are recommended for creating Tasks of any kind.
    /// </remarks>
    public class FileExtensionTaskFactory : TaskFactoryBase
    {
        #region API

        /// <summary>
        /// Initializes the factory from the shared task factory configuration.
        /// </summary>
        public override void Initialize(IAppShell appshell)
        {
            _appshell                = appshell;
            // The factory file sits under the resolved shared config path. For a base of C:\Shared
            // it is C:\Shared\Application Shell\Task Factories\TaskFactory.xml.
            TASK_FACTORY             = string.Format(@"{0}\Application Shell\Task Factories\TaskFactory.xml", Configuration.PathRegistrar.ResolveUrl((string)_appshell.ApplicationInfo.GetPropertyValue(@"BaseSharedConfigPath")));
            XPathDocument xmlDocument = new XPathDocument(TASK_FACTORY);
            // Maps file extensions to factory types; makeFactory looks entries up by lower-cased
            // extension.
            _typeInstance            = new Sage.Activation.TypeFactory
            (
                new Sage.Activation.TypeReader
                (
                    xmlDocument.CreateNavigator()
                )
            );
        }

        /// <summary>
        /// Create a task the specified file and file path.
        /// </summary>
        /// <param name="fileNameAndPath">File and path of the document to associate with this Task.</param>
        /// <returns>A task as described by <paramref name="fileNameAndPath"/></returns>
        /// <seealso cref="ITask"/>
        public override ITask CreateTask(string fileNameAndPath)
        {
            ITask task         = null;
            ITaskFactory taskF = null;

            // A delegate factory is built and initialized on every call; nothing is cached between
            // calls.
            taskF = makeFactory(fileNameAndPath);
            task = taskF.CreateTask(fileNameAndPath);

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
        /// <param name="fileNameAndPath">File and path of the document to associate with this Task.</param>
        /// <returns>
        /// A task reference as described by <paramref name="fileNameAndPath"/>
        /// </returns>
        /// <seealso cref="ITask"/>
        public override ITask CreateTaskReference(string fileNameAndPath)
        {
            ITaskFactory taskF = makeFactory(fileNameAndPath);
            ITask taskRef = taskF.CreateTaskReference(fileNameAndPath);
            return taskRef;
        }
        #endregion

        #region Private Stuff
        private ITaskFactory makeFactory(string fileNameAndPath)
        {
            ITaskFactory taskF = null;
            // Lower-casing makes the lookup case-insensitive, so ".EXE" and ".exe" resolve alike.
            // A null path throws here.
            string fileExt     = Path.GetExtension(fileNameAndPath).ToLower();

            try
            {
                // Any failure to resolve the extension, not only a missing entry, falls back to
                // treating the file as an external task.
                taskF = (ITaskFactory)_typeInstance.GetLocalObject(fileExt);
            }
            catch(Exception)
            {
                taskF = new ExternalTaskFactory();
            }

            // Both the configured and the fallback factory need the shell before they can create
            // tasks.
            taskF.Initialize(_appshell);

            return taskF;
        }
        private string TASK_FACTORY = null;
        private Sage.Activation.TypeFactory _typeInstance = null;
        #endregion
    }
}
