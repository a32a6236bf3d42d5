/*
 * Pairs one task, built from the first TaskElement in an XML definition, with child task elements
 * listed under that element's TaskInfo/SubElements. InitializeFromXml rejects an empty definition
 * and creates the task through a TaskReferenceFactory bound to the shell. It keeps only the
 * SubElements XML as a string. The children are parsed on the first SubTasks read and cached from
 * then on.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml;
using Sage.Activation;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for ParentTask.
	/// </summary>
	public class ParentTask : IParentTask
	{
		#region Fields
		private IAppShell _appshell;
		private ITask _task;
		private TaskElements _subTaskElements;
		private string _subElementXml;
		#endregion // end Fields

		#region Constructors

		public ParentTask()
		{
		}

		#endregion // end Constructors
		#region IParentTask Members

		public ITask Task
		{
			get
			{
				return _task;
			}
		}

		/// <summary>
		/// The first read builds the children from the stored SubElements XML; later reads return
		/// the same list.
		/// </summary>
		public ITaskElements SubTasks
		{
			get
			{
				if (_subTaskElements == null)
				{
					LoadSubElements();
				}
				return _subTaskElements;
			}
		}

		#endregion IParentTask Members
		#region ITaskElement Members

		public void Initialize(IAppShell appshell) 
		{
			// Only the XML path is supported, so this entry point always throws and the shell is
			// not stored.
			throw new InvalidOperationException(Strings.MustCallInitializeFromXml);
		}

		public void InitializeFromXml(IAppShell appshell, string xmlTaskDefinition)
		{
			_appshell = appshell;
			LoadFromXml(xmlTaskDefinition);
		}

		public string Xml
		{
			get
			{
				// Always returns null; the definition passed to InitializeFromXml is not kept.
				return null;
			}
		}

		#endregion ITaskElement Members

		#region operations

		private void LoadFromXml(string xmlTaskDefinition)
		{
			if (xmlTaskDefinition == null || xmlTaskDefinition.Length == 0)
			{
				string message = Strings.AttemptingToLoadEmptyOrNullXmlTaskDefinition;
				throw new ArgumentNullException("xmlTaskDefinition", message);
			}

			LoadTask(xmlTaskDefinition);
		}

		private void LoadTask(string xmlTaskDefinition)
		{
			// load a dom document created with TaskDefinition as the root element
			XmlDocument document = new XmlDocument();
		    document.Load(new System.IO.StringReader(xmlTaskDefinition));

			// Get the TaskElement node
			XmlNode taskElementRootNode = document.SelectSingleNode("//TaskElement");

			// Create the task reference factory and then create the task
			ITaskFactory factory = new TaskReferenceFactory();
			factory.Initialize(_appshell);
			// The factory receives the whole TaskElement node, so the task is created before the
			// TaskInfo check below. A definition without TaskInfo still throws, but only after the
			// task has been created.
			_task = factory.CreateTask(taskElementRootNode.OuterXml);

			// Get the TaskInfo node
			XmlNode taskInfoNode = taskElementRootNode.SelectSingleNode("child::TaskInfo");
			if (taskInfoNode != null)
			{
				XmlNode subElementsNode = taskInfoNode.SelectSingleNode("child::SubElements");
				if (subElementsNode != null)
				{
					// Only the XML is kept here and nothing is built until SubTasks is read.
					// Without a SubElements node the children list ends up empty.
					_subElementXml = subElementsNode.OuterXml;
				}
			}
			else
			{
				throw new InvalidOperationException(Strings.InvalidXmlTaskDefinition);
			}
		}

		private void LoadSubElements()
		{
			if (_subTaskElements != null)
			{
                throw new InvalidOperationException(Strings.DoubleInitializingSubTasks);
			}

			_subTaskElements = new TaskElements();

			// put the xml in a dom so we can inspect it
			if (_subElementXml != null)
			{
                XmlDocument document = new XmlDocument();
				document.LoadXml(_subElementXml);

				// Get the TaskElement node
				XmlNode subElementsRoot = document.SelectSingleNode("child::SubElements");

				// Find all of the task elements
				XmlNodeList taskElementNodes = subElementsRoot.SelectNodes("child::TaskElement");

				// create each task and init them
				foreach (XmlNode taskElementNode in taskElementNodes)
				{
					// Children whose type yields null, or that lack a TaskInfo child, are skipped.
					// The rest are initialized from their TaskInfo XML with this task's shell.
					ITaskElement task = (ITaskElement) TypeFactory.CreateObject(taskElementNode);
					if (task != null)
					{
						XmlNode infoNode = taskElementNode.SelectSingleNode("child::TaskInfo");

						if (infoNode != null)
						{
							task.InitializeFromXml(_appshell, infoNode.OuterXml);
							_subTaskElements.Add(task);
						}
					}
				}
			}
		}
		#endregion // end operations
	}
}
