namespace Sage.UI.AppShell
{
    using System;

    /// <summary>
    /// Container object that gives remote clients the ability to pass ITasks by value.
    /// </summary>
    public class TaskDragContainer : MarshalByRefObject
    {
        // Instance field
        private readonly ITask _task = null;

        /// <summary>
        /// Initializes a new instance of the TaskDragContainer class.
        /// </summary>
        /// <param name="task">
        /// The task to be wrapped inside the TaskDragContainer object.
        /// </param>
        public TaskDragContainer(ITask task)
        {
            // Validate the parameters are valid
            Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(task, "task", "Shell TaskDragContainer");

            _task = task;
            // Unwraps chains of references, so the container always holds the real task and
            // TaskXml gives its XML rather than a reference's.
            while (_task is ITaskReference)
            {
                _task = ((ITaskReference) _task).ReferencedTask;
            }
        }

        public string TaskXml
        {
            get
            {
                return _task.Xml;
            }
        }
    }
}
