/*
 * Base for task folders defined by an XML task definition. InitializeFromXml stores the shell and
 * XML, calls the subclass's LoadFromXml, then applies FolderPolicy entries that can switch Visible
 * or Enabled off. Children are built lazily on the first SubElements read through the subclass's
 * LoadSubElements, which may use LoadSubElementsFromXml. When a child task's visibility changes,
 * or a subclass reports a folder change, the cached children are dropped and FolderContentsChanged
 * fires, so the next read rebuilds them. Events are marshalled onto the shell form's thread when
 * needed.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Windows.Forms;
using System.Xml;
using Sage.Activation;
using Sage.Configuration;
using Sage.Messaging;
using Sage.UI.AppShell.Services.TaskInformationService;
using Sage.Xml;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for TaskFolderBase.
	/// </summary>
	public abstract class TaskFolderBase : ITaskFolder, IListableTaskElement
	{
		#region Fields

        public static string FOLDERPOLICIES_ELEMENT = "FolderPolicies";
		public static string FOLDERPOLICY_ELEMENT = "FolderPolicy";
		private const string DO_SHOW = "Show";
		private const string DO_HIDE = "Hide";
		private const string DO_ENABLE = "Enable";
		private const string DO_DISABLE = "Disable";

		protected string _xmlTaskDefinition;
		protected IAppShell _appshell;
		protected TaskElements _subTaskElements;
		/// <summary>
		/// A fresh GUID per instance. It is the key under which the task information service caches
		/// this folder's display name, so two folders built from the same XML get separate cache
		/// entries.
		/// </summary>
		protected string _id = Guid.NewGuid().ToString(); 
        protected string _name;
		protected bool _visible = true;
		protected bool _enabled = true;
		private TaskReferenceFactory _taskReferenceFactory;
		/// <summary>
		/// Child tasks whose VisibleChanged this folder has subscribed to; the list is emptied and
		/// unsubscribed on the first visibility change.
		/// </summary>
		protected readonly ArrayList _tasks = new ArrayList();

		#endregion // end Fields

		#region Constructors

		public TaskFolderBase()
		{
			// does nothing
		}

		#endregion // end Constructors

		#region ITaskFolder Members

		public bool IsTopLevelMenuItemFolder
		{
			get;
			set;
		}

		/// <summary>
		/// Sends GET_CUSTOM_TASKITEM_NAME with _name as payload and returns _name unchanged when
		/// there is no shell or no successful reply.
		/// </summary>
		public string GetCustomName()
		{
            return GetCustomName(_name, "TASKITEM");
		}

		/// <summary>
		/// Gets the folder name. When no name is cached by the task information service,
		/// a custom name is requested through a GET_CUSTOM_TASKITEM_NAME message and cached.
		/// </summary>
		public string Name
		{
			get
			{
				string customName = "";
				// Because of short-circuiting, the assignment inside the condition runs only when
				// the global service exists. A missing service or an empty cached name falls
				// through to GetCustomName, and the result is cached for this ID so later reads
				// skip the message round trip. The setter changes only _name, so a name already
				// cached for this ID keeps winning.
				if (TaskInformationService.GlobalInstance == null || string.IsNullOrEmpty(customName = TaskInformationService.GlobalInstance.GetTaskFolderName(ID)))
				{
					customName = GetCustomName();
					if (TaskInformationService.GlobalInstance != null)
					{
						TaskInformationService.GlobalInstance.SetTaskFolderName(ID, customName);
					}
				}
				return customName;
			}
			set
			{
				_name = value;
			}
		}

		public string ID
		{
			get
			{
				return _id;
			}
		}

		public bool Visible
		{
			get 
			{
				return _visible;
			}

			set
			{
				// Events fire only on an actual change; assigning the same value raises nothing.
				if (_visible != value)
				{
					_visible = value;
					OnVisibleChanged();
				}
			}
		}

		public bool Enabled
		{
			get 
			{
				return _enabled;
			}

			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					OnEnabledChanged();
				}
			}
		}

		public ITaskElements SubElements
		{
			get 
			{
				// Locks on the folder so that OnFolderContentsChanged, which nulls the list under
				// the same lock, cannot interleave with the lazy load. A caller may still hold a
				// list that is later replaced.
				lock (this)
				{
					if (null == _subTaskElements)
					{
						LoadSubElements();
					}

					return _subTaskElements;
				}
			}
		}

		public event EventHandler VisibleChanged;

		public event EventHandler EnabledChanged;

		public event EventHandler FolderContentsChanged;

		#endregion ITaskFolder Members

		#region ITaskElement Members

		public void Initialize(IAppShell appshell)
		{
			// The shell argument is not stored. The base InitializeFolder throws, so XML-based
			// folders must be set up through InitializeFromXml; a subclass can override
			// InitializeFolder to allow this path.
			InitializeFolder();
		}

		#endregion ITaskElement Members

		protected TaskReferenceFactory TaskReferenceFactory
		{
            get
            {
                // Created once and initialized with whatever _appshell holds at first access; a
                // later change to _appshell does not reach the cached factory.
                if (_taskReferenceFactory == null)
                {
                    _taskReferenceFactory = new TaskReferenceFactory();
                    _taskReferenceFactory.Initialize(_appshell);
                }
                return _taskReferenceFactory;
            }
		}

		#region operations

		protected virtual void InitializeFolder()
		{
			throw new InvalidOperationException(Strings.YouMustCallInitializeFromXml);
		}

		public void InitializeFromXml(IAppShell appshell, string xmlTaskDefinition)
		{
			// Order matters: LoadFromXml runs first so that the name and subclass state exist, and
			// only then can policies switch Visible and Enabled off.
			_appshell = appshell;
			_xmlTaskDefinition = xmlTaskDefinition;
	
			// Load Basic Info
			LoadFromXml();

			// Load up folder policies
			LoadAndApplyFolderPoliciesFromXml();
		}

		public string Xml
		{
			get
			{
				return(_xmlTaskDefinition);
			}
		}

		protected abstract void LoadFromXml();

		protected abstract void LoadSubElements();

		#endregion // end operations

		#region Event Invokers

		private void OnVisibleChanged()
		{
			if (VisibleChanged != null)
			{
				if (CanExecuteOnCurrentThread() == true)
				{
					VisibleChanged(this, new EventArgs());
				}
				else
				{
					FireEventOnUIThread(VisibleChanged);
				}
			}
		}
	    
        private delegate void FireEventOnUIThreadDelegate (EventHandler handler);

		private void OnEnabledChanged()
		{
			if (EnabledChanged != null)
			{
				if (CanExecuteOnCurrentThread() == true)
				{
					EnabledChanged(this, new EventArgs());
				}
				else
				{
					FireEventOnUIThread(EnabledChanged);
				}
			}
		}

		/// <summary>
		/// Nulling the list under the lock makes the next SubElements read call LoadSubElements
		/// again. The event is raised afterwards, outside the lock, so handlers that read
		/// SubElements get the rebuilt list.
		/// </summary>
		protected void OnFolderContentsChanged()
		{
			lock (this)
			{
				_subTaskElements = null;
			}

			if (FolderContentsChanged != null)
			{
				if (CanExecuteOnCurrentThread() == true)
				{
					FolderContentsChanged(this, new EventArgs());
				}
				else
				{
					FireEventOnUIThread(FolderContentsChanged);
				}
			}
		}

        private bool CanExecuteOnCurrentThread()
        {
            // when the folder is init'ed, _appshell is what is passed in
            Form appShellForm = _appshell as Form;

            // A shell that is not a Form, including a null shell, is treated as thread-neutral,
            // and events fire on the calling thread.
            if(appShellForm == null || appShellForm.InvokeRequired == false)
            {
                return true;
            }

            return false;
        }

        private void FireEventOnUIThread(EventHandler handler)
        {
            // when the folder is init'ed, _appshell is what is passed in
            Form appShellForm = _appshell as Form;

            if(appShellForm != null)
            {
                // Invoke blocks the calling thread until HandlerExec has run every subscriber of
                // the handler on the form's thread.
                appShellForm.Invoke(new FireEventOnUIThreadDelegate(this.HandlerExec), new object[]{handler});
            }

        }

        private void HandlerExec(EventHandler handler)
        {
            handler(this, new EventArgs());
        }

		#endregion Event Invokers

		#region Policy Method
		/// <summary>
		/// Each FolderPolicy child of TaskInfo is created from its own node and given its Action
		/// attribute, with Show as the default. It is initialized from its PolicyInfo child, or
		/// plainly when there is none, and then asked for ValueForFolder; the cast to
		/// ITaskFolderPolicy throws for any other type. Fields are set directly, so no
		/// VisibleChanged or EnabledChanged event fires here.
		/// </summary>
		protected virtual void LoadAndApplyFolderPoliciesFromXml()
		{
			XmlDocument document = new XmlDocument();
            document.Load(new System.IO.StringReader(_xmlTaskDefinition));

			XmlNode taskInfo = document.SelectSingleNode("//TaskInfo");
			if (taskInfo != null)
			{
				XmlNode policyNode = taskInfo.SelectSingleNode("child::" + FOLDERPOLICIES_ELEMENT);
				if (policyNode != null)
				{
					XmlNodeList policies = policyNode.SelectNodes("child::" + FOLDERPOLICY_ELEMENT);
					foreach (XmlNode policynode in policies)
					{// create policy with Assembly and Type
						ITaskElement taskElement = null;
						try
						{
							taskElement = (ITaskElement) TypeFactory.CreateObject(policynode);
						}
						catch (Exception ex)
						{
							throw ex;
						}
						if(taskElement != null)
						{
							string action = DO_SHOW;
							XmlNode actionNode = policynode.Attributes.GetNamedItem(BaseTask.ACTION_ATTRIBUTE);
							ITaskPolicy taskPolicy = taskElement as ITaskPolicy;
							if(actionNode != null)
							{
								action = actionNode.Value;
								if(taskPolicy != null)
								{
									taskPolicy.Action = action;
								}
							}
							// init policy from xml
							XmlNode policyInfoNode = policynode.SelectSingleNode("child::" + BaseTask.POLICY_INFO_ELEMENT);
							if (policyInfoNode != null)
							{
								taskElement.InitializeFromXml(_appshell, policyInfoNode.OuterXml);
							}
							else
							{
								taskElement.Initialize(_appshell);
							}
							// validate with folder. 
							ITaskFolderPolicy folderPolicy = (ITaskFolderPolicy) taskElement;
							bool policyValue = folderPolicy.ValueForFolder;
							//apply policy to folder
							if(taskPolicy != null)
							{
								// The policy's own Action wins over the XML attribute, since its
								// initialization may have changed it.
								action = taskPolicy.Action;
							}
							// Example: a Show policy whose ValueForFolder is false sets _visible
							// to false, and a Hide policy returning true does the same. Once a
							// value is off, Show, Hide and Enable policies leave it off. After the
							// switch, a hidden folder stops the loop, so later policies are
							// neither created nor applied.
							switch(action)
							{
								case DO_SHOW:
									if(_visible == false) break;
									_visible = policyValue;
									break;
								case DO_HIDE:
									if(_visible == false) break;
									_visible = !policyValue;
									break;
								case DO_ENABLE:
									if(_enabled == false) break;
									_enabled = policyValue;
									break;
								case DO_DISABLE:
									if(_enabled == true) _enabled = !policyValue;
									break;
							}
							// leave if not visible
							if (_visible == false) break;;
						}
					}
				}
			}
			else
			{
				// A definition without any TaskInfo element is rejected.
				throw new InvalidOperationException(Strings.InvalidXmlTaskDefinition);
			}
		}
		#endregion

		/// <summary>
		/// Expects the caller to have created _subTaskElements already. Uses the first SubElements
		/// element anywhere in the definition and skips TaskElement children marked NoAutoLoad. Any
		/// element whose creation or initialization throws is left out silently.
		/// </summary>
		protected void LoadSubElementsFromXml()
		{
			XmlDocument document = new XmlDocument();
            document.Load(new System.IO.StringReader(_xmlTaskDefinition));

			// Get the SubElements node
			XmlNode subElementsRoot = document.SelectSingleNode("//SubElements");
			if( subElementsRoot != null)
			{
				// Find all of the task elements
				XmlNodeList taskElementNodes = subElementsRoot.SelectNodes("child::TaskElement");

				// create each task and init them
				foreach (XmlNode taskElementNode in taskElementNodes)
				{
					if (taskElementNode.Attributes.GetNamedItem("NoAutoLoad") == null)
					{
						try
						{
							ITaskElement task = (ITaskElement) TypeFactory.CreateObject(taskElementNode);
							if (task != null)
							{
								XmlNode infoNode = taskElementNode.SelectSingleNode("child::TaskInfo");
								if (infoNode != null)
								{
									bool addTaskToList = true;
									// For a task, the object made by TypeFactory is replaced by
									// one built by the reference factory from the whole converted
									// TaskElement XML. Other elements are initialized in place
									// from their converted TaskInfo.
									if (task is ITask)
									{
										TaskReferenceFactory factory = new TaskReferenceFactory();
										factory.Initialize(_appshell);
										task = factory.CreateTask(BaseTask.ConvertWebPageTaskXMLToOutOfProcess(taskElementNode.OuterXml, "TaskElement"));
									}
									else
									{
										task.InitializeFromXml(_appshell, BaseTask.ConvertWebPageTaskXMLToOutOfProcess(infoNode.OuterXml, "TaskElement"));
										TaskFolderBase folder = task as TaskFolderBase;
										if (folder != null)
										{
											// if not visible then don't add
											if(folder.Visible == false)
											{
												// Folders hidden by their own folder policies are
												// not listed.
												addTaskToList = false;
											}
										}
									}
									if(addTaskToList == true)
									{
										_subTaskElements.Add(task);
									}
								}
								// This runs even when TaskInfo is missing, so a task can be
								// watched for visibility without being listed.
								if (task is ITask)
								{
									((ITask)task).VisibleChanged += new EventHandler(OnTaskVisabilityChanged);
									_tasks.Add(task);
								}
							}
						}
						catch (Exception ex)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Any one child's visibility change drops all subscriptions and triggers a reload, and
		/// LoadSubElementsFromXml subscribes again for the rebuilt children. Removing a newly made
		/// delegate works because delegates on the same target and method compare equal.
		/// </summary>
		private void OnTaskVisabilityChanged(object sender, EventArgs arguments)
		{
			foreach (ITask task in _tasks)
			{
				task.VisibleChanged -= new EventHandler(OnTaskVisabilityChanged);
			}
			_tasks.Clear();
			OnFolderContentsChanged();
		}

        protected string GetCustomName(string orginalName, string category)
        {
            string customName = orginalName;
            if (_appshell != null)
            {
                IMessageTypeDescriptor messageTypeDescriptor = new MessageTypeDescriptor();
                messageTypeDescriptor.MessageId = string.Format("GET_CUSTOM_{0}_NAME", category);
                // Every listener on the local message board may answer, and the original name
                // travels as the message payload.
                MessageResponseCollection responses = new MessageResponseCollection(_appshell.LocalMessageBoard.SendMessage(messageTypeDescriptor.Xml, orginalName));
                if (responses.SuccessCount > 0)
                {
                    // Several successful answers are logged as a warning, and only the first one
                    // is used.
                    if (responses.SuccessCount > 1)
                    {
                        string message = Strings.ReceivedMoreThanOneResponseWithCustomName;
                        Sage.Diagnostics.EventLogger.WriteMessage("ShellBaseTask", message, Sage.Diagnostics.MessageType.Warning);
                    }
                    if (responses.Successes.Item(0).ReturnParams.Find("CustomName") != null)
                    {
                        customName = responses.Successes.Item(0).ReturnParams.Find("CustomName").Value;
                        // The returned value arrives escaped for XML and is unescaped before use;
                        // a reply without CustomName leaves the original name.
                        customName = XmlStringEscape.UnEscape(customName);
                    }
                }
            }
            return customName;
        }
	}
}
