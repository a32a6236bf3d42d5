/*
 * String constants used as keys for the start time, status and next run time row fields.
 */
namespace ScheduleTasks {
    public static class DataRowKeys {
        public const string StartTime = "Start Time";
        public const string Status = "Status";
        public const string NextRunTime = "Next Run Time";
    }
}
