using System;
using Sage.UI.AppShell;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using Sage.Xml;
using Sage.Diagnostics;
using Sage.Activation;
using Sage.Messaging;

namespace Sage.UI.Desktop
{
	/// <summary>
	/// This class hosts a list of AppShell Task objects
	/// The constructor is passed an Xml definition and then
	/// the class populates itself from the definition and
	/// from an associated ITaskInfoProvider.
	/// </summary>
	public class TaskInfoProviderFolder:TaskFolderBase
	{
		
		private string _messageID = string.Empty;
		private string _appAbbrev;
		private string _displayName;
		private TaskInfoList _taskInfoList;

		public TaskInfoProviderFolder()
		{
		}

		/// <SUMMARY>
		/// This function constructs A string containing the TaskElement subset of the Xml task definition.
		/// </SUMMARY>
		protected string TaskTemplateNodeXml
		{
			get
			{
				//Load the xml definition into a DOM object
				XmlDocument domXmlTaskDefinition = new XmlDocument();
				domXmlTaskDefinition.Load(new StringReader(_xmlTaskDefinition));

				//Get the template string contained in the node
				//That looks like: // DynamicProvider/TaskElement
				XmlNode node =  domXmlTaskDefinition.SelectSingleNode(@"//DynamicProvider/TaskElement");

				if(node == null)
				{
					// Without this template there is nothing to copy for each provided task, so
					// the definition is rejected here.
					throw new ArgumentException(string.Format("No DynamicProvider/TaskElement template sub-node in the Xml task definition\n{0}", base.Xml)); 
				}

				return node.OuterXml;
			}
		}

		/// <SUMMARY>
		/// Reads the xml definition and adds other data read from an ITaskInfoProvider
		/// </SUMMARY>
		protected override void LoadFromXml()
		{
			//Load xml into a navigator
			StringReader xstrdr = new StringReader(_xmlTaskDefinition);
			XPathDocument doc = new XPathDocument(xstrdr);
			XPathNavigator nav = doc.CreateNavigator();

			//Get a new nav with a position set to the TaskInfo node
			XPathNodeIterator itr = nav.Select("/TaskInfo");
			// Only a TaskInfo element at the document root qualifies. Any other root element is
			// rejected.
			if(!itr.MoveNext())
			{
				throw new ArgumentException(string.Format("No TaskInfo node in the Xml task definition:\n{0}",base.Xml)); 
			}

			//Read the "TaskInfo" node's internal attributes
			_appAbbrev = XPathHelper.GetRequiredAttribute(itr, "AppAbbreviation");
			_displayName = XPathHelper.GetRequiredAttribute(itr, "DisplayName");
			//This gets the Name attribute into the base Name
			base.Name = XPathHelper.GetRequiredAttribute(itr, "Name");

			//Read the "DynamicProvider" subnode
			XPathNodeIterator subItr = itr.Current.Select("DynamicProvider");
			if(!subItr.MoveNext())
			{
				throw new ArgumentException(string.Format("No DynamicProvider sub-node in the Xml task definition:\n{0}", base.Xml)); 
			}
			
			//Create and read the TaskInfoList object
			CreateAndInitializeTaskInfoList(subItr);
		}

		/// <SUMMARY>
		/// Create a task info list object
		/// </SUMMARY>
		/// 
		/// <PARAM name="itr">The dynamic provider info node iterator</PARAM>
		private void CreateAndInitializeTaskInfoList(XPathNodeIterator itr)
		{
			//Get an ITaskInfoProvider from the node
			ITaskInfoProvider infoProvider = (ITaskInfoProvider)TypeFactory.CreateObject(itr);

			if(infoProvider == null)
			{
				// A null result from the type factory means the DynamicProvider node could not be
				// turned into a provider. The folder cannot be populated without one.
				throw new NullReferenceException(string.Format("Could not create IDesignInfoProvider from: {0}", _xmlTaskDefinition)); 
			}

			//Initialize it with our desktop "shell"
			infoProvider.Initialize(_appshell);

			//Instantiate this so the folder isn't null
			_taskInfoList = new TaskInfoList();
			//Tell the info provider to "load" this object
			//with task info objects
			infoProvider.Load(_taskInfoList);

			//Init a message handler
			InitializeMessageHandler(infoProvider.InfoChangedMessageId);
		}
		
		/// <SUMMARY>
		/// Create the task ID
		/// </SUMMARY>
		protected static string MakeTaskID(string appAbbreviation, string securityID)
		{
			// The parts are joined with a colon before stripping, so whitespace inside either part
			// is removed as well.
			return RemoveWhiteSpace(string.Format("{0}:{1}", appAbbreviation, securityID));
		}
		

		/// <SUMMARY>
		/// Append parent (folder) name to child (task) name
		/// </SUMMARY>
		/// 
		/// <PARAM name="displayName">Readers folder display name</PARAM>
		/// <PARAM name="taskName">Readers name for this task</PARAM>
		/// <RETURN>A long string for use as the main menu title</RETURN>
		protected static string MakeLongName(string displayName, string taskName)
		{
			// For example, "Payables" and "Enter Invoices" give "Payables > Enter Invoices".
			return string.Format("{0} > {1}",displayName, taskName);
		}

		/// <SUMMARY>
		/// Removes whitespace from a string
		/// </SUMMARY>
		/// 
		/// <PARAM name="strVal">The string to strip</PARAM>
		/// <RETURN>The input string without any white space character</RETURN>
		private static string RemoveWhiteSpace(string strVal)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(string.Empty);
			foreach(char c in strVal)
			{
				if(!char.IsWhiteSpace(c)) sb = sb.Append(c);
			}
			return sb.ToString();
		}
		/// <summary>
		/// Constructs all the sub-task elements
		/// </summary>
		protected override void LoadSubElements()
		{
			// Sub-tasks can be built only once per folder. A second call throws rather than adding
			// a duplicate set of tasks.
			if(_subTaskElements != null)
				throw new InvalidOperationException("Double initializing Sub Tasks");

			_subTaskElements = new TaskElements();

			//We have already created an info list of tasks
			foreach(ITaskInfo taskInfo in _taskInfoList.TaskList)
			{
				// The ID has all whitespace stripped, so "AP" and "Pay Bills" give "AP:PayBills".
				// Two security IDs that differ only by whitespace produce the same task ID.
				string id = MakeTaskID(_appAbbrev, taskInfo.SecurityID);
				string longName = MakeLongName(_displayName, taskInfo.TaskName);
			
				//Get the folder's template Task 
				//using another class that can manage Xml DOM objects...
				XmlAttributeWriter atts = new XmlAttributeWriter(TaskTemplateNodeXml);
				atts.WriteAttribute("/TaskElement/TaskInfo", "SolvinorTaskID", Convert.ToString(taskInfo.SolvinorTaskID));
				atts.WriteAttribute("/TaskElement/TaskInfo", "ShortName",taskInfo.TaskName);
				atts.WriteAttribute("/TaskElement/TaskInfo", "LongName",longName);
				atts.WriteAttribute("/TaskElement/TaskInfo", "ID",id);
				atts.WriteAttribute("//SecurityInfo", "FeatureID", taskInfo.SecurityID);
		
				//Get a Task object
				ITask task = this.TaskReferenceFactory.CreateTask(atts.ToString());

				//Add it to the folder
				_subTaskElements.Add(task);
			}
		}

		/// <SUMMARY>
		/// Store the message id and register a handler
		/// </SUMMARY>
		private void InitializeMessageHandler(string messageID)
		{
			ArgumentValidator.ValidateNonEmptyString(messageID, "messageID", "TaskInfoProviderFolder");

			// Only the first message ID is stored and registered. Reloads go through here again
			// but do not register a second time, and a later provider that reports a different ID
			// is ignored.
			if(_messageID == string.Empty)
			{
				_messageID = messageID;
			
				ArgumentValidator.ValidateNonNullReference(_appshell, "appShell", "TaskInfoProviderFolder");

				IMessageTargetDispatchers dispatchers = (IMessageTargetDispatchers)_appshell;

				IMessageTargetDispatcher dispatcher = dispatchers["BROADCAST"];
				
				// Registration names the handler by its method name, so renaming
				// OnFolderInfoChanged breaks delivery of change messages even though the method is
				// private.
				dispatcher.RegisterMessageTargetDelegate(_messageID, this, "OnFolderInfoChanged"); 
			}
		}

		/// <SUMMARY>
		/// Reload when delivered a message
		/// </SUMMARY>
		private void OnFolderInfoChanged(string xmlTypeDescriptor, object argument)
		{
			// This rebuilds the provider and the task info list from the Xml definition, so the
			// folder reflects the provider's new list before listeners are told the contents
			// changed.
			LoadFromXml();
			OnFolderContentsChanged();
		}
	}
}
