using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.XPath;

using Sage.Activation;
using Sage.Business.Reporting;
using Sage.Configuration;
using Sage.Xml;

using Sage.Diagnostics;
using Sage.Messaging;
using Sage.Security.Interfaces;
using Sage.UI.AppShell;

namespace Sage.UI.Desktop
{
    /// <summary>
    ///  An application shell Information Assistant task provider that provides a folder with menu elements. One menu item
    ///  for each installed Information Assistant menu item.  This folder provides user feedback of install status by containing
    ///  an installed statement as well as not containing menu items in the case of no unstalled Information Assistant apps.
    ///  The folder or menu items auto update based on the install status of the information assistant full or runtime.
    /// </summary>
    public class InfoAssistantTaskFolder : TaskFolderBase
    {
        /// <summary>
        /// Initialization happens through the base class, which supplies the XML definition and the
        /// shell before LoadFromXml runs.
        /// </summary>
        public InfoAssistantTaskFolder()
        {
        }
        /// <summary>
        /// This is the broadcast message name that triggers a rebuild of the installed design list.
        /// Senders must use exactly this string.
        /// </summary>
        private readonly string _messageId = "IA.UpdateAppList";
        /// <summary>
        /// LoadFromXml runs again on every refresh. This flag keeps the broadcast handler from
        /// being registered more than once.
        /// </summary>
        private bool _msgHandlerInitialized;
        
        protected override void LoadFromXml()
        {
            XPathNavigator navXml = new XPathDocument(new StringReader(_xmlTaskDefinition)).CreateNavigator();
            XPathNodeIterator iter = navXml.Select("/TaskInfo");
            if (!iter.MoveNext()) 
				throw new ArgumentException(String.Format("No TaskInfo node in the Xml task definition:\n{0}", Xml));
   
            base.Name = XPathHelper.GetRequiredAttribute(iter, "Name");
            // Registration waits until LoadFromXml because _appshell is only available once the
            // base class has been initialized with the shell.
            if (!_msgHandlerInitialized) InitializeMessageHandler();

        }
        
        private void InitializeMessageHandler()
        {
        
            // A missing shell fails here with an exception. ReportTaskFolder instead skips
            // registration when there is no shell.
            ArgumentValidator.ValidateNonNullReference(this._appshell, "appShell", "TaskInfoProviderFolder");
            IMessageTargetDispatchers disp = (IMessageTargetDispatchers)this._appshell;
            IMessageTargetDispatcher dispatcher = disp["BROADCAST"];
            // The handler is bound by its method name as a string. Renaming OnFolderRefresh would
            // break this registration without any compile error.
            dispatcher.RegisterMessageTargetDelegate(_messageId, this, "OnFolderRefresh");
            _msgHandlerInitialized = true;

        }
        /// <summary>
        /// This rereads the folder name from the definition and tells the shell to rebuild the
        /// folder's contents.
        /// </summary>
        private void OnFolderRefresh(string xmlTypeDescriptor, object argument)
        {
			LoadFromXml();
			OnFolderContentsChanged();
        }

        protected override void LoadSubElements()
        {
            // Load the task information providers
            XmlDocument doc = new XmlDocument();
            doc.Load(new StringReader(_xmlTaskDefinition));
            
            // Do not re-initialize
            if (this._subTaskElements != null) throw new System.InvalidOperationException("Double initializing Sub Tasks");
            this._subTaskElements = new TaskElements();

			//load the local xml definition and store in a temp var in order to protect it from
			//change here, see below.
			string xmlTaskDefinition = this._xmlTaskDefinition;

            //load any static sub-elements
            base.LoadSubElementsFromXml();
            
            // LoadSubElementsFromXml may replace _xmlTaskDefinition. Restoring it keeps the
            // DynamicProvider lookup below reading this folder's own definition.
            this._xmlTaskDefinition = xmlTaskDefinition;

            XPathNavigator navXml = new XPathDocument(new StringReader(xmlTaskDefinition)).CreateNavigator();
            XPathNodeIterator iter = navXml.Select("//DynamicProvider");
            if (!iter.MoveNext()) throw new ArgumentException("No Dynamic Provider specified.");

            // The DynamicProvider node names the type to create, and that object must implement
            // IDesignInfoProvider or the cast throws.
            IDesignInfoProvider designInfoProvider = (IDesignInfoProvider)TypeFactory.CreateObject(iter);
            if (designInfoProvider == null)
                throw new NullReferenceException(
                    String.Format("Could not create IDesignInfoProvider from: {0}", this._xmlTaskDefinition));
                		
            // get the installed designs 'false' to exclude the hidden designs
            IAppDesignInfoCollection [] designs = designInfoProvider.InstalledDesigns(false);   
            // Each installed application's design collection becomes its own monitored folder. An
            // empty array leaves only the static sub-elements.
            foreach(IAppDesignInfoCollection coll in designs)
            {
                // create a new task folder with an extra root node
                InfoAssistantMonitorTaskFolder iaRootFolder = 
                    new InfoAssistantMonitorTaskFolder(designInfoProvider,coll);
                // add the new root folder as a sub task
                this._subTaskElements.Add(iaRootFolder);
                // initialize the sub task elements
                iaRootFolder.InitializeFromXml(this._appshell, base.Xml);
            }
        }
    }
    
    /// <summary>
    /// A application shell task folder that monitors the filesystem and provides tasks elements for Information Assistant designs.
    /// </summary>
    public class InfoAssistantMonitorTaskFolder : InqMnuMonitorTaskFolder
    {
        /// <summary>
        /// The provider and design collection are supplied directly, so the provider lookup in the
        /// base LoadFromXml is never needed.
        /// </summary>
        public InfoAssistantMonitorTaskFolder(IDesignInfoProvider provider, IAppDesignInfoCollection appDesign) : base()
        {
            this._provider = provider;
            this._taskAppAbbrev = appDesign.AppAbbrev;
            // Marking the node as "IA" makes FormatTaskArguments prefix arguments with the
            // application abbreviation, and makes CreateLongName add the abbreviation as a path
            // level.
            this._nodeAppAbbrev = "IA";
            base.Name = appDesign.DisplayName;
            this._designInfoCollection = appDesign.DesignInfoCollection;
            // This is forced to true so that LoadSubElements and ResetRootNode always use the
            // supplied design collection.
            this._userFileExists = true;
            // As a non-root node, the base LoadSubElements skips the static XML sub-elements, and
            // this folder's menu items are the designs whose SubMenu is empty.
            this._isRootNode = false;
        }
            
        /// <summary>
        /// Process xml task definition to initialize strings for description and displayname
        /// </summary>
        protected override void LoadFromXml()
        {
            XPathNavigator navXml = new XPathDocument(new StringReader(_xmlTaskDefinition)).CreateNavigator();
            XPathNodeIterator iter = navXml.Select("/TaskInfo");
            if (!iter.MoveNext()) throw new ArgumentException(String.Format("No TaskInfo node in the Xml task definition:\n{0}", Xml));
   
            // Unlike the base class, this override does not read Name. The display name from the
            // design collection, set in the constructor, is kept.
            this._displayName = XPathHelper.GetRequiredAttribute(iter, "DisplayName");
            
            //Formatted string for the description
            XPathNodeIterator iter2 = navXml.Select("//DynamicProvider/TaskElement/TaskInfo/@Description");
            if (iter2.MoveNext())
            {
                this._descriptionFormat = iter2.Current.Value;
            }
            // Process the Folder attribute
            string path = Paths.ResolveUrl(XPathHelper.GetRequiredAttribute(iter, "Folder"));
            // The folder must exist before the watcher is created, otherwise FileSystemWatcher
            // would throw on the path.
            if (!Directory.Exists(path))
                throw new ArgumentException(String.Format("The specified folder does not exist in the Xml definition:\n{0}", Xml));
            // The watcher is always started here, because _designInfoCollection was set in the
            // constructor and InitializeWatcher reads its file name.
            InitializeWatcher(path);
        }

    }
    
    /// <summary>
    /// A application shell task folder that monitors the filesystem and provides tasks elements for Information Assistant designs.
    /// </summary>
    public class InqMnuMonitorTaskFolder : FileSystemFolderBase
    {
        /// <summary>
        /// This is a composite format string whose {0} receives the long name. It stays null when
        /// the template has no Description attribute.
        /// </summary>
        protected string _descriptionFormat;
        /// <summary>
        /// _nodeAppAbbrev comes from the definition. _taskAppAbbrev is the application whose
        /// designs are listed. When the two differ, the long name gains an extra level.
        /// </summary>
        protected string _nodeAppAbbrev;
        protected string _taskAppAbbrev;
        protected string _displayName;
        protected bool _userFileExists;
        protected IDesignInfoCollection _designInfoCollection;
        protected IDesignInfoProvider _provider;
        /// <summary>
        /// This collection is shared by reference with every sub-folder created from this one, so
        /// each sub menu name produces only one folder across the tree.
        /// </summary>
        protected StringCollection _subMenusProcessed;
        private FileSystemEventDamper _fsEventDamper;
        protected string _subMenu = String.Empty;
        protected bool _isRootNode = true;
        /// <summary>
        /// The damping window is in milliseconds and is passed to FileSystemEventDamper as the
        /// timer period.
        /// </summary>
        private readonly int FS_EVENT_INTERVAL = 1000;

        public InqMnuMonitorTaskFolder() : base()
        {
            this._subMenusProcessed = new StringCollection();
            this._fsEventDamper = new FileSystemEventDamper(FS_EVENT_INTERVAL, new FileSystemEventHandler(OnFolderChangesHandler));
        }
        /// <summary>
        /// This constructor builds a sub menu folder. It reuses the parent's design collection and
        /// processed list instead of reading a provider.
        /// </summary>
        protected InqMnuMonitorTaskFolder(string subMenu, IDesignInfoCollection coll, StringCollection subMenusProcessed, bool userFileExists, string taskAppAbbrev) : base()
        {
            this._subMenu = subMenu;
            this._designInfoCollection = coll;
            this._subMenusProcessed = subMenusProcessed;
            this._isRootNode = false;
            this._userFileExists = userFileExists;
            this._taskAppAbbrev = taskAppAbbrev;
            this._fsEventDamper = new FileSystemEventDamper(FS_EVENT_INTERVAL, new FileSystemEventHandler(OnFolderChangesHandler));
        }
        
        /// <summary>
        /// Provide the template xml information for the task elements (InqTask)
        /// </summary>
        protected string TaskTemplateNodeXml
        {
            get
            {
                XmlDocument xmlFull = new XmlDocument();
                xmlFull.Load(new StringReader(_xmlTaskDefinition));
                // The template is reparsed on every access, so each task starts from an unmodified
                // copy of the TaskElement node.
                XmlNode node = xmlFull.SelectSingleNode("//DynamicProvider/TaskElement");
                if (node == null)
                    throw new ArgumentException(String.Format("No DynamicProvider/TaskElement template sub-node in the Xml task definition\n{0}", Xml));
                // pass back the outer xml string
                return node.OuterXml;
            }
        }

        /// <summary>
        /// Process xml task definition to initialize strings for description and displayname, call methods
        /// to process file path and other files national resource files if the UserDesign.xml exists
        /// </summary>
        protected override void LoadFromXml()
        {
            XPathNavigator navXml = new XPathDocument(new StringReader(_xmlTaskDefinition)).CreateNavigator();
            XPathNodeIterator iter = navXml.Select("/TaskInfo");
            if (!iter.MoveNext()) throw new ArgumentException(String.Format("No TaskInfo node in the Xml task definition:\n{0}", Xml));
   
            this._nodeAppAbbrev = XPathHelper.GetRequiredAttribute(iter, "AppAbbreviation");
            // if the local variable taskAppAbbrev was not set by a paramaterized constructor.
            // need to copy the InqMnuMonitorTaskFolderNode abbrev to handle the main node we
            // are loading from the configuration file
            if(this._taskAppAbbrev == null) this._taskAppAbbrev = this._nodeAppAbbrev;
            this._displayName = XPathHelper.GetRequiredAttribute(iter, "DisplayName");
            
            
            //Formatted string for the description
            XPathNodeIterator iter2 = navXml.Select("//DynamicProvider/TaskElement/TaskInfo/@Description");
            if (iter2.MoveNext())
            {
                this._descriptionFormat = iter2.Current.Value;
            }
            
            //process node unless this class has been constructed to deal specifically with a subMenu
            if(this._isRootNode)
            {
                // Set the folder name (task element name) - used as the platform static registry name
                base.Name = XPathHelper.GetRequiredAttribute(iter, "Name");
                
                // Process the Folder attribute
                string path = Paths.ResolveUrl(XPathHelper.GetRequiredAttribute(iter, "Folder"));
                if (!Directory.Exists(path))
                    throw new ArgumentException(String.Format("The specified folder does not exist in the Xml definition:\n{0}", Xml));

                // Proccess any other monitoring pieces we can use to dynamically decorate the
                // abstact base class with
                XPathNodeIterator iter3 = iter.Current.Select("DynamicProvider");
                if (!iter3.MoveNext()) 
                    throw new ArgumentException(String.Format("No DynamicProvider sub-node in the Xml task definition\n{0}", Xml));

                this._provider = (IDesignInfoProvider)TypeFactory.CreateObject(iter3);
                if (this._provider == null)
                    throw new NullReferenceException(
                        String.Format("Could not create IDesignInfoProvider from: {0}", this._xmlTaskDefinition));

                // Process the User file
                if(this._provider.UserFileExists(this._taskAppAbbrev))
                {
                    this._userFileExists = true;
                    this._designInfoCollection = this._provider.DesignsFromAppAbbreviation(this._taskAppAbbrev);
                    // The watcher is started after the collection is loaded because
                    // InitializeWatcher takes the watched file name from it.
                    this.InitializeWatcher(path);
                } 
            }
            else
            {
                // since this is a constructed sub menu get its original menu name for its name
                base.Name = this._subMenu;
            }
        }
        
        /// <summary>
        /// Create the watcher for the User xml design file
        /// </summary>
        /// <param name="folder">exe executable path info</param>
        protected override void InitializeWatcher(string folder)
        {
            // Only the design file's name is used as the filter, so only that file in the folder
            // raises events.
            base.CreateWatcher(folder);

            // Make sure we watch the appropriate LastWrite time to detect change
            base.FileSystemWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;

            // Watch for changes in the user design file
            base.FileSystemWatcher.Filter = System.IO.Path.GetFileName(this._designInfoCollection.FileNameAndPath);
            // Created, Deleted and Changed are all routed through the damper, so a
            // delete-and-rewrite by an editor triggers one rebuild instead of several.
            base.FileSystemWatcher.Created += new FileSystemEventHandler(this.OnFolderChanges);
            base.FileSystemWatcher.Deleted += new FileSystemEventHandler(this.OnFolderChanges);
            base.FileSystemWatcher.Changed += new FileSystemEventHandler(this.OnFolderChanges);
            base.FileSystemWatcher.EnableRaisingEvents = true;
        }
        
        /// <summary>
        /// Override the event damper to handle changes in IA files.  Some editors [file-writers] are poorly behaved
        /// and cause an extra event to be raised, create multiple event handlers, but only have a single item in the menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arguments"></param>
        protected override void OnFolderChanges(object sender, FileSystemEventArgs arguments)
        {
            // The damper invokes OnFolderChangesHandler later on a thread-pool timer thread, not
            // on the watcher's thread.
            _fsEventDamper.ProcessEvent(sender, arguments);
        }
        
        /// <summary>
        /// the object that sends us these events is a base class - this is silly but needed to do some stuff within this
        /// object before raising the event.  Explicit implementation doesn't work since declaring the handlers adds
        /// an event to the base class that we then have to 'hide' - which would break the damper anyway.  The external main
        /// event is in the base object, this is the outer object used only for damping -  FS_EVENT_INTERVAL empirically used
        /// it could be raised to tune the test environment (you can still miss events if they take too long).
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arguments"></param>
        private void OnFolderChangesHandler(object sender, FileSystemEventArgs arguments)
        {
            // The design list must be reloaded before the contents-changed notification, so that
            // the rebuild reads the new file.
            ResetRootNode();
            OnFolderContentsChanged();
        }

        /// <summary>
        /// Reset the local list of menu items based on changes to the user.xml
        /// </summary>
        private void ResetRootNode()
        {
            if (this._userFileExists)
            {
                // A new processed list is needed, otherwise sub menus recorded during the previous
                // build would be skipped and their folders would never be recreated.
                this._designInfoCollection = this._provider.DesignsFromAppAbbreviation(this._taskAppAbbrev);
                this._subMenusProcessed = new StringCollection();
            }
        }
        
        /// <summary>
        /// Not used here - was in teh adaptive configuration project.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arguments"></param>
        private void OnTaskVisabilityChanged(object sender, EventArgs arguments)
        {
            // unregister for visibility changed events
            foreach (ITask task in _tasks)
            {
                task.VisibleChanged -= OnTaskVisabilityChanged;
            }
            // clear out the tasks
            _tasks.Clear();
            // notify others of folder contents changed
            OnFolderContentsChanged();
        }

        /// <summary>
        /// Escape the title and prefix it with the application abbreviation for IA nodes
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private string FormatTaskArguments(string title)
        {
            string arguments = XmlStringEscape.Escape(title);
            // For "IA" nodes the task abbreviation is prepended. For example, abbreviation "AR"
            // and title "Aged Items" give "AR - Aged Items".
            if (_nodeAppAbbrev == "IA")
                arguments = String.Format("{0} - {1}", _taskAppAbbrev, arguments);
            return arguments;
        }
        
        /// <summary>
        /// Creat the menu items based on the UserDesign file and custom items in the menu that aren't present in the
        /// UserDesign file.  Configured items are loaded dynamically through the fs monitoring mechanism in the base
        /// class.  We need to load these items since FileSystemFolderBase, which is abstract, only loads statically
        /// compiled items into SubTasksElements
        /// </summary>
        protected override void LoadSubElements()
        {
            // Do not re-initialize
            if (this._subTaskElements != null) throw new System.InvalidOperationException("Double initializing Sub Tasks");
            this._subTaskElements = new TaskElements();

            if (this._isRootNode)
            {
                // store the local xml definition and store in a temp var in order to protect it from
                // alteration see below.  
                string xmlTaskDefinition = this._xmlTaskDefinition;

                //load any static sub-elements from the local xml config provider
                base.LoadSubElementsFromXml();
                this._xmlTaskDefinition = xmlTaskDefinition;
            }

            // iterate designs [same as sub tasks,in this instance 'fixed' subtasks
            // are actually found in the design file, static elements not really supported]
            if (this._userFileExists)
            {
                // Each design either becomes a task at this level, or it opens a sub menu folder
                // the first time its SubMenu name is seen.
                foreach (IDesignInfo item in this._designInfoCollection)
			    {
                    String subMenu = item.SubMenu;
			    	
                    if(subMenu == this._subMenu)
                    {
                        //create old security check stuff
                        string old_securitych = String.Format("{0},{1} - {2}.{3}", this._designInfoCollection.TaskBaseId, this._taskAppAbbrev,  item.Title,
                                                              (this._designInfoCollection.TaskBaseId==5000)?"Inq":"Report");
                        //create new type security check stuff
                        string securitych = String.Format("{0}:{1}:{2}:{3}",this._designInfoCollection.TaskBaseId, this._nodeAppAbbrev, 
                                                          this._taskAppAbbrev, RemoveSpaces(item.Title));

                        //create task short name long name and description
                        string LongName = CreateLongName(item.Title);
                        // String.Format throws when _descriptionFormat is null, so a Description
                        // attribute is required whenever this folder has designs at its level.
                        string description = String.Format(this._descriptionFormat, LongName);
                        
                        // A new writer from a fresh template copy is needed for each task, so
                        // attributes from one design never leak into the next.
                        XmlAttributeWriter formatter = new XmlAttributeWriter(this.TaskTemplateNodeXml);
                        // Create the extended data when available
                        formatter.CreateElement("/TaskElement/TaskInfo", "ExtendedTaskData");
                        formatter.WriteAttribute("//ExtendedTaskData", "App", this._nodeAppAbbrev);
                        formatter.WriteAttribute("//ExtendedTaskData", "SubMenu", item.SubMenu);
                        formatter.WriteAttribute("//ExtendedTaskData", "Title", item.Title);
	
                        // set attribute values based on the needs of this menu element type
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "ShortName", item.Title);
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "LongName", LongName);
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "ID", securitych);
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "Description", description);
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "TaskArguments", FormatTaskArguments(item.Title));
                        formatter.WriteAttribute("//SecurityInfo", "FeatureID", old_securitych);

                        ITask task = base.TaskReferenceFactory.CreateTask(false, formatter.ToString());
                        _subTaskElements.Add(task);
                    }
			    	else if(subMenu != String.Empty && !this._subMenusProcessed.Contains(subMenu))
			    	{
						// found a new subMenu, process it
						this._subMenusProcessed.Add(subMenu);
						
						// The sub folder gets this folder's definition XML through
						// InitializeFromXml and then lists the designs whose SubMenu matches its
						// own.
						InqMnuMonitorTaskFolder subMonitor = 
							new InqMnuMonitorTaskFolder(subMenu, this._designInfoCollection, 
													 this._subMenusProcessed, 
													 this._userFileExists, this._taskAppAbbrev);
						// add the new root folder as a sub task
						this._subTaskElements.Add(subMonitor);
						// initialize the sub task elements
						subMonitor.InitializeFromXml(this._appshell, base.Xml);
			    	} 
                }
			}
        }
        
        /// <summary>
        /// get the long name
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private string CreateLongName(string title)
        {
            StringBuilder Ln = new StringBuilder();
            // For example, display name "Inquiries", node "IA", task "AR", sub menu "Sales" and
            // title "Totals" give "Inquiries > AR > Sales > Totals".
            Ln.AppendFormat("{0} > ", this._displayName);	
            if (this._nodeAppAbbrev != this._taskAppAbbrev) Ln.AppendFormat("{0} > ", this._taskAppAbbrev);
            if(this._subMenu != null && this._subMenu != String.Empty) Ln.AppendFormat("{0} > ", this._subMenu);
            Ln.Append(title);
            return Ln.ToString();
        }
        
        /// <summary>
        ///  Need to remove any whitespace and escape the remaining chars
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private string RemoveSpaces(string title)
        {
            // chop out the white space and escape remaining chars
            string[] tasknameSplit = title.Split(' ');
            StringBuilder sb = new StringBuilder();
            foreach(string item in tasknameSplit) sb.Append(item);

            return XmlStringEscape.Escape(sb.ToString());
        }   
    }
    
    /// <summary>
    /// A task folder that handles an installation which has been modified to
    /// ensure that report 'design time specifications persist across upgrade.   In
    /// that design the specification is saved in a folder that contains the current
    /// version.  When an install requires a folder on disk with the old
    /// name a new folder is created and the menus NEED to be querried for
    /// in this new folder.  This mean that the IA menu items are updated, very
    /// irritating, but less than sitting down in the upgrade install and watching it and saving
    /// your specifications manually across the upgrade.  The events [MsgQ] update the tree
    /// manually in the process to ensure that the current core is visible, but IA always adds what it finds.  
    /// </summary>
    public class ReportTaskFolder : TaskFolderBase
    {
        #region Fields

        protected string _descriptionFormat;
        protected string _nodeAppAbbrev;
        protected string _taskAppAbbrev;
        protected string _displayName;
        protected bool _hasReportElements;
        protected IReportElementInfoCollection _reportInfoCollection;
        protected IReportInfoProvider _provider;
        protected string _title;
        protected StringCollection _subMenusProcessed;
        private bool _msgHandlerInitialized;
        protected string _subMenu = String.Empty;
        protected bool _isRootNode = true;
        /// <summary>
        /// This is the broadcast message name that makes the report menu reload. Senders must use
        /// exactly this string.
        /// </summary>
        protected readonly string RptMnuChange = "ReportMenuChange";

        #endregion

        #region Constructors

        public ReportTaskFolder()
        {
            // The root folder's sub menu is "Reports", so report elements whose SubMenu is exactly
            // "Reports" appear at the top level.
            this._subMenu = "Reports";
            this._subMenusProcessed = new StringCollection();
        }
        /// <summary>
        /// This constructor builds a sub folder. It copies the definition and shell directly,
        /// because it is added as a sub-element without calling InitializeFromXml.
        /// </summary>
        public ReportTaskFolder(string subMenu, IReportElementInfoCollection reportInfoCollection,
                StringCollection subMenusProcessed, bool hasReportElements, string taskAppAbbrev, string title, string xmlTaskDefinition, IAppShell appshell) : base()
        {

            this._subMenu = subMenu;
            this._reportInfoCollection = reportInfoCollection;
            this._subMenusProcessed = subMenusProcessed;
            this._hasReportElements = hasReportElements;
            this._taskAppAbbrev = taskAppAbbrev;
            this._isRootNode = false;
            this._title = title;
            // The title is the last path segment. For example, "Sales" for the sub menu
            // "Reports\Sales".
            this._name = title;
            this._xmlTaskDefinition = xmlTaskDefinition;
            this._appshell = appshell;


        }

        #endregion
    
        #region Protected Properties

        /// <summary>
        /// Provide the template xml information for the task elements (ReportTask)
        /// </summary>
        protected string TaskTemplateNodeXml
        {
            get
            {
                XmlDocument xmlFull = new XmlDocument();
                xmlFull.Load(new StringReader(_xmlTaskDefinition));
                XmlNode node = xmlFull.SelectSingleNode("//DynamicProvider/TaskElement");
                if (node == null)
                    throw new ArgumentException(
                        String.Format( CultureInfo.CurrentCulture, "No DynamicProvider/TaskElement template sub-node in the Xml task definition\n{0}", Xml));
                // pass back the formated string
                return node.OuterXml;
            }

        }

        #endregion

        #region Protected Methods

        protected override void LoadFromXml()
        {
            // Registration happens before parsing, and happens again on later loads until a shell
            // is available, because the register step is skipped while _appshell is null.
            if (!_msgHandlerInitialized) InitializeMessageHandler();
            XPathNavigator navXml = new XPathDocument(new StringReader(_xmlTaskDefinition)).CreateNavigator();
            XPathNodeIterator iter = navXml.Select("/TaskInfo");

            if (!iter.MoveNext())
            {
                throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "No TaskInfo node in the Xml task definition:\n{0}", Xml));
            }

            this._nodeAppAbbrev = XPathHelper.GetRequiredAttribute(iter, "AppAbbreviation");
            // if the local variable taskAppAbbrev was not set by a paramaterized constructor.
            // need to copy the InqMnuMonitorTaskFolderNode abbrev to handle the main node we
            // are loading from the configuration file.  Even though there is a parameterized
            // constructor, it is not called when the menu is reloaded dyanmically, so this
            // is still needed.
            if (this._taskAppAbbrev == null) this._taskAppAbbrev = this._nodeAppAbbrev;
            this._displayName = XPathHelper.GetRequiredAttribute(iter, "DisplayName");


            //Formatted string for the description
            XPathNodeIterator iter2 = navXml.Select("//DynamicProvider/TaskElement/TaskInfo/@Description");
            if (iter2.MoveNext())
            {
                this._descriptionFormat = iter2.Current.Value;
            }
            if (this._isRootNode)
            {
                // Set the folder name (task element name) - used as the platform static registry name
                base.Name = XPathHelper.GetRequiredAttribute(iter, "Name");

                // Proccess any other monitoring pieces we can use to dynamically decorate the
                // abstact base class with
                XPathNodeIterator iter3 = iter.Current.Select("DynamicProvider");
                if (!iter3.MoveNext())
                {
                    throw new ArgumentException(String.Format(CultureInfo.CurrentCulture, "No DynamicProvider sub-node in the Xml task definition\n{0}", Xml));
                }

                // The DynamicProvider node must create an IReportInfoProvider, otherwise the cast
                // throws.
                this._provider = (IReportInfoProvider)TypeFactory.CreateObject(iter3);
                if (this._provider == null)
                    throw new NullReferenceException(
                        String.Format(CultureInfo.CurrentCulture, "Could not create IReportInfoProvider from: {0}", this._xmlTaskDefinition));

                // Process the User file
                if (this._provider.HasReportElements(this._taskAppAbbrev))
                {
                    this._hasReportElements = true;
                    this._reportInfoCollection = this._provider.GetReportElements(this._taskAppAbbrev);
                }
            }
            else
            {
                // since this is a constructed sub menu get its original menu name for its name
                base.Name = this._title;
            }
        }

        /// <summary>
        /// Reset the local list of menu items based on changes to the user.xml
        /// </summary>
        private void ResetRootNode()
        {
            if (this._hasReportElements)
            {
                this._reportInfoCollection = this._provider.GetReportElements(this._taskAppAbbrev);
                this._subMenusProcessed = new StringCollection();
            }
        }

        /// <summary>
        /// Not used here - was in teh adaptive configuration project.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="arguments"></param>
        private void OnTaskVisabilityChanged(object sender, EventArgs arguments)
        {
            // unregister for visibility changed events
            foreach (ITask task in _tasks)
            {
                task.VisibleChanged -= OnTaskVisabilityChanged;
            }
            // clear out the tasks
            _tasks.Clear();
            // notify others of folder contents changed
            OnFolderContentsChanged();
        }

        /// <summary>
        /// Creat the menu items based on the UserDesign file and custom items in the menu that aren't present in the
        /// UserDesign file.  Configured items are loaded dynamically through the fs monitoring mechanism in the base
        /// class.  We need to load these items since FileSystemFolderBase, which is abstract, only loads statically
        /// compiled items into SubTasksElements
        /// </summary>
        protected override void LoadSubElements()
        {
            // Do not re-initialize
            if (this._subTaskElements != null) throw new System.InvalidOperationException("Double initializing Sub Tasks");
            this._subTaskElements = new TaskElements();

            if (this._isRootNode)
            {
                // store the local xml definition and store in a temp var in order to protect it from
                // alteration see below.  
                string xmlTaskDefinition = this._xmlTaskDefinition;

                //load any static sub-elements from the local xml config provider
                base.LoadSubElementsFromXml();
                // Restoring the definition matters here, because sub folders receive
                // _xmlTaskDefinition and TaskTemplateNodeXml parses it.
                this._xmlTaskDefinition = xmlTaskDefinition;
            }
            // iterate designs [same as sub tasks,in this instance 'fixed' subtasks
            // are actually found in the design file, static elements not really supported]
            if (this._hasReportElements)
            {
                // iterate the report element info collection
                for (int i = 0; i < this._reportInfoCollection.Count(); i++)
                {
                    IReportElementInfo info = this._reportInfoCollection[i];
                    String subMenu = info.SubMenu;

                    // if the submenu of the report element == this report task folders name
                    // add a 'task inq' to the taskelements collection
                    if (subMenu == this._subMenu)
                    {
                        //create old security check
                        string old_securitych = String.Format(
                            CultureInfo.CurrentCulture,
                            "{0},{1} - {2}.Report",
                            0,
                            this._taskAppAbbrev,
                            info.Title);

                        //create new type security check
                        //By adding a new section into the security key the security check works properly with this provider.
                        //This maintains proper backwards functionality with previously created Infromation Assitant Keys
                        string securitych = String.Format(
                            CultureInfo.CurrentCulture,
                            "{0}:{1}:{2}",
                            base.ID,
                            "Report",
                            info.ID);

                        //create task short name long name and description
                        string LongName = CreateLongName(info.Title);
                        // Reports use the long name directly as the description, so no Description
                        // format is needed.
                        string description = LongName;
                        
                        XmlAttributeWriter formatter = new XmlAttributeWriter(this.TaskTemplateNodeXml);
                        // Create the extended data when available
                        formatter.CreateElement("/TaskElement/TaskInfo", "ExtendedTaskData");
                        formatter.WriteAttribute("//ExtendedTaskData", "App", this._taskAppAbbrev );
                        formatter.WriteAttribute("//ExtendedTaskData", "GroupPath", info.SubMenu);
                        formatter.WriteAttribute("//ExtendedTaskData", "Title", info.Title);
                        formatter.WriteAttribute("//ExtendedTaskData", "ReportPath", info.FilePath);
                        formatter.WriteAttribute("//ExtendedTaskData", "Activity", info.ActivityId);
	
                        // set attribute values based on the needs of this menu element type
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "ShortName", info.Title);
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "LongName", LongName);
#pragma warning disable 618
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "ID", securitych);
#pragma warning restore 618
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "Description", description);
                        formatter.WriteAttribute("/TaskElement/TaskInfo", "TaskArguments", FormatTaskArguments(info.Title));
                        formatter.WriteAttribute("//SecurityInfo", "FeatureID", old_securitych);
						// Every report task is marked to reinitialize when it is launched again.
						formatter.WriteAttribute("/TaskElement/TaskInfo", "Reinitialize", Boolean.TrueString);
                        
                        ITask task = base.TaskReferenceFactory.CreateTask(false, formatter.ToString());
                        _subTaskElements.Add(task);
                    }
                    // we have a new subMenu and it will contain reports or further submenus, process it
                    else if (subMenu.IndexOf(this._subMenu + "\\") == 0)
                    {
                        // are we at leaf level in terms of the submenu?  subMenu would be a.\b.\c, 
                        // this submenus name would be b.\c we chop the b off and see if we add this subfolder
                        string subcheck = subMenu.Substring(this._subMenu.Length + 1);
                        int sep = subcheck.IndexOf('\\');
                        if (sep >= 0)
                        {
                            subcheck = subcheck.Substring(0, sep);
                            subMenu = this._subMenu + "\\" + subcheck;
                        }
                        // Checking the shared list stops several reports in the same sub folder
                        // from creating duplicate folders.
                        if (!subcheck.Contains("\\") && !this._subMenusProcessed.Contains(subMenu))
                        {
                            this._subMenusProcessed.Add(subMenu);
                            ReportTaskFolder subfolder = new ReportTaskFolder(subMenu, this._reportInfoCollection,
                                this._subMenusProcessed, this._hasReportElements, this._taskAppAbbrev, subcheck, this._xmlTaskDefinition,
                                this._appshell);
                            // add the new root folder as a sub task
                            this._subTaskElements.Add(subfolder);
                        }
                    }
                }
            }
        }
		
        /// <summary>
        /// Report tasks always get empty task arguments. The launch data is carried in
        /// ExtendedTaskData instead.
        /// </summary>
        private string FormatTaskArguments(string p)
        {
            return "";
        }

        /// <summary>
        /// get the long name of the task the one in the Application Manager.
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private string CreateLongName(string title)
        {
            StringBuilder Ln = new StringBuilder();
            // A sub folder created by the constructor has no display name until its own
            // LoadFromXml runs, so the null check keeps a bare " > " out of the name.
            if (this._displayName != null) Ln.AppendFormat("{0} > ", this._displayName);
            if (this._nodeAppAbbrev != this._taskAppAbbrev) Ln.AppendFormat("{0} > ", this._taskAppAbbrev);
            if (this._subMenu != null && this._subMenu != String.Empty) Ln.AppendFormat("{0} > ", this._subMenu);
            Ln.Append(title);
            return Ln.ToString();
        }

        /// <summary>
        ///  Need to remove any whitespace and escape the remaining chars
        /// </summary>
        /// <param name="title"></param>
        /// <returns></returns>
        private string RemoveSpaces(string title)
        {
            // chop out the white space and escape remaining chars
            string[] tasknameSplit = title.Split(' ');
            StringBuilder sb = new StringBuilder();
            foreach (string item in tasknameSplit) sb.Append(item);

            return XmlStringEscape.Escape(sb.ToString());
        }
        #endregion

        #region Private Methods
        
        private void InitializeMessageHandler()
        {

            if (this._appshell != null)
            {
                IMessageTargetDispatchers disp = (IMessageTargetDispatchers)this._appshell;
                IMessageTargetDispatcher dispatcher = disp["BROADCAST"];
                dispatcher.RegisterMessageTargetDelegate(RptMnuChange, this, "OnReportMenuChange");
                _msgHandlerInitialized = true;
            }
        }


        /// <summary>
        /// Respond to the report menu change broadcast, marshalling to the form's thread when needed.
        /// </summary>
        /// <param name="xmlTypeDescriptor"></param>
        /// <param name="argument"></param>
        private void OnReportMenuChange(String xmlTypeDescriptor, Object argument)
        {
            // Only a Form argument leads to a rebuild. Any other argument, or null, is ignored.
            System.Windows.Forms.Form unknownForm = argument as System.Windows.Forms.Form;

            if (unknownForm != null)
            {
                // If you have to invoke then.....
                if (unknownForm.InvokeRequired)
                {
                    // BeginInvoke queues the rebuild on the form's UI thread without blocking the
                    // broadcasting thread.
                    unknownForm.BeginInvoke(new FolderChangeDelegate(FolderChangeHandler));
                }
                else
                {
                    // do it right now if we don't have to examine
                    FolderChangeHandler();
                }
            }
        }

        /// <summary>
        /// Respond to the IA design change
        /// </summary>
        private void FolderChangeHandler()
        {
            // The processed list is cleared first, so sub folders are recreated when the contents
            // are rebuilt.
            _subMenusProcessed = new StringCollection();
            LoadFromXml();
            OnFolderContentsChanged();
            return;
        }
        #endregion
    
        #region Private Delegates

        private delegate void FolderChangeDelegate();

        #endregion

    }
}
