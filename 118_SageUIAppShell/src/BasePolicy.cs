using System;
using System.Xml;
using System.IO;
using System.Reflection;

using Sage.Activation;
using Sage.Messaging;
using Sage.Configuration;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Base class for task policy.  Provides a framework to implement task
	/// policy in a straightforward way.  Includes several properties that allow
	/// task visibility and/or enabled state to be set by the policy.  The
	/// properties are managed based on the StateModifier component.  This
	/// is an internal component that provides common policy behavior.
	/// Developers should use the Action property rather than setting the StateModifier
	/// component.  It is available only for special behaviors.
	/// </summary>
	public abstract class BasePolicy : ITaskPolicy, ITaskElement
	{
		
		#region Constructor/Clone
	
		/// <summary>
		/// Constructor - set initial state
		/// </summary>
		public BasePolicy()
		{
			// set up our default state modifier state
			StateModifier = new VisibleStateModifier();
		}

		#endregion

		#region ITaskPolicy - Initialization and Apply

		/// <summary>
		/// Initialize method.  Generally, called by the Configuration policy
		/// after the policy is instantiated and added to the task information store.
		/// </summary>
		/// <param name="appshell">The app shell hosting this task.</param>
		/// <remarks>Normally called by the PolicyConfiguration class.</remarks>
		public void Initialize(IAppShell appshell)
		{
			// Initialize and InitializeFromXml share one flag, so whichever runs first wins and
			// any later call of either does nothing.
			if (!m_alreadyInitialized)
			{
				// The flag is set only after DoInitialize returns, so if it throws a later call
				// runs it again.
				DoInitialize(appshell);
				m_alreadyInitialized = true;
			}
		}

		/// <summary>
		/// Initialize from xml configuration info.
		/// </summary>
		/// <param name="appshell">The app shell hosting this task.</param>
		/// <param name="xmlInfo">String containing xml configuration information for
		/// the policy.</param>
		/// <remarks>Normally called by the PolicyConfiguration class.</remarks>
		public void InitializeFromXml(IAppShell appshell, string xmlInfo)
		{
			if (!m_alreadyInitialized)
			{
				// Derived DoInitializeFromXml methods call Initialize themselves; DoInitialize
				// runs then, while the flag is still false, and this line then sets it.
				DoInitializeFromXml(appshell, xmlInfo);
				m_alreadyInitialized = true;
			}
		}

		/// <summary>
		/// Returns the XML that represents the policy and its settings.  Normally this will
		/// defer to DoGenerateXml, which must be defined by the implementor.
		/// </summary>
		public string Xml
		{
			// The XML is rebuilt on every read, so it reflects current attribute values rather
			// than a cached copy.
			get { return DoGenerateXml(); }
		}

		/// <summary>
		/// Applies the policy to the provided task.
		/// </summary>
		/// <param name="task">The task who's state is being modified by the policy.</param>
		/// <remarks>Calls DoApply.</remarks>
		public void Apply(ITask task)
		{
			// The task is stored before DoApply so that Task and PolicyValue overrides can reach
			// it during the apply.
			m_task = task;
			DoApply(task);
		}
	
		#endregion

		#region Policy Evaluation

		/// <summary>
		/// Method overridden by derived classes that evaluates the state of the 
		/// policy for the current task.
		/// </summary>
		/// <returns>True or False</returns>
		protected abstract bool PolicyValue();
	
		#endregion

		#region Description
		
		/// <summary>
		/// Provides a way to distinguish between policies.  Returns the description of
		/// a policy.
		/// </summary>
		/// <param name="turnOn">True to get the description of the policy when it is on
		/// and false to get the description of the policy when it is off</param>
		/// <returns></returns>
		/// <remarks>Normally called by Apply.  Overridden by subclasses to provide this
		/// information.</remarks>
		public abstract string GetPolicyDescription(bool turnOn);
	
		#endregion

		#region Action Method and Properties
		/// <summary>
		/// Action setter method.  Handles the quirky semantics associated with
		/// the action attribute.
		/// </summary>
		/// <remarks>
		/// Action values are one of 'Hide', 'Show', 'Enable', 'Disable' or 'Custom'.
		/// Normally 'Hide', 'Show', 'Enable', or 'Disable' is sufficient.  'Custom'
		/// is provided for cases where a developer needs to manipulate the task directly
		/// in some way on a policy specific basis.
		/// 
		/// This Action attribute is provided for convenience of policy developers only.
		/// </remarks>
		/// <exception cref="System.ArgumentException">Thrown when an invalid action is provided
		/// as the setter parameter.</exception>
		public string Action
		{
			get { return m_Action; }
			set
			{
				// The check is a substring search in the '|'-joined list, so any fragment such as
				// "Sho" or "e|S" passes and ends in the default branch; the match is
				// case-sensitive.
				if (m_ValidActions.IndexOf(value, 0) >= 0 )
				{
					// Action is stored before the switch, so the getter returns the new value even
					// on the default branch.
					m_Action = value;
					switch (m_Action)
					{
						case DO_SHOW:
							StateModifier = new VisibleStateModifier(VisibleStateModifier.Action.Show);
							break;
						case DO_HIDE:
							StateModifier = new VisibleStateModifier(VisibleStateModifier.Action.Hide);
							break;
						case DO_ENABLE:
							StateModifier = new EnabledStateModifier(EnabledStateModifier.Action.Enable);
							break;
						case DO_DISABLE:
							StateModifier = new EnabledStateModifier(EnabledStateModifier.Action.Disable);
							break;
						case DO_CUSTOM:
							// Custom gets a modifier that throws when applied, so a Custom policy
							// must override DoApply and never reach ApplyTaskPolicy.
							StateModifier = new UndefinedStateModifier();
							break;
						default:
							StateModifier = new UndefinedStateModifier();
							break;
					}
				}
				else
				{
					// On an invalid value both Action and the state modifier keep their previous
					// values.
					throw new ArgumentException(Strings.AttemptToSetInvalidPolicyAction);
				}
			}
		}

		#endregion

		#region Derived class responsibilities

		/// <summary>
		/// Used by BasePolicy to allow derived classes to generate their own xml.
		/// This is used by BasePolicy to implement the Xml property.
		/// </summary>
		/// <returns>The task policy's Xml</returns>
		protected abstract string DoGenerateXml();
	
        /// <summary>
        /// This method initializes the task policy based upon its own options in the given xml string.
        /// </summary>
        /// <param name="appshell">App shell that will host the task</param>
        /// <param name="xmlInfo">This is the xml that was returned from the policy
        /// object on a creation of a GenerateTaskPolicyInfo() call.  It has all of
        /// the policy specific items in it</param>
        /// <remarks>This method is called from Configuration's InitializeFromPolicy</remarks>
		public abstract void DoInitializeFromXml(IAppShell appshell, string xmlInfo);
	
		#endregion

		#region Initialize/Apply methods

		/// <summary>
		/// This is an 'initialize' method that descendant classes can override to help
		/// derived task policies get access to the IAppShell object used to host the task.
		/// </summary>
		/// <param name="appshell"></param>
		public virtual void DoInitialize(IAppShell appshell)
		{
			m_appShell = appshell;
			// The action is captured at initialization, so it is what DoGenerateXml writes back;
			// setting Action after initialization does not change the saved XML.
			m_ActionFromXML = this.Action;
		}

		/// <summary>
		/// Apply policy to a task.
		/// </summary>
		/// <param name="task">The task to which the policy is applied.</param>
		protected virtual void DoApply(ITask task)
		{
			// A task that is not an ITaskStateManager is left untouched and the policy is not
			// evaluated at all.
			if (task is ITaskStateManager)
			{
				// The state manager must be set before ApplyTaskPolicy, since the modifiers throw
				// when it is null.
				this.StateModifier.StateManager = (ITaskStateManager) task;
                //set the task state regardless of a new Task or an existing one
                //this way, we can programmatically change application accessed
                //via workflow assistant
				this.ApplyTaskPolicy();
			}
		}

		#endregion

		#region Task and Task Property access methods
	

		/// <summary>
		/// This applies the result of PolicyValue to the task state manager.
		/// It accounts for the way the task state could be managed.
		/// </summary>
		protected void ApplyTaskPolicy()
		{
			// The value is computed once and that same value picks the description, so the reason
			// always matches the state applied.
			bool myPolicyValue = PolicyValue();
			this.StateModifier.ApplyTaskPolicy(myPolicyValue, GetPolicyDescription(myPolicyValue));
		}

		/// <summary>
		/// Determines whether the task has a property with a given name.
		/// </summary>
		/// <param name="propName">Name of property to find</param>
		/// <returns>true if the property exists.</returns>
		protected bool TaskHasProperty(string propName)
		{
			// These helpers cast the state manager to INamedProperty; they are usable only after
			// Apply has set it, and a manager without that interface fails on the cast.
			Sage.Reflection.INamedProperty prop = (Sage.Reflection.INamedProperty) StateModifier.StateManager;
			return prop.HasProperty(propName);
		}

		/// <summary>
		/// Task accessor method.
		/// </summary>
		/// <remarks>Makes sure that the policy object is set up correctly.</remarks>
		protected ITask Task
		{
			get
			{
				// Throws when called before Apply has stored a task.
				Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(m_task,"Task","BasePolicy");
				return m_task;
			}
		}

		/// <summary>
		/// Provides task property accessor.   
		/// </summary>
		/// <param name="propName">The property to get.</param>
		/// <returns>The value of the task property.</returns>
		protected string TaskPropertyValue(string propName)
		{
			Sage.Reflection.INamedProperty prop = (Sage.Reflection.INamedProperty) StateModifier.StateManager;
			return (string)prop.GetPropertyValue(propName);
		}

		/// <summary>
		/// Provides task property accessor.
		/// </summary>
		/// <param name="propName">The property to get.</param>
		/// <returns>The value of the task property.</returns>
		/// <remarks>This differs from TaskPropertyValue only in the return type.</remarks>
		protected object TaskPropertyObject(string propName)
		{
			Sage.Reflection.INamedProperty prop = (Sage.Reflection.INamedProperty) StateModifier.StateManager;
			return (object)prop.GetPropertyValue(propName);
		}
	
		/// <summary>
		/// Task accessor method
		/// </summary>
		/// <param name="propName">The property to be set.</param>
		/// <param name="val">The new value of the property.</param>
		protected void SetTaskPropertyValue(string propName, object val)
		{
			Sage.Reflection.INamedProperty prop = (Sage.Reflection.INamedProperty) StateModifier.StateManager;
			prop.SetPropertyValue(propName, val);
		}
	
		#endregion
	
		#region Private and Internal Methods and Properties
		/// <summary>
		/// State modifier internal property methods.
		/// </summary>
		private TaskStateModifier StateModifier
		{
			get { return m_taskStateModifier; }
			set { m_taskStateModifier = value; }
		}
	
		/// <summary>
		/// AppShell lookup in the GlobalDataStore.
		/// </summary>
		/// <param name="key">The key to look up in the global data store.</param>
		/// <returns>The data, as extracted from the Global data store.</returns>
		protected string AppShellData(string key)
		{
			// Keys are prefixed with the app shell ID, so each shell sees only its own entries in
			// the shared store.
			return (string) AppShell.GlobalDataStore.GetData(AppShell.ID + key);
		}

		/// <summary>
		/// AppShell inquiry in the GlobalDataStore.
		/// </summary>
		/// <param name="key">The key to find in the appshell global data store.</param>
		/// <returns>True if the key is in the app shell data store.</returns>
		protected bool AppShellContainsData(string key)
		{
			return AppShell.GlobalDataStore.Contains(AppShell.ID + key);
		}
	
		/// <summary>
		/// AppShell accessor method.
		/// </summary>
		protected IAppShell AppShell
		{
			get { return m_appShell; }
		}

		/// <summary>
		/// Use this method to determine whether any other tasks are active.
		/// In general, the answer to this question will be true, since the
		/// task manager is also running.
		/// </summary>
		public bool AnyActiveTasks()
		{
			bool otherRunning = false;
			// Before initialization there is no app shell and the answer is false.
			if (AppShell != null)
			{
				IActiveTaskRegistryProvider provider = (IActiveTaskRegistryProvider)AppShell;
				// Counts every registered task with no exclusions, which is why the summary
				// expects true whenever the task manager itself is running.
				if (provider.ActiveTaskRegistry.Count > 0) 
					otherRunning = true;
			}
			return otherRunning;
		}


		/// <summary>
		/// Broadcast message dispatcher encapsulation.
		/// </summary>
		/// <remarks>Makes sure that the AppShell has been set first.</remarks>
		protected IMessageTargetDispatcher GlobalMessageDispatcher
		{
			get
			{
				Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(this.AppShell,"AppShell","BasePolicy");
				IMessageTargetDispatchers dispatchers = (IMessageTargetDispatchers)AppShell;
				return dispatchers["BROADCAST"];
			}
		}


		/// <summary>
		/// Protected accessor for the Local Message Dispatcher
		/// </summary>
		/// <remarks>Makes sure that the AppShell has been set first.</remarks>
		protected IMessageTargetDispatcher LocalMessageDispatcher
		{
			get
			{
				Sage.Diagnostics.ArgumentValidator.ValidateNonNullReference(this.AppShell, "AppShell","BasePolicy");
				IMessageTargetDispatchers dispatchers = (IMessageTargetDispatchers) AppShell;
				return dispatchers["LOCAL"];
			}
		}

		#endregion
	
		#region Policy element name accessor methods

		/// <summary>
		/// Overridden by derived classes to specify element name to use
		/// when writing XML.
		/// </summary>
		protected virtual string PolicyElementName
		{
			get { return StandardPolicyElementName; }
		}

		/// <summary>
		/// The policy element used by the policy management package
		/// </summary>
		/// <remarks>
		/// This is the property that determines if the task is enabled,
		/// visible, or in some custom state.
		/// </remarks>
		protected static string StandardPolicyElementName
		{
			get { return BaseTask.POLICY_ELEMENT; }
		}

		/// <summary>
		/// Gets the can-execute policy element name.
		/// </summary>
		protected static string CanExecutePolicyElementName
		{
			get { return BaseTask.EXECUTE_POLICY_ELEMENT; }
		}	

		#endregion
	
		#region XML Generation

		//determines if it is necessary to write out the assembly codebase.  This
		//will be the case if the assembly used to generate the policy, is different
		//than the AppShell assembly.
		private bool IsCodeBaseRequired()
		{
			//this will be used to determine if we need to also write out the codebase
			string policyAssyPath = Path.GetDirectoryName(GetType().Assembly.Location);
			string thisAssyPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			// The comparison ignores case, so the same folder spelled with different case still
			// counts as the shell's folder.
			return (string.Compare(policyAssyPath, thisAssyPath, true) != 0);
		}

		//used when serializing a policy to xml
		private XmlAttribute GetCodeBaseAttribute(XmlDocument taskDoc)
		{
			//this will be used to determine if we need to also write out the codebase
			string policyAssyPath = Path.GetDirectoryName(GetType().Assembly.Location);

			XmlAttribute attr = taskDoc.CreateAttribute(BaseTask.CODEBASE_ATTRIBUTE);
			// The assembly folder is turned into a registered path name and wrapped in square
			// brackets, in the form "[BIN]" shown in the template.
			attr.Value = String.Format("[{0}]", PathRegistrar.RegisteredPathFromUrl(policyAssyPath));
			return attr;
		}

		/// <summary>
		/// Generates the required policy element node in the Xml output.
		/// </summary>
		/// <param name="policyDocument">The document into which the node is placed.</param>
		/// <returns>The element node</returns>
		protected XmlNode GeneratePolicyXmlNode(XmlDocument policyDocument)
		{
			XmlNode policyNode = policyDocument.CreateElement(PolicyElementName);
			// The policy element becomes the document root, so each document can hold only one
			// policy.
			policyDocument.AppendChild(policyNode);

			XmlAttribute attr = policyDocument.CreateAttribute(BaseTask.ACTIVATION_TYPE_ATTRIBUTE);
			attr.Value = ActivationType.LocalAssembly.ToString();
			policyNode.Attributes.Append(attr);

			attr = policyDocument.CreateAttribute(BaseTask.ASSEMBLY_ATTRIBUTE);
			attr.Value = GetType().Assembly.GetName().Name;
			policyNode.Attributes.Append(attr);

			attr = policyDocument.CreateAttribute(BaseTask.TYPE_ATTRIBUTE);
			attr.Value = GetType().FullName;
			policyNode.Attributes.Append(attr);

			// CodeBase is written only when the policy assembly sits in a folder other than this
			// library's.
			if (IsCodeBaseRequired())
			{
				policyNode.Attributes.Append(GetCodeBaseAttribute(policyDocument));
			}

			// The Action attribute is left out when no action was captured at initialization.
			if ((m_ActionFromXML != string.Empty) && (m_ActionFromXML != null))
			{
				attr = policyDocument.CreateAttribute(BaseTask.ACTION_ATTRIBUTE);
				attr.Value = m_ActionFromXML;
				policyNode.Attributes.Append(attr);
			}

			return policyNode;
		}

		#endregion

		#region private data members

		/// <summary>
		/// Action property constants
		/// </summary>
		/// <remarks>
		/// These three constants are identical to Action semantics for  OLE Automation 
		/// Tasks and retain the same semantics for Tasks.
		/// </remarks>
		public const string DO_HIDE    = "Hide";
		/// <summary>
		/// Constants for the Action attribute of policy elements
		/// </summary>
		public const string DO_SHOW    = "Show";
		/// <summary>
		/// Constants for the Action attribute of policy elements
		/// </summary>
		public const string DO_ENABLE  = "Enable";
		/// <summary>
		/// Constants for the Action attribute of policy elements
		/// </summary>
		public const string DO_DISABLE = "Disable";
		/// <summary>
		/// Constants for the Action attribute of policy elements
		/// </summary>
		public const string DO_CUSTOM  = "Custom";

		/// <summary>
		/// See description in property section above
		/// </summary>
		private string m_Action = BasePolicy.DO_SHOW;

		/// <summary>
		/// See description in property section above
		/// </summary>
		private string m_ActionFromXML = string.Empty;

		/// <summary>
		/// Holds valid action strings.
		/// </summary>
		/// <remarks>
		/// We might get greedy and use a hashtable for this, but then,
		/// we would have to make sure that it is thread safe, and DCOM
		/// upon DCOM entry would need to be wrapped in safeguards.  To
		/// protect a single string isn't a bad idea.
		/// </remarks>
		private static readonly string m_ValidActions = 
			BasePolicy.DO_HIDE + "|" +
			BasePolicy.DO_SHOW + "|" +
			BasePolicy.DO_ENABLE + "|" +
			BasePolicy.DO_DISABLE + "|" +
			BasePolicy.DO_CUSTOM;

		/// <summary>
		/// The AppShell into which this task encapsulation is imported.
		/// </summary>
		private IAppShell m_appShell;

		/// <summary>
		/// The state modifier object, which performs the operations necessary to
		/// utilize the Action member.
		/// </summary>
		private TaskStateModifier m_taskStateModifier = new UndefinedStateModifier();

		/// <summary>
		/// Used to prevent reinitialization of policies
		/// </summary>
		private bool m_alreadyInitialized = false;

		/// <summary>
		/// The task for which this policy is active.
		/// </summary>
		/// <seealso cref="Task"/>
		private ITask m_task = null;

		#endregion
		//class BasePolicy
	}

}
