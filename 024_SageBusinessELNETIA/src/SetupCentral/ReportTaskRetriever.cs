using System.Xml;

namespace Sage.Business.ELNETIA.SetupCentral
{
	/// <summary>
	/// Gives the task XML of a report task from a task catalog file, by the task's ID.
	/// </summary>
	public class ReportTaskRetriever
	{
		private readonly XmlDocument _tasks = new XmlDocument();

		public ReportTaskRetriever(string reportTaskXmlPath)
		{
			_tasks.Load(reportTaskXmlPath);
		}

		/// <summary>The TaskElement holding the TaskInfo with that ID (or the TaskInfo alone); null when none.</summary>
		public string GetTaskXml(string taskKey)
		{
			foreach (XmlElement taskInfo in _tasks.GetElementsByTagName("TaskInfo"))
			{
				if (taskInfo.GetAttribute("ID") == taskKey)
				{
					XmlNode parent = taskInfo.ParentNode;
					return parent != null && parent.Name == "TaskElement" ? parent.OuterXml : taskInfo.OuterXml;
				}
			}
			return null;
		}
	}
}
