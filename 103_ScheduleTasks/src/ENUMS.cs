/*
 * Two enums; MultipleInstancesPolicyType member names are written as-is into the settings XML, so
 * renaming a member changes the output.
 */
namespace ScheduleTasks {
    public enum MultipleInstancesPolicyType {
        Parallel,
        Queue,
        IgnoreNew,
        StopExisting
    }

    public enum TaskStatus {
        Unknown,
        Disabled,
        Queued,
        Ready,
        Running
    }
}
