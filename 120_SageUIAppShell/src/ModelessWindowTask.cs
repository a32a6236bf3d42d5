namespace Sage.UI.AppShell
{
	using System;
	using System.Xml;
	using System.Windows.Forms;
	
	using Sage.Activation;

	/// <summary>
	/// Representation of a modeless Windows Form task.  The modeless form task is launched
	/// within the scope of the AppShell's thread. 
	/// </summary>

	public class ModelessWindowTask : BaseTask
	{
		/// <summary>
		/// Type name and assembly name are saved only as a pair, and codebase only when both are
		/// present, so a task loaded without either writes just the activation type.
		/// </summary>
		protected string _formType = null;
		protected string _formAssembly = null;
		protected string _assemblyCodeBase = String.Empty;

        /// <summary>
        /// Initializes a new instance of the ModelessWindowTask class.
        /// </summary>
        public ModelessWindowTask() : base()
		{
		}

        /// <summary>
        /// Loads the modeless window task from the specified XML element.
        /// </summary>
        /// <param name="taskNode">
        /// The XML element containing the task information to restore. 
        /// </param>
        protected override void LoadFromXml(XmlNode taskNode)
		{
			base.LoadFromXml(taskNode);
			// Runs after the base load so the base task fields are in place first; the three
			// activation values are then taken from the same node.
			LoadActivationInfoFromXml(taskNode);
		}

        /// <summary>
        /// Writes the activation and assembly, codebase, and type attributes to the given
        /// taskDocument.  
        /// </summary>
        /// <param name="taskDocument">
        /// The XML document the information is being saved to. 
        /// </param>
        /// <param name="taskInfoElement">
        /// The parent element to the Activation and Type elements. 
        /// </param>
        protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
		{
			base.WriteTaskInfoAttributes(taskDocument, taskInfoElement);
			taskInfoElement.Attributes.Append(this.GetWindowActivationTypeAttribute(taskDocument));

			// A task whose form type or assembly was never loaded still gets a DotNet activation
			// attribute, but no type or assembly attributes.
			if (_formType != null && _formAssembly != null)
			{
				taskInfoElement.Attributes.Append(this.GetWindowAssemblyAttribute(taskDocument));
				taskInfoElement.Attributes.Append(this.GetWindowTypeAttribute(taskDocument));
				// Codebase is optional; an empty codebase is left out, so a reload will see no
				// codebase attribute for it.
				if (!String.IsNullOrEmpty(_assemblyCodeBase))
				{
					taskInfoElement.Attributes.Append(this.GetWindowCodebaseAttribute(taskDocument));
				}
			}
		}

        /// <summary>
        /// Creates, initializes, and shows the modeless window associated with the task. 
        /// </summary>
        /// <param name="outerTask">
        /// The task referencing this task.  Can be null reference (Nothing in VB.NET).
        /// </param>
        /// <remarks>
        /// ModelessWindows don't use the AppShellserver.ContentWindow interfaces that other 
        /// windows use so the process for executing the task is slightly different.
        /// </remarks>
        protected override void ExecuteTask(ITaskReference outerTask)
		{
			// A new form is created on every run, so running the task twice shows two windows; the
			// cast throws if the created type is not a Form.
			Form window = (Form) TypeFactory.CreateDotNetComponent(_formAssembly, _formType, _assemblyCodeBase);

			// Initialization is optional: forms that don't implement the interface are shown
			// without a reference to the shell or the outer task.
			if (window is IModelessWindowTaskInitialization)
			{
				((IModelessWindowTaskInitialization)window).Initialize(_appshell, outerTask);
			}

			window.Show();
		}

		private void LoadActivationInfoFromXml(XmlNode taskNode)
		{
			_formAssembly = ActivationTypeNode.GetAssemblyAttributeValue(taskNode);
			_formType = ActivationTypeNode.GetTypeAttributeValue(taskNode);
			_assemblyCodeBase = ActivationTypeNode.GetCodebaseAttributeValue(taskNode);
		}

		protected XmlAttribute GetWindowActivationTypeAttribute(XmlDocument taskDocument)
		{
			XmlAttribute attribute = taskDocument.CreateAttribute(ACTIVATION_TYPE_ATTRIBUTE);
			// Always written as DotNet, because this task only creates forms through the .NET type
			// factory.
			attribute.Value = ActivationType.DotNet.ToString();
			return attribute;
		}

		protected XmlAttribute GetWindowTypeAttribute(XmlDocument taskDocument)
		{
			XmlAttribute attribute = taskDocument.CreateAttribute(TYPE_ATTRIBUTE);
			attribute.Value = _formType;
			return attribute;
		}

		protected XmlAttribute GetWindowAssemblyAttribute(XmlDocument taskDocument)
		{
			XmlAttribute attribute = taskDocument.CreateAttribute(ASSEMBLY_ATTRIBUTE);;
			attribute.Value = _formAssembly;
			return attribute;
		}

		protected XmlAttribute GetWindowCodebaseAttribute(XmlDocument taskDocument)
		{
			XmlAttribute attribute = taskDocument.CreateAttribute(CODEBASE_ATTRIBUTE);
			attribute.Value = _assemblyCodeBase;
			return attribute;
		}
	}
}
