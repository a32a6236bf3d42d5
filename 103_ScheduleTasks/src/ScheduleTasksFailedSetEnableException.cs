using System;

namespace ScheduleTasks {
    /// <summary>
    ///     schtasks.exe refused to enable or disable a task; the message is its output.
    /// </summary>
    public class ScheduleTasksFailedSetEnableException : Exception {
        public ScheduleTasksFailedSetEnableException(string message) : base(message) { }
    }
}
