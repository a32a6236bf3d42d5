using System;

namespace ScheduleTasks {
    /// <summary>
    ///     schtasks.exe refused to delete a task; the message is its output.
    /// </summary>
    public class ScheduleTasksFailedDeleteException : Exception {
        public ScheduleTasksFailedDeleteException(string message) : base(message) { }
    }
}
