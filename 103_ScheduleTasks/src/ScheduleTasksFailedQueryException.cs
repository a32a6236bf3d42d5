using System;

namespace ScheduleTasks {
    /// <summary>
    ///     schtasks.exe refused to query a task; the message is its output.
    /// </summary>
    public class ScheduleTasksFailedQueryException : Exception {
        public ScheduleTasksFailedQueryException(string message) : base(message) { }
    }
}
