using System;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;

namespace ScheduleTasks {
    /// <summary>
    ///     The scheduler's verbs that concern all tasks.
    /// </summary>
    public static class ScheduleTaskCommands {
        /// <summary>The product folder's tasks whose name ("Sage 300 ELNETIA\name") the filter accepts.</summary>
        public static Collection<ScheduleTask> GetTasks(Predicate<string> filter) {
            var tasks = new Collection<ScheduleTask>();
            // A non-zero exit code fails the whole query instead of returning a partial list.
            // Item2 then becomes the exception's text instead of being parsed as CSV.
            var result = ScheduleTask.Schtasks("/Query", "/FO", "CSV");
            if (result.Item1 != 0) {
                throw new ScheduleTasksFailedQueryException(result.Item2);
            }
            string folder = ScheduleTask.TaskFolder + Path.DirectorySeparatorChar;
            foreach (DataRow row in ScheduleTask.ReadCsv(result.Item2).Rows) {
                // Names come back with a leading separator, e.g. "\F\job". Trimming it and
                // normalising separators gives "F\job", which lets the ordinal prefix test below
                // match.
                string name = Convert.ToString(row["TaskName"]).TrimStart('\\', '/').Replace('\\', Path.DirectorySeparatorChar);
                // The filter sees the full name, folder included. Only the part after the folder
                // is kept for the ScheduleTask.
                if (name.StartsWith(folder, StringComparison.Ordinal) && filter(name)) {
                    tasks.Add(new ScheduleTask(name.Substring(folder.Length)));
                }
            }
            return tasks;
        }
    }
}
