/*
 * Configures a shell task that shows a SQL report entry. When the task is initialized, it reads
 * three attributes from the extended task data node into fields. When it is loaded from XML, it
 * picks the report icon. When it is run, it shows a message box, but only if the base class allows
 * execution.
 */
using System.Windows.Forms;
using System.Xml;
using Sage.UI.AppShell;
using Sage.Diagnostics;

namespace Sage.ApplicationServices.UI.Desktop
{
    public class SQLReportTask : BaseTask
    {
        private const string REPORT_PATH_ATTRIBUTE = "ReportPath";
        private const string GROUP_PATH_ATTRIBUTE = "GroupPath";
        private const string ACTIVITY_ID_ATTRIBUTE = "Activity";
        private string _groupPath;
        private string _reportPath;
        private string _activityId;

        public SQLReportTask() : base()
        {
        }

        protected override void InitializeTask()
        {
            // All three attributes must exist on the node: GetNamedItem returns null for a missing
            // one, and reading Value then throws.
            _reportPath = base.ExtendedTaskDataNode.Attributes.GetNamedItem(REPORT_PATH_ATTRIBUTE).Value;
            _groupPath = base.ExtendedTaskDataNode.Attributes.GetNamedItem(GROUP_PATH_ATTRIBUTE).Value;
            _activityId = base.ExtendedTaskDataNode.Attributes.GetNamedItem(ACTIVITY_ID_ATTRIBUTE).Value;
        }

        protected override string GetTypeDescription()
        {
            return string.Empty;
        }

        protected override void LoadFromXml(XmlNode taskNode)
        {
            base.LoadFromXml(taskNode);
            // The base load runs first, so this icon index replaces any value the base set.
            this._iconIndex = _appshell.ImageManager.IndexOfIcon("Report");
        }

        protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
        {
            base.WriteTaskInfoAttributes(taskDocument, taskInfoElement);
        }

        protected override void ExecuteTask(ITaskReference outerTask)
        {
            if (this.CanTaskExecute())
            {
                System.Windows.Forms.MessageBox.Show("Open a SQL report on print hub");
            }
        }

        protected override bool CanTaskExecute()
        {
            return base.CanTaskExecute();
        }
    }
}
