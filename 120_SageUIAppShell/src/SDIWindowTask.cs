using System;
using System.Xml;
using System.Runtime.InteropServices;

namespace Sage.UI.AppShell 
{
    /// <summary>
    /// SDIWindowTask
    /// </summary>
    [ComVisible(false)]
    public class SDIWindowTask : BaseTask 
    {
        #region Variables
        protected IContentWindow _contentWindow = null;
        /// <summary>
        /// DotNet is the default activation type; ClearContentWindowInfo sets it back to this
        /// before each XML load.
        /// </summary>
        protected Sage.Activation.ActivationType _windowActivationType = Sage.Activation.ActivationType.DotNet;
        protected string _contentWindowType = null;
        protected string _contentWindowAssembly = null;
        protected string _contentWindowCodeBase = String.Empty;
        protected string _contentWindowProgID = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the SDIWindowTask class.
        /// </summary>
        public SDIWindowTask() : base()
        {
        }
        #endregion //Constructors

        #region Methods

        protected override string GetTypeDescription()
        {
            return "Task: " + LongName;
        }

        /// <summary>
        /// Loads the task information from the given XML element.
        /// </summary>
        /// <param name="taskNode">
        /// XML element containing the task information to resurrect
        /// </param>
        protected override void LoadFromXml(XmlNode taskNode)
        {
            // Call into the base's method so that Task stuff gets initialized.
            base.LoadFromXml(taskNode);

            // Initialize the content window.
            SetContentWindow(taskNode);

            // Initialize the icon for this task.
            SetIcon(taskNode);
        }

        /// <summary>
        /// Writes activation information about the task's window.
        /// </summary>
        /// <param name="taskDocument">
        /// The XML document being used to persist the task's information.
        /// </param>
        /// <param name="taskInfoElement">
        /// The parent element to the element being written. 
        /// </param>
        protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
        {
            base.WriteTaskInfoAttributes(taskDocument, taskInfoElement);
            taskInfoElement.Attributes.Append(this.GetWindowActivationTypeAttribute(taskDocument));

            // Only the fields matching the activation type are written; a COM window with no
            // ProgID, or a DotNet window missing type or assembly, saves only the activation type.
            if (_windowActivationType == Sage.Activation.ActivationType.COM && _contentWindowProgID != null)
            {
                taskInfoElement.Attributes.Append(this.GetWindowProgIDAttribute(taskDocument));
            }
            else if (_windowActivationType == Sage.Activation.ActivationType.DotNet && _contentWindowType != null && _contentWindowAssembly != null)
            {
                taskInfoElement.Attributes.Append(this.GetWindowAssemblyAttribute(taskDocument));
                taskInfoElement.Attributes.Append(this.GetWindowTypeAttribute(taskDocument));

                // The content window's codebase is optional
                if (_contentWindowCodeBase != null && _contentWindowCodeBase.Length > 0)
                {
                    taskInfoElement.Attributes.Append(this.GetWindowCodebaseAttribute(taskDocument));
                }
            }
        }

        /// <summary>
        /// Activates the SDI window for this task.
        /// </summary>
        /// <param name="outerTask">
        /// The task referencing this task.  Can be null reference (Nothing in VB.NET).
        /// </param>
        protected override void ExecuteTask(ITaskReference outerTask)
        {
            // The window is registered under the outer reference when there is one, so the shell
            // tracks the reference rather than this task.
            ITask activatingTask = (outerTask == null) ? (ITask) this : (ITask) outerTask;
            // The same content window instance, created at load time, is added on every run.
            _appshell.ContentWindows.AddWindow(activatingTask, _contentWindow);
        }

        protected virtual void SetContentWindow(XmlNode taskNode)
        {
            // Create the content window.
            InitializeContentWindow(this.CreateContentWindow(taskNode));
        }

        protected virtual void InitializeContentWindow(IContentWindow window)
        {
            if (window != null)
            {
                window.Initialize(_appshell);
                _contentWindow = window;
            }
            else
            {
                string message = Strings.AttemptingToInitializeNullContentWindow;
                throw new InvalidOperationException(message);
            }
        }

        protected virtual void SetIcon(XmlNode taskNode)
        {
        }

        protected IContentWindow CreateContentWindow(XmlNode taskNode)
        {
            // clear the instance fields before creating the content window
            ClearContentWindowInfo();

            IContentWindow window = null;
            // The window is created at load time from the XML, so loading a task already
            // instantiates its window.
            object genericWindow = Sage.Activation.TypeFactory.CreateObject(taskNode);

            if (genericWindow is IContentWindow)
            {
                window = (IContentWindow) genericWindow;

                // Store the type and assembly of the IContentWindow instance so that the user doesn't 
                // have to recreate it later on when the task is actually run. The user can always create
                // an extra instance but at startup the task should be used only to restore UI settings.
                if (Sage.Activation.ActivationTypeNode.GetActivationType(taskNode) == Sage.Activation.ActivationType.DotNet)
                {
                    _windowActivationType = Sage.Activation.ActivationType.DotNet;
                    _contentWindowAssembly = Sage.Activation.ActivationTypeNode.GetAssemblyAttributeValue(taskNode);
                    _contentWindowType = Sage.Activation.ActivationTypeNode.GetTypeAttributeValue(taskNode);
                    _contentWindowCodeBase = Sage.Activation.ActivationTypeNode.GetCodebaseAttributeValue(taskNode);
                }
                else 
                {
                    _windowActivationType = Sage.Activation.ActivationType.COM;
                    _contentWindowProgID = Sage.Activation.ActivationTypeNode.GetProgIDAttributeValue(taskNode);
                }
            }
            else 
            {
                string message = Strings.CreatedWindowDoesNotSupportIContentWindow;
                throw new InvalidOperationException(message);
            }

            return window;
        }

        protected IContentWindow CreateContentWindow() 
        {
            IContentWindow window = null;
            object genericWindow = null;

            if (_windowActivationType == Sage.Activation.ActivationType.DotNet)
            {
                // Used when a window is created without XML, relying on the fields stored by an
                // earlier load or set by a subclass.
                genericWindow = Sage.Activation.TypeFactory.CreateDotNetComponent(_contentWindowAssembly,_contentWindowType, _contentWindowCodeBase);
            }
            else 
            {
                genericWindow = Sage.Activation.TypeFactory.CreateCOMComponent(_contentWindowProgID);
            }

            // A null result is reported with the same exception as a wrong type.
            if (genericWindow != null && genericWindow is IContentWindow)
            {
                window = (IContentWindow)genericWindow;
            }
            else 
            {
                string message = Strings.CreatedWindowDoesNotSupportIContentWindow;
                throw new InvalidOperationException(message);
            }

            return window;
        }

        /// <summary>
        /// Reset before each load so values from a previous load can't leak into the new activation
        /// info, e.g. an old ProgID on a DotNet window.
        /// </summary>
        protected void ClearContentWindowInfo() 
        {
            _windowActivationType = Sage.Activation.ActivationType.DotNet;
            _contentWindowType = null;
            _contentWindowAssembly = null;
            _contentWindowCodeBase = String.Empty;
            _contentWindowProgID = null;
        }

        protected bool ContentWindowDefinesIcon() 
        {
            // Throws if no content window has been created; an icon value of 0 or less counts as
            // no icon.
            return _contentWindow.GetIcon() > 0;
        }

        protected XmlAttribute GetWindowActivationTypeAttribute(XmlDocument taskDocument)
        {
            XmlAttribute attribute = taskDocument.CreateAttribute(ACTIVATION_TYPE_ATTRIBUTE);
            attribute.Value = this._windowActivationType.ToString();			
            return attribute;
        }

        protected XmlAttribute GetWindowProgIDAttribute(XmlDocument taskDocument)
        {
            XmlAttribute attribute = taskDocument.CreateAttribute(PROGID_ATTRIBUTE);
            attribute.Value = _contentWindowProgID;
            return attribute;
        }

        protected XmlAttribute GetWindowTypeAttribute(XmlDocument taskDocument)
        {
            XmlAttribute attribute = taskDocument.CreateAttribute(TYPE_ATTRIBUTE);
            attribute.Value = this._contentWindowType;
            return attribute;
        }

        protected XmlAttribute GetWindowAssemblyAttribute(XmlDocument taskDocument)
        {
            XmlAttribute attribute = taskDocument.CreateAttribute(ASSEMBLY_ATTRIBUTE);;
            attribute.Value = _contentWindowAssembly;
            return attribute;
        }

        protected XmlAttribute GetWindowCodebaseAttribute(XmlDocument taskDocument)
        {
            XmlAttribute attribute = taskDocument.CreateAttribute(CODEBASE_ATTRIBUTE);
            attribute.Value = _contentWindowCodeBase;
            return attribute;
        }
        #endregion //Methods
    }
}
