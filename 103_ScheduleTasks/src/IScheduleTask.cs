using System.Collections.ObjectModel;
using System.Data;

namespace ScheduleTasks {
    /// <summary>
    ///     Create, Remove, and Query a task using the Windows Task Scheduler.
    /// </summary>
    /// <remarks>
    ///     https://msdn.microsoft.com/en-us/library/windows/desktop/aa382542%28v=vs.85%29.aspx
    /// </remarks>
    public interface IScheduleTask {
        TaskSettings Settings { get; }
        /// <summary>
        /// TaskAction is referenced here, so implementations depend on that type to build the
        /// action list.
        /// </summary>
        Collection<TaskAction> Actions { get; }
        Collection<TaskTrigger> Triggers { get; }

        string Name { get; }
        void Create();

        /// <summary>
        /// Rows are keyed by the names in DataRowKeys.
        /// </summary>
        DataTable Query();

        void Enable();
        void Disable();

        void Run();

        void EndTask();
        void UpdateRunAsCredential();

        void UpdateTaskRun();

        void ShowSid();
        void Delete();
        string Help();
    }
}
