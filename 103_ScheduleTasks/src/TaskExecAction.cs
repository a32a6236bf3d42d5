using System;
using System.Xml;

namespace ScheduleTasks {
    /// <summary>
    /// Starts a program with its arguments, written as an Exec element.
    /// </summary>
    public class TaskExecAction : TaskAction {
        public TaskExecAction(string path, string arguments) {
            Path = path;
            Arguments = arguments;
        }

        public string Path { get; set; }
        public string Arguments { get; set; }

        public override XmlElement CreateElement(XmlDocument doc, string docNameSpace) {
            if (doc == null) {
                throw new ArgumentNullException("doc");
            }
            XmlElement exec = doc.CreateElement("Exec", docNameSpace);

            XmlElement command = doc.CreateElement("Command", docNameSpace);
            command.InnerText = Path;
            exec.AppendChild(command);

            // Empty arguments leave the element out, as the scheduler's schema allows.
            if (!string.IsNullOrWhiteSpace(Arguments)) {
                XmlElement arguments = doc.CreateElement("Arguments", docNameSpace);
                arguments.InnerText = Arguments;
                exec.AppendChild(arguments);
            }
            return exec;
        }
    }
}
