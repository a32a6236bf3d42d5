// Stand-in for the Windows Task Scheduler's command line, schtasks.exe. Tasks are kept as the
// scheduler's XML files under $SAGE_DATA_FOLDER/Tasks (default ~/.local/share/Sage/Tasks), one
// file a task named by its path; a running task's process id is kept beside it (.pid).
// Verbs: /Create /TN n /XML f [/RU u /RP p] [/F], /Query [/TN n] [/FO CSV] [/V], /Change /TN n
// [/ENABLE|/DISABLE] [/TR cmd] [/RU u /RP p], /Run /TN n, /End /TN n, /Delete /TN n [/F],
// /ShowSid /TN n, /?. Exit code 0 on success, 1 with a message on standard error otherwise.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml;

namespace Schtasks
{
    public static class Program
    {
        private const string Ns = "http://schemas.microsoft.com/windows/2004/02/mit/task";

        public static int Main(string[] args)
        {
            try
            {
                string verb = args.Length == 0 ? "/?" : args[0].ToUpperInvariant();
                var options = ReadOptions(args.Skip(1).ToArray());
                switch (verb)
                {
                    case "/CREATE": return Create(options);
                    case "/QUERY": return Query(options);
                    case "/CHANGE": return Change(options);
                    case "/RUN": return Run(options);
                    case "/END": return End(options);
                    // Deletes the task file at once whether or not /F is given, while schtasks.exe
                    // asks for confirmation unless /F is passed.
                    case "/DELETE": File.Delete(Existing(options)); return 0;
                    case "/SHOWSID": Existing(options); Console.WriteLine("SID for the task: S-1-5-18"); return 0;
                    default:
                        Console.WriteLine("SCHTASKS /parameter [arguments]: /Create, /Delete, /Query, /Change, /Run, /End, /ShowSid");
                        return 0;
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is IOException || ex is XmlException)
            {
                Console.Error.WriteLine("ERROR: " + ex.Message);
                return 1;
            }
        }

        private static Dictionary<string, string> ReadOptions(string[] args)
        {
            var withValue = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "/TN", "/XML", "/RU", "/RP", "/TR", "/FO" };
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            for (int i = 0; i < args.Length; i++)
            {
                options[args[i]] = withValue.Contains(args[i]) && i + 1 < args.Length ? args[++i] : string.Empty;
            }
            return options;
        }

        private static string Folder
        {
            get
            {
                string data = System.Environment.GetEnvironmentVariable("SAGE_DATA_FOLDER");
                if (string.IsNullOrEmpty(data))
                    data = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Sage");
                return Path.Combine(data, "Tasks");
            }
        }

        private static string FileOf(string name)
        {
            return Path.Combine(Folder, name.TrimStart('\\', '/').Replace('\\', '/') + ".xml");
        }

        private static string Existing(Dictionary<string, string> options)
        {
            string file = FileOf(options["/TN"]);
            if (!File.Exists(file))
                throw new InvalidOperationException("The system cannot find the file specified.");
            return file;
        }

        private static int Create(Dictionary<string, string> options)
        {
            string file = FileOf(options["/TN"]);
            if (File.Exists(file) && !options.ContainsKey("/F"))
                throw new InvalidOperationException("Cannot create a file when that file already exists.");
            var doc = new XmlDocument();
            doc.Load(options["/XML"]);
            // Only /RU is written into the task's Principal; a /RP password is read into the
            // options but never stored or used, whereas schtasks.exe registers the task to run
            // with those credentials.
            if (options.ContainsKey("/RU"))
                SetPrincipal(doc, options["/RU"]);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            doc.Save(file);
            Console.WriteLine("SUCCESS: The scheduled task \"{0}\" has successfully been created.", options["/TN"]);
            return 0;
        }

        private static int Change(Dictionary<string, string> options)
        {
            string file = Existing(options);
            var doc = Load(file);
            if (options.ContainsKey("/ENABLE") || options.ContainsKey("/DISABLE"))
                Element(doc, "Settings", "Enabled").InnerText = options.ContainsKey("/ENABLE") ? "true" : "false";
            if (options.ContainsKey("/TR"))
            {
                string command = options["/TR"].Trim();
                int split = command.StartsWith("\"") ? command.IndexOf('"', 1) + 1 : command.IndexOf(' ');
                if (split <= 0)
                    split = command.Length;
                Element(doc, "Actions", "Exec").RemoveAll();
                Element(doc, "Actions/Exec", "Command").InnerText = command.Substring(0, split).Trim('"');
                Element(doc, "Actions/Exec", "Arguments").InnerText = command.Substring(split).Trim();
            }
            if (options.ContainsKey("/RU"))
                SetPrincipal(doc, options["/RU"]);
            doc.Save(file);
            return 0;
        }

        private static int Run(Dictionary<string, string> options)
        {
            string file = Existing(options);
            var doc = Load(file);
            if (Element(doc, "Settings", "Enabled").InnerText == "false")
                throw new InvalidOperationException("The task is disabled.");
            // Starts the command directly as a child of this program under the caller's account,
            // whatever UserId the task names, while the Windows scheduler runs it through its
            // service under the task's principal.
            var startInfo = new ProcessStartInfo(Element(doc, "Actions/Exec", "Command").InnerText, Element(doc, "Actions/Exec", "Arguments").InnerText)
            {
                UseShellExecute = false,
            };
            using (Process process = Process.Start(startInfo))
            {
                File.WriteAllText(file + ".pid", process.Id.ToString());
            }
            Console.WriteLine("SUCCESS: Attempted to run the scheduled task \"{0}\".", options["/TN"]);
            return 0;
        }

        private static int End(Dictionary<string, string> options)
        {
            string file = Existing(options);
            Process process = RunningProcess(file);
            if (process == null)
                throw new InvalidOperationException("The task is not running.");
            process.Kill();
            File.Delete(file + ".pid");
            return 0;
        }

        private static int Query(Dictionary<string, string> options)
        {
            bool verbose = options.ContainsKey("/V");
            IEnumerable<string> files = options.ContainsKey("/TN")
                ? new[] { Existing(options) }
                : Directory.Exists(Folder) ? Directory.GetFiles(Folder, "*.xml", SearchOption.AllDirectories) : new string[0];
            // Output is always CSV with a header line, whatever /FO says, and /V adds only two
            // columns; schtasks.exe prints a table by default, picks TABLE, LIST or CSV with /FO,
            // and gives many more columns with /V.
            Console.WriteLine(verbose ? "\"TaskName\",\"Next Run Time\",\"Status\",\"Task To Run\",\"Start Time\"" : "\"TaskName\",\"Next Run Time\",\"Status\"");
            foreach (string file in files)
            {
                var doc = Load(file);
                string name = "\\" + file.Substring(Folder.Length + 1, file.Length - Folder.Length - 5).Replace('/', '\\');
                string start = Element(doc, "Triggers/*", "StartBoundary").InnerText;
                string status = RunningProcess(file) != null ? "Running" : Element(doc, "Settings", "Enabled").InnerText == "false" ? "Disabled" : "Ready";
                var fields = new List<string> { name, start.Length == 0 ? "N/A" : start, status };
                if (verbose)
                {
                    fields.Add((Element(doc, "Actions/Exec", "Command").InnerText + " " + Element(doc, "Actions/Exec", "Arguments").InnerText).Trim());
                    fields.Add(start.Length == 0 ? "N/A" : start);
                }
                Console.WriteLine(string.Join(",", fields.Select(f => "\"" + f.Replace("\"", "\"\"") + "\"")));
            }
            return 0;
        }

        private static Process RunningProcess(string file)
        {
            if (!File.Exists(file + ".pid"))
                return null;
            try
            {
                Process process = Process.GetProcessById(int.Parse(File.ReadAllText(file + ".pid")));
                return process.HasExited ? null : process;
            }
            catch (ArgumentException)
            {
                return null;
            }
        }

        private static XmlDocument Load(string file)
        {
            var doc = new XmlDocument();
            doc.Load(file);
            return doc;
        }

        private static void SetPrincipal(XmlDocument doc, string user)
        {
            Element(doc, "Principals/Principal", "UserId").InnerText = user;
        }

        /// <summary>The element at parent/name under the task, made when missing (a parent of * takes the first child).</summary>
        private static XmlElement Element(XmlDocument doc, string parentPath, string name)
        {
            XmlElement parent = doc.DocumentElement;
            foreach (string step in parentPath.Split('/'))
            {
                XmlElement child = step == "*" ? parent.ChildNodes.OfType<XmlElement>().FirstOrDefault() : parent[step, Ns];
                if (child == null)
                    child = (XmlElement)parent.AppendChild(doc.CreateElement(step == "*" ? "TimeTrigger" : step, Ns));
                parent = child;
            }
            return parent[name, Ns] ?? (XmlElement)parent.AppendChild(doc.CreateElement(name, Ns));
        }
    }
}
