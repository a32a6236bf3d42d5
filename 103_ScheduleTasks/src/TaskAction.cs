using System;
using System.Xml;

namespace ScheduleTasks {
    /// <summary>
    /// Base for what a task does when it starts: each subclass writes its own action element
    /// into the task's Actions.
    /// </summary>
    public abstract class TaskAction {
        public abstract XmlElement CreateElement(XmlDocument doc, string docNameSpace);
    }
}
