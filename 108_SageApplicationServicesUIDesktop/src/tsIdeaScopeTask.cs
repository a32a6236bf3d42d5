/*
 * Defines a task whose XML node supplies a process name, a URL and an icon index. When run, it
 * starts IExplore.Exe on that URL with the registration name appended as an escaped company query
 * value. LoadFromXml must run before ExecuteTask so that _url is set.
 */
namespace Sage.ApplicationServices.UI.Desktop
{
    using System;
    using System.Xml;
    using System.Diagnostics;

    using static Sage.GoldInterop.tsxCore;
    using Sage.UI.AppShell;
    using Sage.ApplicationServices.Security;

    public class tsIdeaScopeTask : BaseTask
    {
        private string _process;
        private string _url;
        private string PROCESS_ATTRIBUTE = "Process";
        private string URL_ATTRIBUTE = "URL";
        private string ICONINDEX_ATTRIBUTE = "IconIndex";

        public tsIdeaScopeTask()
        {
            // no-arg constructor reflection instantiation contract
        }

        protected override void LoadFromXml(XmlNode taskNode)
        {
            // All three attributes are required, because GetNamedItem yields null for a missing
            // attribute and reading Value then throws.
            _process = taskNode.Attributes.GetNamedItem(PROCESS_ATTRIBUTE).Value;
            _url = taskNode.Attributes.GetNamedItem(URL_ATTRIBUTE).Value;
            _iconIndex = Convert.ToInt16(taskNode.Attributes.GetNamedItem(ICONINDEX_ATTRIBUTE).Value);

            base.LoadFromXml(taskNode);
        }

        protected override void ExecuteTask(ITaskReference outerTask)
        {
            tsApplicationInfo appInfo = new tsApplicationInfo("TS");
            string regName = appInfo.RegistrationName();
            // A null registration name is sent as empty, giving "<url>?company=".
            Process.Start("IExplore.Exe", _url + "?company=" + Uri.EscapeDataString(regName ?? string.Empty));
        }
    }
}
