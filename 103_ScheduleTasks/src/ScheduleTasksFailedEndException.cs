using System;

namespace ScheduleTasks {
    /// <summary>
    ///     schtasks.exe refused to end a task; the message is its output.
    /// </summary>
    public class ScheduleTasksFailedEndException : Exception {
        public ScheduleTasksFailedEndException(string message) : base(message) { }
    }
}
