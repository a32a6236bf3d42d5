using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace ScheduleTasks {
    /// <summary>
    ///     A task of the product's "Sage 300 ELNETIA" folder of the Windows Task Scheduler, driven
    ///     through schtasks.exe: Create registers the task's XML, the other verbs act on it by name.
    /// </summary>
    public class ScheduleTask : IScheduleTask {
        public const string TaskFolder = "Sage 300 ELNETIA";
        private const string TaskNamespace = "http://schemas.microsoft.com/windows/2004/02/mit/task";

        public ScheduleTask(string name) {
            Name = Path.Combine(TaskFolder, name);
        }

        /// <summary>A task that starts the program with the arguments once a day from the start time.</summary>
        public ScheduleTask(string name, string path, string arguments, bool allowStartIfOnBatteries, DateTime start)
            : this(name) {
            Settings.DisallowStartIfOnBatteries = !allowStartIfOnBatteries;
            Triggers.Add(new CalendarTrigger(true, start));
            Actions.Add(new TaskExecAction(path, arguments));
        }

        public TaskSettings Settings { get; } = new TaskSettings();
        public Collection<TaskAction> Actions { get; } = new Collection<TaskAction>();
        public Collection<TaskTrigger> Triggers { get; } = new Collection<TaskTrigger>();
        public string Name { get; }
        public string RunAsUser { get; set; }
        public string RunAsPassword { get; set; }

        public bool Exists() {
            return Schtasks("/Query", "/TN", Name).Item1 == 0;
        }

        public void Create() {
            string file = Path.GetTempFileName();
            try {
                ToXml().Save(file);
                var args = new Collection<string> { "/Create", "/TN", Name, "/XML", file, "/F" };
                AddCredential(args);
                Check(Schtasks(args.ToArray()), "create");
            }
            finally {
                File.Delete(file);
            }
        }

        /// <summary>The task's scheduler row (DataRowKeys name its columns); no row when it is missing.</summary>
        public DataTable Query() {
            var result = Schtasks("/Query", "/TN", Name, "/FO", "CSV", "/V");
            if (result.Item1 != 0) {
                throw new ScheduleTasksFailedQueryException(result.Item2);
            }
            return ReadCsv(result.Item2);
        }

        public ScheduleTaskInfo GetInfo() {
            DataTable table = Query();
            return table.Rows.Count == 0 ? null : new ScheduleTaskInfo(table.Rows[0]);
        }

        public void Enable() {
            var result = Schtasks("/Change", "/TN", Name, "/ENABLE");
            if (result.Item1 != 0) throw new ScheduleTasksFailedSetEnableException(result.Item2);
        }

        public void Disable() {
            var result = Schtasks("/Change", "/TN", Name, "/DISABLE");
            if (result.Item1 != 0) throw new ScheduleTasksFailedSetEnableException(result.Item2);
        }

        public void Run() {
            Check(Schtasks("/Run", "/TN", Name), "run");
        }

        public void EndTask() {
            var result = Schtasks("/End", "/TN", Name);
            if (result.Item1 != 0) throw new ScheduleTasksFailedEndException(result.Item2);
        }

        public void UpdateRunAsCredential() {
            var args = new Collection<string> { "/Change", "/TN", Name };
            AddCredential(args);
            Check(Schtasks(args.ToArray()), "change");
        }

        /// <summary>Sets the program and arguments that the task runs to those of its first action.</summary>
        public void UpdateTaskRun() {
            var exec = Actions.OfType<TaskExecAction>().First();
            Check(Schtasks("/Change", "/TN", Name, "/TR", "\"" + exec.Path + "\" " + exec.Arguments), "change");
        }

        public void ShowSid() {
            Check(Schtasks("/ShowSid", "/TN", Name), "show the SID of");
        }

        public void Delete() {
            var result = Schtasks("/Delete", "/TN", Name, "/F");
            if (result.Item1 != 0) throw new ScheduleTasksFailedDeleteException(result.Item2);
        }

        public string Help() {
            return Schtasks("/?").Item2;
        }

        /// <summary>The task in the scheduler's XML form.</summary>
        public XmlDocument ToXml() {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-16", null));
            XmlElement task = doc.CreateElement("Task", TaskNamespace);
            task.SetAttribute("version", "1.2");
            doc.AppendChild(task);
            XmlElement triggers = doc.CreateElement("Triggers", TaskNamespace);
            foreach (TaskTrigger trigger in Triggers) {
                triggers.AppendChild(trigger.CreateElement(doc, TaskNamespace));
            }
            task.AppendChild(triggers);
            task.AppendChild(Settings.CreateElement(doc, TaskNamespace));
            XmlElement actions = doc.CreateElement("Actions", TaskNamespace);
            foreach (TaskAction action in Actions) {
                actions.AppendChild(action.CreateElement(doc, TaskNamespace));
            }
            task.AppendChild(actions);
            return doc;
        }

        private void AddCredential(Collection<string> args) {
            if (!string.IsNullOrEmpty(RunAsUser)) {
                args.Add("/RU");
                args.Add(RunAsUser);
                args.Add("/RP");
                args.Add(RunAsPassword ?? string.Empty);
            }
        }

        private void Check(Tuple<int, string> result, string verb) {
            if (result.Item1 != 0) {
                throw new InvalidOperationException("Could not " + verb + " the scheduled task \"" + Name + "\": " + result.Item2);
            }
        }

        /// <summary>Runs schtasks.exe and gives its exit code and its output.</summary>
        internal static Tuple<int, string> Schtasks(params string[] args) {
            var startInfo = new ProcessStartInfo("schtasks.exe", string.Join(" ", args.Select(Quote))) {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            using (Process process = Process.Start(startInfo)) {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                return Tuple.Create(process.ExitCode, output + error);
            }
        }

        private static string Quote(string arg) {
            return arg.Length > 0 && arg.IndexOfAny(new[] { ' ', '"' }) < 0 ? arg : "\"" + arg.Replace("\"", "\\\"") + "\"";
        }

        /// <summary>Reads schtasks' CSV output: a header line, then one line a task.</summary>
        internal static DataTable ReadCsv(string csv) {
            var table = new DataTable();
            foreach (string line in csv.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
                string[] fields = SplitCsvLine(line);
                if (table.Columns.Count == 0) {
                    foreach (string field in fields) table.Columns.Add(field);
                }
                else if (!fields.SequenceEqual(table.Columns.Cast<DataColumn>().Select(c => c.ColumnName))) {
                    table.Rows.Add(fields.Take(table.Columns.Count).Cast<object>().ToArray());
                }
            }
            return table;
        }

        private static string[] SplitCsvLine(string line) {
            var fields = new Collection<string>();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++) {
                char c = line[i];
                if (quoted && c == '"' && i + 1 < line.Length && line[i + 1] == '"') { field.Append('"'); i++; }
                else if (c == '"') quoted = !quoted;
                else if (c == ',' && !quoted) { fields.Add(field.ToString()); field.Clear(); }
                else field.Append(c);
            }
            fields.Add(field.ToString());
            return fields.ToArray();
        }
    }
}
