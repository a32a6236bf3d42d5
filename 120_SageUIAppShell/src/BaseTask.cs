/*
 * Gives every shell task a common load, save and launch path. InitializeFromXml resets the votes
 * and policies, reads the TaskInfo node through LoadFromXml, lets the derived class set itself up
 * in InitializeTask, and then applies the regular policies, which vote on Enabled and Visible
 * through SetEnabled and SetVisible. Execute applies a second set, the execute policies, and calls
 * the derived ExecuteTask only when the votes leave the task enabled and visible. Xml writes the
 * task back in the form LoadFromXml reads, and the name getters cache the shell's custom names per
 * task ID in TaskInformationService.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;
using Sage.Activation;
using Sage.Configuration;
using Sage.Diagnostics;
using Sage.Messaging;
using Sage.Reflection;
using Sage.UI.AppShell.Services.TaskInformationService;
using Sage.UI.WindowsAPI;
using Sage.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Base of the shell's tasks. It reads the common TaskInfo attributes (ID, ShortName, LongName),
	/// the ExtendedTaskData element and the task's policies from task XML, keeps the enable and
	/// visible votes of those policies, writes the task back to XML, and runs the task through
	/// ExecuteTask when it may execute.
	/// </summary>
	public abstract class BaseTask : ITask, IInnerTask, ITaskStateManager, INamedProperty
	{
		#region Task XML names

		public const string TASK_ELEMENT = "TaskElement";
		public const string TASK_INFO_ELEMENT = "TaskInfo";
		public const string POLICIES_ELEMENT = "TaskPolicies";
		public const string POLICY_ELEMENT = "TaskPolicy";
		public const string EXECUTE_POLICY_ELEMENT = "ExecutePolicy";
		public const string POLICY_INFO_ELEMENT = "PolicyInfo";
		public const string EXTENDED_TASK_DATA_ELEMENT = "ExtendedTaskData";
		public const string ACTIVATION_TYPE_ATTRIBUTE = "ActivationType";
		public const string ASSEMBLY_ATTRIBUTE = "Assembly";
		public const string TYPE_ATTRIBUTE = "Type";
		public const string CODEBASE_ATTRIBUTE = "Codebase";
		public const string PROGID_ATTRIBUTE = "ProgID";
		public const string ACTION_ATTRIBUTE = "Action";
		public const string ID_ATTRIBUTE = "ID";
		public const string SHORT_NAME_ATTRIBUTE = "ShortName";
		public const string LONG_NAME_ATTRIBUTE = "LongName";

		#endregion

		#region Fields

		protected IAppShell _appshell = null;
		/// <summary>
		/// -1 means no icon. IconIndex falls back to _iconIndex whenever _disabledIconIndex is
		/// negative.
		/// </summary>
		protected int _iconIndex = -1;
		protected int _disabledIconIndex = -1;
		protected string _longName = string.Empty;
		protected string _shortName = string.Empty;
		/// <summary>
		/// Each task starts with a fresh GUID; LoadFromXml replaces it with the ID attribute of the
		/// task XML.
		/// </summary>
		protected string _ID = Guid.NewGuid().ToString();
		private XmlNode _extendedTaskDataNode = null;
		private TaskStateManager _stateManager = new TaskStateManager();
		/// <summary>
		/// Regular policies are applied at initialization and through ApplyPolicies; execute
		/// policies are applied only when Execute is called.
		/// </summary>
		private TaskPoliciesCollection _policies = new TaskPoliciesCollection();
		private TaskPoliciesCollection _executePolicies = new TaskPoliciesCollection();

		#endregion

		protected BaseTask()
		{
		}

		#region ITaskElement

		/// <summary>
		/// The derived class is set up before the policies apply, so policies already see an
		/// initialized task.
		/// </summary>
		public void Initialize(IAppShell appshell)
		{
			_appshell = appshell;
			InitializeTask();
			ApplyPolicies();
		}

		public void InitializeFromXml(IAppShell appshell, string xmlTaskDefinition)
		{
			_appshell = appshell;
			XmlDocument document = new XmlDocument();
			document.LoadXml(xmlTaskDefinition);
			// The "//" search takes the first TaskInfo element anywhere in the document, not only
			// a child of the root.
			XmlNode taskInfo = document.SelectSingleNode("//" + TASK_INFO_ELEMENT);
			if (taskInfo == null)
			{
				throw new ArgumentException(Strings.AttemptingToLoadXmlTaskDefinitionWithNoTaskNode, "xmlTaskDefinition");
			}
			// A reinitialized task starts with no votes, so only the policies it is loaded with now count.
			_stateManager = new TaskStateManager();
			// Without the clears, every reload would append its policies to those loaded before.
			_policies.Clear();
			_executePolicies.Clear();
			LoadFromXml(taskInfo);
			InitializeTask();
			ApplyPolicies();
		}

		public string Xml
		{
			get
			{
				XmlDocument taskDocument = new XmlDocument();
				XmlElement taskElement = taskDocument.CreateElement(TASK_ELEMENT);
				taskDocument.AppendChild(taskElement);
				taskElement.SetAttribute(ACTIVATION_TYPE_ATTRIBUTE, "DOT_NET");
				taskElement.SetAttribute(ASSEMBLY_ATTRIBUTE, GetType().Assembly.GetName().Name);
				taskElement.SetAttribute(TYPE_ATTRIBUTE, GetType().FullName);
				string taskFolder = Path.GetDirectoryName(GetType().Assembly.Location);
				// The paths are compared ignoring case. Codebase is written only when the task's
				// assembly lies in a folder other than this assembly's, so tasks beside the shell
				// are written with Assembly and Type alone.
				if (string.Compare(taskFolder, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), true) != 0)
				{
					taskElement.SetAttribute(CODEBASE_ATTRIBUTE, string.Format("[{0}]", PathRegistrar.RegisteredPathFromUrl(taskFolder)));
				}

				XmlElement taskInfoElement = taskDocument.CreateElement(TASK_INFO_ELEMENT);
				taskElement.AppendChild(taskInfoElement);
				WriteTaskInfoAttributes(taskDocument, taskInfoElement);

				if (_extendedTaskDataNode != null)
				{
					// ImportNode makes a deep copy, because the stored node belongs to the
					// document it was loaded from.
					taskInfoElement.AppendChild(taskDocument.ImportNode(_extendedTaskDataNode, true));
				}
				// TaskPolicies is written only when there is a policy of either kind; execute
				// policies come first.
				if (_policies.Count > 0 || _executePolicies.Count > 0)
				{
					XmlElement policiesElement = taskDocument.CreateElement(POLICIES_ELEMENT);
					taskInfoElement.AppendChild(policiesElement);
					_executePolicies.WriteTaskPolicies(taskDocument, policiesElement);
					_policies.WriteTaskPolicies(taskDocument, policiesElement);
				}
				return taskDocument.OuterXml;
			}
		}

		#endregion

		#region ITask

		public string ID
		{
			get { return _ID; }
		}

		/// <summary>
		/// The first read for an ID asks the shell's board for a custom name and stores it in
		/// TaskInformationService; later reads get the stored name, and an empty stored name is
		/// asked for again. The setter changes only the name that GetCustomLongName starts from, so
		/// the getter keeps the stored name for the ID. ShortName works the same way.
		/// </summary>
		public virtual string LongName
		{
			get
			{
				string name = null;
				if (TaskInformationService.GlobalInstance == null || string.IsNullOrEmpty(name = TaskInformationService.GlobalInstance.GetTaskLongName(ID)))
				{
					name = GetCustomLongName();
					if (TaskInformationService.GlobalInstance != null)
					{
						TaskInformationService.GlobalInstance.SetTaskLongName(ID, name);
					}
				}
				return name;
			}
			set { _longName = value; }
		}

		public virtual string ShortName
		{
			get
			{
				string name = null;
				if (TaskInformationService.GlobalInstance == null || string.IsNullOrEmpty(name = TaskInformationService.GlobalInstance.GetTaskShortName(ID)))
				{
					name = GetCustomShortName();
					if (TaskInformationService.GlobalInstance != null)
					{
						TaskInformationService.GlobalInstance.SetTaskShortName(ID, name);
					}
				}
				return name;
			}
			set { _shortName = value; }
		}

		public bool Visible
		{
			get { return _stateManager.Visible; }
		}

		public bool Enabled
		{
			get { return _stateManager.Enabled; }
		}

		public IList DisabledReasons
		{
			get { return _stateManager.DisabledReasons; }
		}

		public int IconIndex
		{
			// Example: disabled with _disabledIconIndex 3 gives 3; disabled with -1, or enabled,
			// gives _iconIndex.
			get { return (!Enabled && _disabledIconIndex >= 0) ? _disabledIconIndex : _iconIndex; }
		}

		public string TypeDescription
		{
			get { return GetTypeDescription(); }
		}

		public void Execute()
		{
			Execute(null);
		}

		public void Execute(ITaskReference outerTask)
		{
			// Execute policies are evaluated at launch; the task runs only while it is enabled and
			// visible. The tasks whose launch asks more (a setup warning, a file check) ask it in
			// their ExecuteTask through CanTaskExecute, so it is not asked here as well.
			_executePolicies.ApplyPolicies(this);
			if (IsEnabledAndVisible())
			{
				ExecuteTask(outerTask);
			}
		}

		public virtual object Clone()
		{
			// MemberwiseClone copies references, so a clone shares the state manager, both policy
			// collections, the ExtendedTaskData node and the event handlers with the original.
			return MemberwiseClone();
		}

		public event EventHandler VisibleChanged;

		public event EventHandler EnabledChanged;

		#endregion

		#region ITaskStateManager

		public void SetEnabled(object changer, bool enabled, string reason)
		{
			// Enabled is compared before and after the vote, so EnabledChanged fires only when the
			// task's overall state flips, not on every vote. SetVisible does the same for Visible.
			bool wasEnabled = Enabled;
			_stateManager.SetEnabled(changer, enabled, reason);
			if (wasEnabled != Enabled && EnabledChanged != null)
			{
				EnabledChanged(this, EventArgs.Empty);
			}
		}

		public void SetVisible(object changer, bool visible, string reason)
		{
			bool wasVisible = Visible;
			_stateManager.SetVisible(changer, visible, reason);
			if (wasVisible != Visible && VisibleChanged != null)
			{
				VisibleChanged(this, EventArgs.Empty);
			}
		}

		#endregion

		#region INamedProperty

		public bool HasProperty(string name)
		{
			// Looks only at public instance properties of the runtime type. GetPropertyValue and
			// SetPropertyValue throw a NullReferenceException for a name that HasProperty would
			// reject.
			return GetType().GetProperty(name) != null;
		}

		public object GetPropertyValue(string name)
		{
			return GetType().GetProperty(name).GetValue(this, null);
		}

		public void SetPropertyValue(string name, object value)
		{
			GetType().GetProperty(name).SetValue(this, value, null);
		}

		#endregion

		#region Policies

		public void AppendPolicy(ITaskPolicy policy)
		{
			_policies.AppendPolicy(policy);
		}

		public void ApplyPolicies()
		{
			_policies.ApplyPolicies(this);
		}

		#endregion

		#region Shell access

		/// <summary>The ExtendedTaskData element of the task XML, or null.</summary>
		public XmlNode ExtendedTaskDataNode
		{
			get { return _extendedTaskDataNode; }
		}

		/// <summary>The shell's registry of running tasks.</summary>
		public IActiveTaskRegistry ActiveTaskRegistry
		{
			get
			{
				// Throws unless the shell implements IActiveTaskRegistryProvider.
				IActiveTaskRegistryProvider provider = _appshell as IActiveTaskRegistryProvider;
				if (provider == null)
				{
					throw new InvalidOperationException(Strings.AppShellDoesNotImplementIActiveTaskRegistryProvider);
				}
				return provider.ActiveTaskRegistry;
			}
		}

		/// <summary>The dispatcher of the shell's local message board.</summary>
		public IMessageTargetDispatcher MessageTargetDispatcher
		{
			// The cast throws when the shell does not implement IMessageTargetDispatchers.
			get { return ((IMessageTargetDispatchers)_appshell)["LOCAL"]; }
		}

		/// <summary>The shell's main window.</summary>
		public Win32Window AppShellWindow
		{
			get { return new Win32Window(new IntPtr(_appshell.WindowHandle)); }
		}

		#endregion

		#region Names

		public string GetCustomLongName()
		{
			return GetCustomName(_longName, "TASKITEM");
		}

		public string GetCustomShortName()
		{
			return GetCustomName(_shortName, "TASKITEM");
		}

		/// <summary>
		/// Asks the shell's local board (message GET_CUSTOM_{category}_NAME) for a custom name; the
		/// original name stands when nobody answers.
		/// </summary>
		protected string GetCustomName(string originalName, string category)
		{
			// Example: category "TASKITEM" sends GET_CUSTOM_TASKITEM_NAME with the original name
			// as the argument. With no shell, no successful reply, or a reply without a CustomName
			// parameter, the original name is returned; when several reply, the first is used and
			// a warning is logged.
			string customName = originalName;
			if (_appshell != null)
			{
				MessageTypeDescriptor messageTypeDescriptor = new MessageTypeDescriptor();
				messageTypeDescriptor.MessageId = string.Format("GET_CUSTOM_{0}_NAME", category);
				MessageResponseCollection responses = new MessageResponseCollection(_appshell.LocalMessageBoard.SendMessage(messageTypeDescriptor.Xml, originalName));
				if (responses.SuccessCount > 0)
				{
					if (responses.SuccessCount > 1)
					{
						EventLogger.WriteMessage("ShellBaseTask", Strings.ReceivedMoreThanOneResponseWithCustomName, MessageType.Warning);
					}
					if (responses.Successes.Item(0).ReturnParams.Find("CustomName") != null)
					{
						customName = XmlStringEscape.UnEscape(responses.Successes.Item(0).ReturnParams.Find("CustomName").Value);
					}
				}
			}
			return customName;
		}

		#endregion

		#region Derived class responsibilities

		/// <summary>Runs the task; outerTask is the reference it runs for, or null.</summary>
		protected abstract void ExecuteTask(ITaskReference outerTask);

		/// <summary>Called after the task is loaded, before its policies apply.</summary>
		protected virtual void InitializeTask()
		{
		}

		protected virtual bool CanTaskExecute()
		{
			// By default this is the same gate Execute uses; derived tasks override it to add
			// their own checks.
			return IsEnabledAndVisible();
		}

		protected bool IsEnabledAndVisible()
		{
			return Enabled && Visible;
		}

		protected virtual string GetTypeDescription()
		{
			// Goes through LongName, so it too returns the cached custom name.
			return LongName;
		}

		/// <summary>
		/// Reads ID, ShortName, LongName, ExtendedTaskData and the policies from the TaskInfo node.
		/// </summary>
		protected virtual void LoadFromXml(XmlNode taskNode)
		{
			if (taskNode == null)
			{
				throw new ArgumentNullException("taskNode", Strings.AttemptingToLoadXmlTaskDefinitionWithNoTaskNode);
			}
			// ID and ShortName are required, and LongName falls back to ShortName. Example:
			// ShortName="Pay" with no LongName sets both names to "Pay".
			XmlNode id = taskNode.Attributes.GetNamedItem(ID_ATTRIBUTE);
			if (id == null)
			{
				throw new ArgumentException(Strings.AttemptingToLoadXmlTaskDefinitionWithNoID, "taskNode");
			}
			XmlNode shortName = taskNode.Attributes.GetNamedItem(SHORT_NAME_ATTRIBUTE);
			if (shortName == null)
			{
				throw new ArgumentException(Strings.AttemptingToLoadXmlTaskDefinitionWithNoShortName, "taskNode");
			}
			_ID = id.Value;
			_shortName = shortName.Value;
			XmlNode longName = taskNode.Attributes.GetNamedItem(LONG_NAME_ATTRIBUTE);
			_longName = (longName != null) ? longName.Value : _shortName;
			// "child::" matches only direct children of TaskInfo, so an ExtendedTaskData element
			// nested deeper is ignored.
			_extendedTaskDataNode = taskNode.SelectSingleNode("child::" + EXTENDED_TASK_DATA_ELEMENT);

			XmlNode policies = taskNode.SelectSingleNode("child::" + POLICIES_ELEMENT);
			if (policies != null)
			{
				// Both kinds are read from the same TaskPolicies element and told apart by element
				// name.
				LoadPolicies(policies.SelectNodes("child::" + POLICY_ELEMENT), _policies);
				LoadPolicies(policies.SelectNodes("child::" + EXECUTE_POLICY_ELEMENT), _executePolicies);
			}
		}

		protected virtual void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
		{
			taskInfoElement.SetAttribute(ID_ATTRIBUTE, _ID);
			taskInfoElement.SetAttribute(SHORT_NAME_ATTRIBUTE, _shortName);
			taskInfoElement.SetAttribute(LONG_NAME_ATTRIBUTE, _longName);
		}

		#endregion

		#region Helpers

		/// <summary>
		/// _appshell must already be set, since every created policy is initialized with it;
		/// InitializeFromXml sets it before LoadFromXml runs.
		/// </summary>
		private void LoadPolicies(XmlNodeList policyNodes, TaskPoliciesCollection policies)
		{
			foreach (XmlNode policyNode in policyNodes)
			{
				ITaskPolicy policy = null;
				try
				{
					policy = (ITaskPolicy)TypeFactory.CreateObject(policyNode);
				}
				catch (Exception ex)
				{
					// A policy that can't be created is left out, and the task loads without it.
					string message = string.Format(Strings.CouldNotCreateTaskPolicy,
						ActivationTypeNode.GetAssemblyAttributeValue(policyNode), ActivationTypeNode.GetTypeAttributeValue(policyNode));
					EventLogger.WriteMessage("ShellBaseTask", message + " " + ex.Message, MessageType.Error);
					continue;
				}
				XmlNode action = policyNode.Attributes.GetNamedItem(ACTION_ATTRIBUTE);
				if (action != null)
				{
					// The Action attribute is set before the policy is initialized.
					policy.Action = action.Value;
				}
				XmlNode policyInfo = policyNode.SelectSingleNode("child::" + POLICY_INFO_ELEMENT);
				// A policy with a PolicyInfo child is initialized from that element's XML;
				// otherwise it gets only the shell.
				if (policyInfo != null)
				{
					policy.InitializeFromXml(_appshell, policyInfo.OuterXml);
				}
				else
				{
					policy.Initialize(_appshell);
				}
				policies.AppendPolicy(policy);
			}
		}

		/// <summary>
		/// Points a web link task's content window at the shell's proxy browser window
		/// (ProxyWebBrowserContentWindow in this assembly), which shows the page out of the shell's
		/// process. Other task XML is returned as it is.
		/// </summary>
		public static string ConvertWebPageTaskXMLToOutOfProcess(string taskXml, string rootElement)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(taskXml);
			XmlElement root = document.DocumentElement;
			// Only XML whose root has the expected name and WebLinkTask as its Type is changed.
			if (root.Name != rootElement || root.GetAttribute(TYPE_ATTRIBUTE) != typeof(WebLinkTask).FullName)
			{
				return taskXml;
			}
			XmlElement taskInfo = root.SelectSingleNode("child::" + TASK_INFO_ELEMENT) as XmlElement;
			// Nothing changes when TaskInfo names no Type or already names the proxy window, so a
			// second call returns the XML unchanged.
			if (taskInfo == null || !taskInfo.HasAttribute(TYPE_ATTRIBUTE) || taskInfo.GetAttribute(TYPE_ATTRIBUTE) == typeof(ProxyWebBrowserContentWindow).FullName)
			{
				return taskXml;
			}
			taskInfo.SetAttribute(ACTIVATION_TYPE_ATTRIBUTE, ActivationType.DotNet.ToString());
			taskInfo.SetAttribute(ASSEMBLY_ATTRIBUTE, typeof(ProxyWebBrowserContentWindow).Assembly.GetName().Name);
			taskInfo.SetAttribute(TYPE_ATTRIBUTE, typeof(ProxyWebBrowserContentWindow).FullName);
			// Codebase and ProgID are removed, so the rewritten TaskInfo is activated only by its
			// assembly and type names.
			taskInfo.RemoveAttribute(CODEBASE_ATTRIBUTE);
			taskInfo.RemoveAttribute(PROGID_ATTRIBUTE);
			return document.OuterXml;
		}

		#endregion
	}
}
