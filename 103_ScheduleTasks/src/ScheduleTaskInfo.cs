using System;
using System.Data;

namespace ScheduleTasks {
    /// <summary>
    ///     A task's state as the scheduler reports it.
    /// </summary>
    public class ScheduleTaskInfo {
        public ScheduleTaskInfo(DataRow row) {
            Status = Convert.ToString(row[DataRowKeys.Status]);
            NextRunTime = Convert.ToString(row[DataRowKeys.NextRunTime]);
        }

        public string Status { get; }
        public string NextRunTime { get; }
        public bool IsRunning => Status.Equals("Running", StringComparison.OrdinalIgnoreCase);
        public bool IsQueued => Status.Equals("Queued", StringComparison.OrdinalIgnoreCase);
        /// <summary>Ready, with a next run time.</summary>
        public bool IsScheduled => Status.Equals("Ready", StringComparison.OrdinalIgnoreCase) && !string.IsNullOrEmpty(NextRunTime) && NextRunTime != "N/A";
    }
}
