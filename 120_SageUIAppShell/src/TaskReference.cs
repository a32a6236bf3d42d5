using System;
using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Collections;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
    #region Task Name Helper Classes
    /// <summary>
    /// TaskNameProvider class provides a basic interface to the dynamic name of the TaskReference
    /// instance.  SimpleNameProvider simply provides a place to hold the name of task reference and
    /// ReferencedTaskNameProvider provides a view to the named of an aggregated task reference.
    /// </summary>
    abstract class TaskNameProvider
    {
        /// <summary>
        /// Read on every access, so a provider can reflect later changes in its source.
        /// </summary>
        public abstract string Name { get; }
    }

    /// <summary>
    /// Provides a "raw" name holding place for undecorated references.
    /// </summary>
    /// <see cref="TaskNameProvider"/>
    /// <see cref="ReferencedTaskNameProvider"/>
    class SimpleNameProvider : TaskNameProvider
    {
        private string _name;
        public SimpleNameProvider(string name)
        {
            // Fixed name; it does not follow the referenced task.
            _name = name;
        }

        public override string Name
        {
            get
            {
                return _name;
            }
        }
    }

    /// <summary>
    /// Decorates an existing task and redirects calls for the name to a real tasks.
    /// Aggregated references do not maintain their own names.  This class should be used for
    /// all decorated tasks to ensure that the actual task name is updated correctly.
    /// </summary>
    /// <seealso cref="TaskNameProvider"/>
    /// <seealso cref="SimpleNameProvider"/>
    class ReferencedTaskNameProvider : TaskNameProvider
    {
        private ITask _referenced_task;
        public ReferencedTaskNameProvider(ITask task)
        {
            _referenced_task = task;
        }

        public override string Name
        {
            get
            {
                // Read live, so renaming the task shows up in every reference that has no name of
                // its own.
                return _referenced_task.LongName;
            }
        }
    }
    #endregion

    /// <summary>
    /// TaskReference is a type of task that points to or references a real working task.  It
    /// annotates name changes by the type of task that it is.  For example:
    /// 
    /// Let's say you created a TestApp.exe task and called that Test Application and gave it an ID of SuperApp. (It's just a string, but works like a pointer to memory)
    /// If you want to put that same task into another list, but call it Best Test Ever, you still want the name change to update the original list
    /// so the name change works both ways.
    /// 
    /// Now, what happens if you want to put the TestApp.exe task on my menu twice, once as Application and once as The best evah!, well now you
    /// initialized the task with the same ID and will have two to names that show up separately, but update from the same task instance!
    /// </summary>
    public class TaskReference : ITaskReference
    {
        #region API

        /// <summary>
        /// A task must wrap some other (concrete) task.  That task is passed as a parameter to this constructor.
        /// </summary>
        /// <param name="referencedTask">The task that this reference should wrap.</param>
        public TaskReference(ITask referencedTask)
        {
            // Null is rejected here, so every later member can rely on a wrapped task.
            ValidateNonNullReference(referencedTask,"referenceTask");

            _referencedTask     = referencedTask;
            // Until a name is set, the reference shows the task's LongName.
            _nameProvider       = new ReferencedTaskNameProvider(_referencedTask);

            // The task's visibility and enabled changes are re-raised with this reference as
            // sender. The task holds these handlers, and with them this reference, for as long as
            // it lives.
            _referencedTask.VisibleChanged += new EventHandler(OnVisibleChanged);
            _referencedTask.EnabledChanged += new EventHandler(OnEnabledChanged);
        }

        /// <summary>
        /// The name of the task reference.  Setting it gives the reference a name of its own.
        /// </summary>
        public string Name
        {
            get
            {
                // The constructor and LoadAttributesFromXml always set a provider before this is
                // read.
                ArgumentValidator.ValidateNonNullReference(_nameProvider, "NameProvider", "TaskReference");
                return _nameProvider.Name;
            }

            set
            {
                // Setting the current name again does nothing and raises nothing. Any other value
                // fixes the name, and it stops following the task's LongName.
                if ( _nameProvider == null || _nameProvider.Name != value )
                {
                    _nameProvider = new SimpleNameProvider(value);
                    OnReferenceModified();
                }
            }
        }

        /// <summary>
        /// Get the task that this reference is wrapping.
        /// </summary>
        public ITask ReferencedTask 
        {
            get
            {
                return _referencedTask;
            }
        }

        /// <summary>
        /// Put whatever you want here for use by clients and other tasks.
        /// </summary>
        /// <remarks>
        /// <i>NOTE:</i> This has been implemented to SPECIFIACLLY address a sticky situation in th UI library
        /// where ActiveXContorl hosts exist inside task windows.  The issue is that a reference to the .Net
        /// control needs to pass out the application, but the pointers being captured through an ActiveXControl
        /// do not line up.  When the host control passes the application pointer, it cannot do it directly because
        /// the Tag is the wrong pointer.  This library cannot know that a pointer called Tag exists and call on it
        /// automatically.  Since .Net cannot pass native pointers, everything ends up hosed up.
        /// 
        /// By adding this object to the interfaces, we should be able to pass pointers along the pointy end of the
        /// marshalling mechanism for both .Net\ActiveXControl and some day .Net\API object type interaction.
        /// </remarks>
        public object Tag 
        {
            set
            {
                _taggedObject = value;
            }

            get
            {
                return _taggedObject;
            }
        }

        /// <summary>
        /// Wrapper around ITask.Initialize().  Validates that the referenced task actually exists and is not null,
        /// then calls through to the referenced task.
        /// </summary>
        /// <param name="appshell">the auxillary AppShell interface exposed through the Engine.</param>
        public void Initialize(IAppShell appshell)
        {
            ValidateReferencedTask();
            _referencedTask.Initialize(appshell);
        }
        
        /// <summary>
        /// Wrapper around ITask.InitializeFromXml().  Calls InitializeFromXml on the referenced task once it
        /// validates that the referenced task actually exists and is not null.
        /// </summary>
        /// <param name="appshell">the auxillary AppShell interface exposed through the Engine</param>
        /// <param name="xmlTaskDefinition">The XML description of the taks to initialize.</param>
        public void InitializeFromXml(IAppShell appshell, string xmlTaskDefinition)
        {
            ValidateReferencedTask();
            // The task is initialized first, then the reference reads its own attributes from the
            // same XML.
            _referencedTask.InitializeFromXml(appshell,xmlTaskDefinition);
            // This resets the name provider, so a name set earlier is lost unless the XML carries
            // ReferenceName.
            LoadAttributesFromXml(xmlTaskDefinition);
        }

        /// <summary>
        /// The id of this task reference.
        /// </summary>
        /// <remarks>
        /// TaskReferences keep an id of their own, separate from the id of the referenced task.
        /// </remarks>
        public string ID 
        {
            get
            {
                ValidateReferencedTask();
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public bool IsTopLevelMenuItem
        {
            get;
            set;
        } = false;

        public bool IsPrimaryApplication
        {
            get;
            set;
        } = false;


        /// <summary>
        /// The TaskType of the task reference.  This value can be changed in order to circumvent the typ restrictions of tasks.
        /// </summary>
        public TaskType TaskType 
        {
            get
            {
                return _taskType;
            }
            set
            {
                _taskType = value;
            }
        }

        /// <summary>
        /// The long name of the reference task.
        /// </summary>
        public string LongName
        {
            get 
            {
                ValidateReferencedTask();
                return _referencedTask.LongName;
            }
            set 
            {
                ValidateReferencedTask();
                _referencedTask.LongName = value;
            }
        }

        /// <summary>
        /// The short name of the referenced task.
        /// </summary>
        public string ShortName 
        {
            get
            {
                ValidateReferencedTask();
                return _referencedTask.ShortName;
            }
            set 
            {
                ValidateReferencedTask();
                _referencedTask.ShortName = value;
            }
        }

        /// <summary>
        /// Gets whether or not the referenced task is visible.
        /// </summary>
        public bool Visible
        {
            get
            {
                // Visible and Enabled read the task directly; the constructor already guarantees
                // one.
                return _referencedTask.Visible;
            }
        }

        /// <summary>
        /// Gets whether or not the referenced task is enabled.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return _referencedTask.Enabled;
            }
        }

        /// <summary>
        /// A collection of reasons why the referenced task is not enabled.
        /// </summary>
        public IList DisabledReasons
        {
            get
            {
                ValidateReferencedTask();
                return _referencedTask.DisabledReasons;
            }
        }

        /// <summary>
        /// The index of the icon associated with the task in whatever image manager is being used.
        /// </summary>
        public int IconIndex
        {
            get
            {
                ValidateReferencedTask();
                return _referencedTask.IconIndex;
            }
        }

        /// <summary>
        /// A description of the type of reference task.
        /// </summary>
        public string TypeDescription
        {
            get
            {
                ValidateReferencedTask();
                return _referencedTask.TypeDescription;
            }
        }

        /// <summary>
        /// An XML serialized description of the task reference.
        /// </summary>
        public string Xml
        {
            get
            {
                ValidateReferencedTask();
                // The task's XML gains this reference's attributes, so LoadAttributesFromXml can
                // restore them later.
                string xmlTask          = _referencedTask.Xml;
                xmlTask                 = AddAttributesToXml(xmlTask);
                return xmlTask;
            }
        }

        /// <summary>
        /// Runs the referenced task.  Tasks that want to know which reference started them are handed this reference.
        /// </summary>
        public void Execute()
        {
            ValidateReferencedTask();
            // Inner tasks are handed this reference so they know which reference started them.
            if (_referencedTask is IInnerTask)
            {
                ((IInnerTask)_referencedTask).Execute(this);
            }
            else
            {
                _referencedTask.Execute();
            }
        }
        #endregion

        #region Stuff client doesn't see
        /// <summary>
        /// Sent when the referenced task's visibility has changed.
        /// </summary>
        public event  EventHandler VisibleChanged;

        /// <summary>
        /// Sent when the referenced task's enabled state has  changed.
        /// </summary>
        public event EventHandler EnabledChanged;

        /// <summary>
        /// Sent when the reference has been modified.  Client should never see this.
        /// This is used to communicate with subclasses so that they can update their
        /// data members.
        /// </summary>
        public event EventHandler ReferenceModified;

        /// <summary>
        /// Validates that the specified reference is not <c>null</c>
        /// </summary>
        /// <param name="reference">the reference to check</param>
        /// <param name="argumentName">the name to use when an exception</param>
        private void ValidateNonNullReference(Object reference, string argumentName)
        {
            if (reference == null)
            {
                string message = String.Format(Strings.InvalidArgumentNullFormat, argumentName);
                throw new ArgumentNullException(argumentName, message);
            }
        }

        /// <summary>
        /// Validate that the referenced task is not null or throw an exception.
        /// </summary>
        private void ValidateReferencedTask()
        {
            if (_referencedTask == null)
            {
                string message = Strings.TaskReferenceNotSet;
                throw new InvalidOperationException(message);
            }
        }

        /// <summary>
        /// Task that is being wrapped by this object.
        /// </summary>
        private ITask _referencedTask = null;

        /// <summary>
        /// Each reference gets its own GUID. A ReferenceID attribute in loaded XML replaces it.
        /// </summary>
        private string _id = Guid.NewGuid().ToString();
        /// <summary>
        /// Independent of the referenced task's type.
        /// </summary>
        private TaskType _taskType = TaskType.Generic;
        private TaskNameProvider _nameProvider = null;
        private Object _taggedObject = null;

        public Object Clone()
        {
            ValidateReferencedTask();
            // Returns the referenced task's clone rather than a new reference.
            return _referencedTask.Clone();
        }

        public void LoadAttributesFromXml(string xmlTaskDefinition)
        {
            // The name goes back to following the task unless ReferenceName is present. The ID and
            // flags keep their current values when their attributes are absent.
            _nameProvider = new ReferencedTaskNameProvider(_referencedTask);
            StringReader reader = new StringReader(xmlTaskDefinition);
            XPathDocument document = new XPathDocument(reader);
            XPathNavigator navigator = document.CreateNavigator();
            if (navigator != null)
            {
                XPathNodeIterator nodes;
                // The // search takes the first TaskInfo anywhere in the document.
                nodes = navigator.Select("//TaskInfo/@ReferenceName");
                if (nodes.MoveNext())
                {
                    _nameProvider = new SimpleNameProvider(nodes.Current.Value);
                }
                nodes = navigator.Select("//TaskInfo/@ReferenceID");
                if (nodes.MoveNext())
                {
                    _id = nodes.Current.Value;
                }
                nodes = navigator.Select("//TaskInfo/@IsTopLevelMenuItem");
                if (nodes.MoveNext())
                {
                    // Only "true", in any case, sets the flag; any other value, such as "1",
                    // clears it.
                    IsTopLevelMenuItem = nodes.Current.Value.ToLower() == "true";
                }
                nodes = navigator.Select("//TaskInfo/@IsPrimaryApplication");
                if (nodes.MoveNext())
                {
                    IsPrimaryApplication = nodes.Current.Value.ToLower() == "true";
                }
            }
        }
        #endregion

        #region Stuff subclasses don't see

        /// <summary>
        /// Without a TaskInfo element the task XML comes back unchanged. Appending an attribute
        /// whose name is already present replaces the old one, so repeated calls do not duplicate
        /// attributes.
        /// </summary>
        private string AddAttributesToXml(string taskXml)
        {
            string newXml = taskXml;
            XmlDocument xmlDoc = new System.Xml.XmlDataDocument();
            xmlDoc.LoadXml(taskXml);
            XmlNode taskInfo = xmlDoc.SelectSingleNode("//TaskInfo");

            if (taskInfo != null)
            {
                // This is where the TaskID is set
                XmlAttribute idAttribute = xmlDoc.CreateAttribute("ReferenceID");
                idAttribute.Value = _id;
                taskInfo.Attributes.Append(idAttribute);

                XmlAttribute topLevelAttribute = xmlDoc.CreateAttribute("IsTopLevelMenuItem");
                topLevelAttribute.Value = IsTopLevelMenuItem ? "true" : "false";
                taskInfo.Attributes.Append(topLevelAttribute);

                XmlAttribute primaryAttribute = xmlDoc.CreateAttribute("IsPrimaryApplication");
                primaryAttribute.Value = IsPrimaryApplication ? "true" : "false";
                taskInfo.Attributes.Append(primaryAttribute);

                // ReferenceName is written only for a reference with a name of its own. A
                // reference that follows the task's LongName reloads the same way.
                if (!(_nameProvider is ReferencedTaskNameProvider))
                {
                    // An empty name is not written, so on reload the name follows the task again.
                    if (Name != null && Name.Length > 0)
                    {
                        XmlAttribute nameAttribute = xmlDoc.CreateAttribute("ReferenceName");
                        nameAttribute.Value = Name;
                        taskInfo.Attributes.Append(nameAttribute);
                    }
                }
                newXml = xmlDoc.OuterXml;
            }
            return newXml;
        }

        private void OnVisibleChanged(object sender, EventArgs arguments)
        {
            // Listeners see the reference, not the task, as sender.
            if ( VisibleChanged != null )
            {
                this.VisibleChanged(this,new EventArgs());
            }
        }

        private void OnEnabledChanged(object sender, EventArgs arguments)
        {
            if ( EnabledChanged != null )
            {
                this.EnabledChanged(this,new EventArgs());
            }
        }

        private void OnReferenceModified()
        {
            if ( ReferenceModified != null )
            {
                this.ReferenceModified(this,new EventArgs());
            }
        }
        #endregion
    }
}
