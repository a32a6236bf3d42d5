using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Sage.Messaging;
using Sage.UI.AppShell;
using Sage.UI.WindowsAPI;
using Sage.Configuration;
using Sage.GoldInterop;
using Sage.Diagnostics;

namespace Sage.ApplicationServices.UI.Desktop
{
    /// <summary>
    /// Class Description:
    /// Task class for launching and managing applications that will only have 
    /// one running instance in the task's hosting process.
    /// 
    /// Task Description:
    /// SingleInstanceTask derives from ExternalTaskWrapper and provides some additional
    /// functionality for Solvinor application tasks.  The starting point for the 
    /// additions of this class is the requirement to have a only line application instance
    /// running at any given time.  Solvinor Desktop Client applications support this 
    /// by managing the single application instance within a task manager process.  This 
    /// was done to cache application processes in an effort to improve task startup time.
    /// 
    /// Instances of this type will receive one of three special messages from an application 
    /// task manager process to indicate it should reuse the task manager process to start the 
    /// application.  Otherwise the task will start a new task manager process.  In this 
    /// way any 'Sublime' task can be wrapped in a 'Solvinor Application Host' and have a 
    /// single instance for each 'Solvinor Application Host' instance.
    /// </summary>
    [ComVisible(false)]
    public class SingleInstanceTask : ExternalTaskWrapper
    {


        /// <summary>
        /// Maximum character length for a Solvinor Task ID.
        /// </summary>
        public const int MAX_SOLVINOR_TASK_ID = 50;


        #region Constant fields

        protected static readonly string APPLICATION_ATTRIBUTE = "Application";
        protected static readonly string SOLVINOR_TASK_ID_ATTRIBUTE = "SolvinorTaskID";
        protected static readonly string HAS_HUB_ATTRIBUTE = "HasHub";
        protected static readonly string IS_HOSTED_ATTRIBUTE = "IsHosted";
        protected static readonly string IS_MODAL_ATTRIBUTE = "IsModal";
        protected static readonly string NEED_CONTEXT_HELP_ATTRIBUTE = "NeedContextHelp";
        protected static readonly string NEED_PRINT_ATTRIBUTE = "NeedPrint";
        protected static readonly string TASK_ARGUMENTS_ATTRIBUTE = "TaskArguments";
        protected static readonly string WINDOW_STRATEGY_ATTRIBUTE = "WindowStrategy";
        protected static readonly string APP_ABBREVIATION_ATTRIBUTE = "AppAbbreviation";
        protected static readonly string DESCRIPTION_ATTRIBUTE = "Description";
        protected static readonly string IS_SIZABLE_ATTRIBUTE = "IsSizable";
        protected static readonly string APP_DATA_ELEMENT = "<AppData />";
        protected static readonly string TASK_DATA_ELEMENT = "<TaskData />";
        #endregion Constant fields

        #region Local Constant fields

        //the attribute name used to identify the process caching flag.
        private const string _processCacheAttribute = "CacheProcess";

        //the attribute name used to identify if PassThru algorithm was configured.
        private const string _usePassThruAttribute = "UsePassThru";

        private const string _cacheTimeoutMinutesAttribute = "CacheTimeoutMinutes";
        private const int _cacheTimeOutMinutesDefault = 60;

        //index of 'Solvinor Task' icon in tsTaskMan.exe
        private const int _solvinorTaskIconIndex = 7;

        //default window strategy for this task type
        private const string _defaultWindowStratagy = "WSMDIChild";

        //message format for special message indicating task started successfully
        private const string _taskStartedMessageFormat = "TaskStarted:{0}";

        //message format for special message indicating task failed to start
        private const string _taskFailedToStartMessageFormat = "TaskFailedToStart:{0}";

        //message format for special message indicating task was closed successfully
        //by the user
        private const string _taskCompletedMessageFormat = "TaskCompleted:{0}";

        //message format for special message indicating task was not closed successfully
        //by the user
        private const string _taskNotCompletedMessageFormat = "TaskNotCompleted:{0}";

        #endregion Local Constant fields

        #region Private fields

        private string _solvinorTaskID;
        private bool _hasHub;
        private bool _isHosted = true;
        private bool _isModal;
        private bool _needContextHelp;
        private bool _needPrint;
        private string _taskArguments;
        private string _windowStrategy = _defaultWindowStratagy;
        private string _appAbbreviation;
        private string _description;
        private string _appName;
        private bool _isSizable = true;
        private bool _usePassThru;

        //hwnd of the modal parent window
        private int? _modalWindowHwnd;

        //flag to indicate whether the task process is cached
        private bool _cacheProcess;

        //event used to detect when the spawn is complete
        private AutoResetEvent _mainTaskWindowSetEvent = new AutoResetEvent(false);

        internal readonly SolvinorApplicationTaskTarget _target;

        private int _cacheTimeoutMinutes = _cacheTimeOutMinutesDefault;
        private Sage.UI.AppShell.IUseCounter _useCountManager;

        private IMessageFilter _msgFilter = new MouseAndKeyEventFilter();
        /// <summary>
        /// This limit is in milliseconds and bounds both the polling loop and the blocking wait in
        /// AfterTaskProcessStarted.
        /// </summary>
        private readonly int TASK_STARTUP_LIMIT = 60000;
        #endregion Private fields

        #region Protected methods and properties

        protected enum TaskState
        {
            Uninitialized = 0,
            /// <summary>
            /// The lifecycle moves Uninitialized, then ProcessStarted, TaskStarted, TaskEnded or
            /// ProcessEnding, and back to Uninitialized on exit. TaskTerminationHandler picks its
            /// message from this state.
            /// </summary>
            ProcessStarted = 1,
            TaskStarted = 2,
            TaskEnded = 3,
            ProcessEnding = 4,
        }

        protected Sage.UI.AppShell.IUseCounter UseCountManager
        {
            get
            {
                // The counter is created lazily on first use, so it reflects UsePassThru and
                // AppAbbreviation as loaded from XML. Later changes to either have no effect once
                // the counter exists.
                if (_useCountManager == null)
                {
                    if (_usePassThru)
                        _useCountManager = AccountingUseCountManagerFactory.CreatePassThru();
                    else
                       _useCountManager = AccountingUseCountManagerFactory.Create(AppAbbreviation);
                }
                return _useCountManager;
            }
        }

        /// <summary>
        /// Get the event object used to determine when the single task instance
        /// is ready to be displayed
        /// </summary>
        public AutoResetEvent MainTaskWindowSetEvent
        {
            get { return _mainTaskWindowSetEvent; }
        }

        /// <summary>
        /// Accessor for the internal message filter
        /// </summary>
        protected IMessageFilter TheMessageFilter
        {
            get { return _msgFilter; }
        }
        private TaskState _taskState = TaskState.Uninitialized;
        protected TaskState TheTaskState
        {
            get { return _taskState; }
            set { _taskState = value; }
        }

        private System.Diagnostics.Process _currentProcess;
        protected System.Diagnostics.Process CurrentProcess
        {
            get { return _currentProcess; }
            set { _currentProcess = value; }
        }

        #endregion Protected methods and properties

        #region Public methods and properties

        [DllImport("USER32.DLL")]
        public static extern bool SetForegroundWindow(int hWnd);
        /// <summary>
        /// the Solvinor task ID for instances of this type of task
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public string SolvinorTaskID
        {
            get { return _solvinorTaskID; }
            set 
            {
                // Null or empty is rejected, and so is anything longer than 50 characters. Exactly
                // 50 is allowed.
                if ((value == null) || (value.Length == 0))
                {
                    Thrower.LogAndThrow(new ArgumentNullException("value", "Empty or null Solvinor task ID"));
                }
                else if (value.Length > MAX_SOLVINOR_TASK_ID)
                {
                    Thrower.LogAndThrow(new ArgumentOutOfRangeException("value", MAX_SOLVINOR_TASK_ID, string.Format("Invalid Solvinor task ID. The maximum length of a Solvinor task ID is {0}", MAX_SOLVINOR_TASK_ID)));
                }
                _solvinorTaskID = value; 
            }
        }

        /// <summary>
        /// flag to indicate if the task has a Solvinor hub
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public bool HasHub
        {
            get { return _hasHub; }
            set{ _hasHub = value; }
        }

        /// <summary>
        /// flag to indicate if the task wrapped Solvinor application is hosted
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public bool IsHosted
        {
            get { return _isHosted; }
            set { _isHosted = value; }
        }

        /// <summary>
        /// The application's 2-char abbreviation (e.g. "AR" for Receivables)
        /// </summary>
        public string AppAbbreviation
        {
            get { return _appAbbreviation; }
            set { _appAbbreviation = value; }
        }

        /// <summary>
        /// The tool tip name of the application, e.g. " Accounts Receivable "
        /// </summary>
        public string ApplicationName
        {
            get
            {
                // The name is resolved once and cached. A null abbreviation, or no installed
                // application matching it, leaves the result null and the lookup runs again on the
                // next call.
                if ((_appName == null) && (_appAbbreviation != null))
                {
                    string abbrev = _appAbbreviation;
                    // A trailing "_d" or "_D" is stripped before matching, so for example "AR_d"
                    // is looked up as "AR".
                    if (abbrev.EndsWith("_d") || abbrev.EndsWith("_D"))
                    {
                        abbrev = abbrev.Remove(abbrev.Length - 2, 2);
                    }

                    // See if it is TN (Solvinor Main) first.
                    if (String.Compare(abbrev, "TN", true) == 0)
                    {
                        _appName = "Solvinor Main";
                        return _appName;
                    }

                    // Use the application's InstalledApplications class to
                    // retrieve the list of TSX applications installed
                    tsxInstalledApps tsxInst = new tsxInstalledApps();
                    foreach (tsxInstalledApps.tsInstalledAppInfo inst in tsxInst.GetApplicationInfo())
                    {
                        if (String.Compare(abbrev, inst.Abbreviation, true) == 0)
                        {
                            _appName = inst.DisplayName;
                            break;
                        }
                    } // end for each app
                } // end if

                return _appName;
            }
        }

        /// <summary>
        /// the windows handle of the modal parent window
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public int? ModalWindowHwnd
        {
            get { return _modalWindowHwnd; }
            set { _modalWindowHwnd = value; }
        }

        /// <summary>
        /// flag to indicate whether the task is modal with respect to its
        /// parent task instance
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public bool IsModal
        {
            get { return _isModal; }
            set { _isModal = value; }
        }

        /// <summary>
        /// flag to indicate whether context help is available 
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public bool NeedContextHelp
        {
            get { return _needContextHelp; }
            set { _needContextHelp = value; }
        }

        /// <summary>
        /// flag to indicate whether the client app need print
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public bool NeedPrint
        {
            get { return _needPrint; }
            set { _needPrint = value; }
        }

        /// <summary>
        /// arguments to pass to the host process on startup.
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public string TaskArguments
        {
            get { return _taskArguments; }
            set { _taskArguments = value; }
        }

        /// <summary>
        /// the details window text that is displayed in the task manager for 
        /// all task instances of this type
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// flag to indicate whether the task window may be sized by the user
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public bool IsSizable
        {
            get { return _isSizable; }
            set { _isSizable = value; }
        }

        /// <summary>
        /// the task window strategy
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        public string WindowStrategy
        {
            get { return _windowStrategy; }
            set { _windowStrategy = value; }
        }
        #endregion Public methods and properties

        #region Internal methods and properties

        /// <summary>
        /// flag to indicate whether the task instances should be cached
        /// <remarks>Read/Write property.</remarks>
        /// </summary>
        internal bool CacheProcess
        {
            get { return _cacheProcess; }
            set { _cacheProcess = value; }
        }


        internal SolvinorApplicationTaskTarget MessageTarget
        {
            get { return _target; }
        }
        #endregion Internal methods and properties

        #region constructors

        /// <summary>
        /// Construct and initialize a SingleInstanceTask object, callable via ClassFactory
        /// </summary>
        public SingleInstanceTask()
        {
            // The constructor sets the base icon index, and SetWindowStrategy may later replace
            // it.
            _iconIndex = _solvinorTaskIconIndex;
            _target = new SolvinorApplicationTaskTarget(this);
        }

        #endregion constructors

        #region Protected methods and properties

        /// <summary>
        /// Get the canonical task type description
        /// </summary>
        /// <returns></returns>
        protected override String GetTypeDescription()
        {
            string description = Description;

            //if the description is empty use the default
            if ((description == null) || (description.Length == 0))
            {
                // When a task ID is set, "Solvinor Task" replaces the "Application" wording. An
                // explicit Description always overrides both.
                description = String.Format("Solvinor Application: {0}", LongName);
                //if the task id is specified use the task default instead.
                if ((_solvinorTaskID != null) && (_solvinorTaskID.Length > 0))
                {
                    description = string.Format("Solvinor Task: {0}", LongName);
                }
            }
            return description;
        }

        /// <summary>
        /// Initialize required instance members from an XML description node
        /// </summary>
        protected override void LoadFromXml(XmlNode taskNode)
        {
            //call the base class to load common data
            base.LoadFromXml(taskNode);

            // The task ID is read first and throws if it is missing, so a description without it
            // aborts loading before any other attribute is applied.
            SetSolvinorTaskID(taskNode);
            // The abbreviation falls back to a lookup by base.Process, so base.LoadFromXml must
            // have run before this call.
            SetAppAbbreviation(taskNode);
            SetHasHub(taskNode);
            SetIsHosted(taskNode);
            SetIsModal(taskNode);
            SetNeedContextHelp(taskNode);
            SetNeedPrint(taskNode);
            SetTaskArguments(taskNode);
            SetWindowStrategy(taskNode);
            SetDescription(taskNode);
            SetIsSizable(taskNode);
            SetProcessCacheFlag(taskNode);
            SetCacheTimeOutMinutes(taskNode);
            SetUsePassThruFlag(taskNode);

            //only register for messages once
            if (_bMessagingInitialized == false)
            {
                MessageTarget.RegisterForMessages(_appshell);
                _bMessagingInitialized = true;
            }
        }

        /// <summary>
        /// Fill in attribute values in an XML-encoded task description
        /// under the 'TaskInfo' node.
        /// </summary>
        /// <param name="taskDocument">
        /// the XML document containing all the rest of the task info
        /// </param>
        /// <param name="taskInfoElement">
        /// an XML element where the additional attributes are added
        /// </param>
        protected override void WriteTaskInfoAttributes(XmlDocument taskDocument, XmlElement taskInfoElement)
        {
            //call the base class to write generic required attributes
            base.WriteTaskInfoAttributes(taskDocument, taskInfoElement);

            //add attributes unique to this task class
            taskInfoElement.Attributes.Append(GetSolvinorTaskID(taskDocument));
            taskInfoElement.Attributes.Append(GetAppAbbreviation(taskDocument));
            taskInfoElement.Attributes.Append(GetHasHub(taskDocument));
            taskInfoElement.Attributes.Append(GetIsHosted(taskDocument));
            taskInfoElement.Attributes.Append(GetIsModal(taskDocument));
            taskInfoElement.Attributes.Append(GetNeedContextHelp(taskDocument));
            taskInfoElement.Attributes.Append(GetNeedPrint(taskDocument));
            taskInfoElement.Attributes.Append(GetTaskArguments(taskDocument));
            taskInfoElement.Attributes.Append(GetWindowStrategy(taskDocument));
            taskInfoElement.Attributes.Append(GetDescription(taskDocument));
            taskInfoElement.Attributes.Append(GetIsSizable(taskDocument));
            taskInfoElement.Attributes.Append(GetProcessCacheFlag(taskDocument));
            taskInfoElement.Attributes.Append(GetCacheTimeOutMinutes(taskDocument));
            taskInfoElement.Attributes.Append(GetUsePassThruFlag(taskDocument));
        }

        private void SetReportIcons()
        {
            if (_appshell.ImageManager != null)
            {

                _iconIndex = _appshell.ImageManager.IndexOfIcon("Report");
                _disabledIconIndex = _appshell.ImageManager.IndexOfIcon("ReportDim");
            }
        }

        private void SetInquiryIcons()
        {
            if (_appshell.ImageManager != null)
            {
                _iconIndex = _appshell.ImageManager.IndexOfIcon("Inquiry");
                _disabledIconIndex = _appshell.ImageManager.IndexOfIcon("InquiryDim");
            }
        }

        /// <summary>
        /// Bring the required window to the top of the Z order
        /// </summary>
        protected void BringSolvinorTaskWindowToFront(IntPtr handle)
        {
            Win32Window win = new Win32Window(handle);

            //bring the window to the top of the z-order for its thread
            win.SetForegroundWindow();

            //restore the window if it is minimized
            if (win.Minimized)
            {
                win.ShowWindow(Win32Const.SW_RESTORE);
            }

            //find the first top-level window for the application if the
            //window is not visible
            if (!win.IsWindowVisible())
            {
                // If the given window is hidden, the first visible window on the same thread is
                // used instead; if none is visible, the original window is kept.
                ArrayList windowList = Win32Window.GetThreadWindows(win.ThreadId);
                foreach (Win32Window w in windowList)
                {
                    if (w.IsWindowVisible())
                    {
                        win = w;
                        break;
                    }
                }

                //attach this thread to the hosted window and make it
                //the active window
                win.AttachThreadInput(base.AppShellWindow.ThreadId);
                win.SetActiveWindow();
                win.DetachThreadInput(base.AppShellWindow.ThreadId);
            }
        }

        /// <summary>
        /// Implements base class ExecuteTask for SingleInstanceTask class-specific
        /// element.
        /// </summary>
        protected override void ExecuteTask(ITaskReference outerTask)
        {
            VerboseTrace.WriteLine(this, "ExecuteTask where TaskID = {0} and outerTask.Name = {1}",
                ID, outerTask != null ? outerTask.Name.ToString() : "null");

            //attempt to start the Solvinor application via its task manager
            ITaskInstance[] instances = ActiveTaskRegistry.RunningTaskInstances(ID);
            // Exactly one running instance means the task is already open, so it is only brought
            // to the front. No seat is taken and nothing is spawned.
            if ((instances != null) && (instances.Length == 1))
            {
                //we have an instance already so just bring the Solvinor application
                //task window to the top of the z-order for its thread
                BringSolvinorTaskWindowToFront(instances[0].WindowHandle);
                return;
            }
            else if (CanTaskExecute())
            {
                SpawnNewTaskInstance();
            }
        }

        /// <summary>
        /// Spawns the new Solvinor application Task Manager instance via the spawner service
        /// </summary>
        protected override void SpawnNewTaskInstance()
        {
            VerboseTrace.WriteLine(this, "SpawnNewTaskInstance");
            bool reusing = false;

            // Increment the Use Count of the application
            if (UseCountManager.Increment())
            {
                TheTaskState = TaskState.ProcessStarted;

                if (IsModal)
                {
                    // For a modal task the shell window is disabled here and re-enabled in
                    // TaskTerminationHandler once no modal instance remains.
                    base.AppShellWindow.EnableWindow(false);
                }

                // The event is cleared before starting or reusing, so a set left over from an
                // earlier run cannot end the startup wait early.
                _mainTaskWindowSetEvent.Reset();
                if (CacheProcess)
                {
                    // A cached process is looked up by ApplicationName, so tasks whose names
                    // resolve to the same application share one process. A null result falls
                    // through to a fresh spawn.
                    Process taskManagerProcess = ProcessHelper.GetProcessForApp(ApplicationName);
                    if (taskManagerProcess != null)
                    {
                        reusing = true;
                        // The reuse path calls the same before/after hooks as a fresh spawn, so
                        // the message filter, process registration and startup wait happen in both
                        // cases.
                        BeforeTaskProcessStarted(taskManagerProcess);
                        //post task message to cached application.
                        MessageTarget.SendReuseTaskMessage(taskManagerProcess);
                        AfterTaskProcessStarted(CurrentProcess);
                    }
                }

                if (!reusing)
                {
                    base.SpawnNewTaskInstance();
                }
                
               
            }
            else   // Increment failed so error to user that there are no licenses available.
            {
                int maxCountAllowed = UseCountManager.MaxCount;
                string caption = ApplicationName;
                // The count chooses the plural form, for example 1 gives "1 user" and 3 gives "3
                // users".
                string message = string.Format("This application is licensed for {0} user{1}. Currently all licenses are being used.\nNo additional operators can access the software at this time. Try again later or call your solution provider to allow additional operators access.", maxCountAllowed, (maxCountAllowed > 1) ? "s" : "");
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // OnTaskFailedToStart sets the same state and also posts the failure message on
                // the board.
                TheTaskState = TaskState.Uninitialized;
                OnTaskFailedToStart();
            }
        }

        /// <summary>
        /// Do anything extra that is needed before the task manager process is started.
        /// </summary>
        /// <param name="taskProcess"></param>
        protected override void BeforeTaskProcessStarted(Process taskProcess)
        {
            VerboseTrace.WriteLine(this, "BeforeTaskProcessStarted");
            //add the message filter for this task before the task manager process
            //is started
            Application.AddMessageFilter(TheMessageFilter);

            //store off reference to the current process.
            CurrentProcess = taskProcess;

            //store all the required data for cached applications.
            if (CacheProcess == true)
            {
                //needs to add the new Process to the hash with mapping of target and caching key.
                ProcessHelper.AddProcessAndTargetForApp(ApplicationName, taskProcess, MessageTarget);
            }
        }

        /// <summary>
        /// custom event handler for the task manager's Exited event -
        /// this supplements the base class's TaskTerminationHandler 
        /// with code that removes the current process from the active
        /// task registry
        /// 
        /// invoked when the spawned child process exits - this supports the
        /// 'backward compatibility' for the tsApp applications. Note that this method
        /// runs on the UI thread.
        /// </summary>
        /// <param name="sender">Process object reference</param> 
        /// <param name="e">additional arguments</param>
        protected override void TaskTerminationHandler(Object sender, EventArgs e)
        {
            VerboseTrace.WriteLine(this, "TaskTerminationHandler");
            //the task instance has terminated so update the application use count
            if (CacheProcess == true)
            {
                //don't need to modify used count if the user closed the app using 
                //ESC or SHIFT|ESC key directly (without selecting close button from 
                //dialog). Note that we will still need to decrement the use count even
                //if the task is stored, but in a different manner (not explained here).
                if ((TheTaskState != TaskState.TaskEnded) &&
                    (TheTaskState != TaskState.ProcessEnding))
                {
                    //decrement the license count as an Application Data Cache is returned to 
                    //an unloaded (zero instances) state...
                    UseCountManager.Decrement();
                }
            }
            else
            {
                // Without caching, every process exit releases exactly the one seat taken by
                // Increment in SpawnNewTaskInstance.
                UseCountManager.Decrement();
            }
            //notify the task so it doesn't hang around too long...
            _mainTaskWindowSetEvent.Set();

            //remove the current Process instance from the registry
            Process proc = (Process)sender;

            //a race condition exists with the exit of cached application tasks.
            //and the registration of an new open task. Risk is that the running
            //instance count will be ZERO
            //        
            lock (ActiveTaskRegistry)
            {
                ActiveTaskRegistry.Unregister(this, proc.Id);
            }
            //If no more modal tasks are running then enable parent app window
            if (ActiveTaskRegistry.ModalTaskInstances().Length == 0)
            {
                Win32Window win = new Win32Window((IntPtr)_appshell.WindowHandle);

                if (!win.IsWindowEnabled())
                {
                    win.EnableWindow(true);
                }
            }

            // The state at exit decides the report. TaskStarted means the process died with the
            // task open, and ProcessStarted means it died before the task ever started. Ended or
            // ending states have already sent their message.
            switch (TheTaskState)
            {
                case TaskState.TaskStarted:
                    SendTaskNotCompletedMessage();
                    break;

                case TaskState.ProcessStarted:
                    SendTaskFailedToStartMessage();
                    break;

                case TaskState.TaskEnded:
                    break;

                case TaskState.ProcessEnding:
                    break;
            }
            // The state is reset before the base handler runs, so a later start begins from
            // Uninitialized.
            TheTaskState = TaskState.Uninitialized;

            //base class handles common handling
            base.TaskTerminationHandler(sender, e);

        }

        public void DisableMouseAndKeyEventFilter()
        {
            ((MouseAndKeyEventFilter)_msgFilter).DisableFilter = true;
        }
        public void EnableMouseAndKeyEventFilter()
        {
            ((MouseAndKeyEventFilter)_msgFilter).DisableFilter = false;
        }
        public void UnregisterForMessages()
        {
            if (MessageTarget != null)
            {
                MessageTarget.UnRegisterForMessages();
            }
        }
        /// <summary>
        /// Do anything extra that is needed after the task manager process has been started.
        /// </summary>
        /// <param name="taskProcess"></param>
        protected override void AfterTaskProcessStarted(Process taskProcess)
        {
            VerboseTrace.WriteLine(this, "AfterTaskProcessStarted");
            try
            {
                DateTime startTime = DateTime.Now;
                DateTime currTime = DateTime.Now;
                bool timedOut = false;

                VerboseTrace.WriteLine(this, "***before call to WaitOne");

                // Wait for main task window to appear or either the Modal Window to appear, or 60 seconds to elapse
                // waiting for MainTaskWindow to startup a little bit at a time so as not to block UI thread
                bool reuseTaskWindow = false;
                // WaitOne returns true once the event is set, so this loop ends as soon as the
                // main task window is reported. Each pass waits 50 ms (the value of
                // MAX_SOLVINOR_TASK_ID) and then pumps messages, so the UI stays responsive.
                // While ModalWindowHwnd is non-null, the 60000 ms limit does not end the loop, and
                // only the event can stop it.
                while ((((currTime - startTime).Ticks / TimeSpan.TicksPerMillisecond) < TASK_STARTUP_LIMIT || ModalWindowHwnd != null) && !timedOut)
                {
                    timedOut = MainTaskWindowSetEvent.WaitOne(MAX_SOLVINOR_TASK_ID, false);
                    //try to break the handling when the modal window is not shown below after waiting for the main window to show.
                    if (ModalWindowHwnd != null) reuseTaskWindow = true;
                    Application.DoEvents();
                    currTime = DateTime.Now;
                }

                VerboseTrace.WriteLine(this, "###after call to WaitOne");

                // Now block UI thread for the remaining waiting time
                if (!timedOut && reuseTaskWindow)
                {
                    timedOut = MainTaskWindowSetEvent.WaitOne(TASK_STARTUP_LIMIT, false);
                    Application.DoEvents();
                }

                Win32Window taskWindowHwnd = this.GetTaskInstanceWindow(taskProcess.Id);
                // The window is positioned and activated only when the event was set and the
                // registry holds a window for this process. A null handle means the task never
                // registered a window, so nothing is brought forward.
                if (timedOut && !taskWindowHwnd.IsNull)
                {
                    //not cached or cached but not AP process.
                    //AP processes behave similar to regular 16 bit app.
                    String processName = taskProcess.ProcessName.ToLower();
                    // When processes are cached, a process whose name starts with "pj" is not
                    // moved in the Z-order; only its topmost window is activated below.
                    if (!CacheProcess || !processName.StartsWith("pj"))
                    {
                        //bring the task window to the top of the Z-order
                        taskWindowHwnd.SetWindowPos(IntPtr.Zero, 0, 0, 0, 0, Win32Const.SWP_NOMOVE | Win32Const.SWP_NOSIZE);
                    }

                    //attach this thread to the Solvinor task window
                    int appShellThreadId = this.AppShellWindow.ThreadId;

                    //get the top most window
                    Win32Window topMost = this.GetTopmostTaskWindow(taskWindowHwnd);
                    // SetActiveWindow only works for a window whose thread shares input with the
                    // caller. Input is attached to the shell thread first and detached right
                    // after, so the two queues stay joined only briefly.
                    bool attached = topMost.AttachThreadInput(appShellThreadId);

                    //bring the main Solvinor task window to the top of the Z-order
                    topMost.SetActiveWindow();

                    //detach the input queue as we're done with it
                    topMost.DetachThreadInput(appShellThreadId);
                }
            }
            catch (InvalidOperationException)
            {
                // when running EXCEL.tsx or eDocuments.tsx if 3 clicks are 
                // done quickly before the application has finished loading, don't 
                // display the error message.

                if (IsModal)
                {
                    base.AppShellWindow.EnableWindow(true);
                }
            }
            finally
            {
                //remove the message filter as we are done with it
                Application.RemoveMessageFilter(TheMessageFilter);

                //allow Windows to process all pending messages.
                Application.DoEvents();
            }
        }

        private Win32Window GetTaskInstanceWindow(int processId)
        {
            IntPtr windowHandle = IntPtr.Zero;

            ITaskInstance instance = ActiveTaskRegistry.Find(processId);
            if (instance != null)
            {
                windowHandle = instance.WindowHandle;
            }
            return new Win32Window(windowHandle);
        }


        private Win32Window GetTopmostTaskWindow(Win32Window inWindow)
        {
            // If another window of the same process already holds the foreground, that window is
            // used. Otherwise the window's top child is used, and a null result falls back to the
            // window passed in.
            Win32Window topMostWindow = (
                Win32Window.ForegroundWindow.Handle != inWindow.Handle &&
                Win32Window.ForegroundWindow.ProcessId == inWindow.ProcessId
                ) ?
                Win32Window.ForegroundWindow :
                inWindow.GetTopWindow();
            return topMostWindow.IsNull ? inWindow : topMostWindow;
        }

        /// <summary>
        /// Create the array of command line args to pass to the spawner service
        /// containing information required for hosting the task.
        /// </summary>
        /// <returns>a string containing the commandline arguments to be used to 
        /// start the task</returns>
        protected override string CreateTaskInstanceCommandLineArgs()
        {
            VerboseTrace.WriteLine(this, "CreateTaskInstanceCommandLineArgs where SolvinorTaskID = {0}",
                SolvinorTaskID != null ? SolvinorTaskID.ToString() : "null");

            // Check if the task ID was assigned
            if (SolvinorTaskID == null || SolvinorTaskID.Length == 0)
            {
                Thrower.LogAndThrow(new InvalidOperationException("Empty or null Solvinor Task ID"));
            }
            // The format gives, for example, shell ID "S1" and task ID "T9" as "DESKTOP S1 T9".
            return String.Format("DESKTOP {0} {1}", _appshell.ID, _ID);
        }

        /// <summary>
        /// Creates the <tt>ProcessStartInfo</tt> instance to launch
        /// an instance of the task type.
        /// </summary>
        /// <returns>a ProcessStartInfo instance containing 
        /// process startup options</returns>
        protected override ProcessStartInfo CreateTaskInstanceStartInfo()
        {
            VerboseTrace.WriteLine(this, "CreateTaskInstanceStartInfo");
            ProcessStartInfo taskStartInfo = base.CreateTaskInstanceStartInfo();

            //set current directory of spawned process to the home directory
            taskStartInfo.WorkingDirectory = (string)_appshell.GlobalDataStore.GetData(_appshell.ID +
                "DataFolder");
            return taskStartInfo;
        }

        /// <summary>
        /// Verify that the application name for the process is not empty and that arguments are not empty.
        /// </summary>
        /// <returns>True for success or False for failure.</returns>
        protected override bool VerifyApplicationNameAndArgs()
        {
            VerboseTrace.WriteLine(this, "VerifyApplicationNameAndArgs");
            // Both the executable name and the task ID must be non-empty before a spawn is
            // attempted.
            return base.Process != null && base.Process.Length > 0 &&
                   _solvinorTaskID != null && _solvinorTaskID.Length > 0;
        }

        /// <summary>
        /// Override to use target app processes custom attribute.
        /// </summary>
        protected override string ProcessAttributeName
        {
            get { return APPLICATION_ATTRIBUTE; }
        }

        /// <summary>
        /// Set the class member for a Solvinor Task ID from the XML description data
        /// </summary>
        /// <remarks>Throws an ArgumentException object if the xml
        /// node does not have a solvinor task id node</remarks>
        private void SetSolvinorTaskID(XmlNode taskNode)
        {
            if (taskNode.Attributes.GetNamedItem(SOLVINOR_TASK_ID_ATTRIBUTE) == null)
            {
                Thrower.LogAndThrow(new ArgumentException("No 'SolvinorTaskID' node found in task description",
                        "taskDescription"));
            }
            SolvinorTaskID = taskNode.Attributes.GetNamedItem(SOLVINOR_TASK_ID_ATTRIBUTE).Value;
        }

        /// <summary>
        /// Set the class member for application abbreviation from the XML description data
        /// </summary>
        /// <remarks>If the xml node does not have an app abbreviation attribute the
        /// abbreviation is looked up from the process name</remarks>
        private void SetAppAbbreviation(XmlNode taskNode)
        {
            XmlNode abbrev = taskNode.Attributes.GetNamedItem(APP_ABBREVIATION_ATTRIBUTE);
            if (abbrev != null)
            {
                AppAbbreviation = abbrev.Value;
            }
            else // The configuration utility doesn't write AppAbbreviation.
            {
                AppAbbreviation = AppLookup.GetAppAbbreviation(base.Process);
            }
        }

        /// <summary>
        /// Set the class member for a HasHub flag from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data and defaults to false.</remarks>
        private void SetHasHub(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(HAS_HUB_ATTRIBUTE);
            if (node != null)
            {
                HasHub = node.Value == "true";
            }
        }

        /// <summary>
        /// Set the class member for the IsHosted flag from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data and defaults to true.</remarks>
        private void SetIsHosted(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(IS_HOSTED_ATTRIBUTE);
            if (node != null)
            {
                IsHosted = node.Value == "true";
            }
        }

        /// <summary>
        /// Set the class member for the IsModal flag from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data and defaults to false.</remarks>
        private void SetIsModal(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(IS_MODAL_ATTRIBUTE);
            if (node != null)
            {
                IsModal = node.Value == "true";
            }
        }

        /// <summary>
        /// Set the class member for the NeedContextHelp flag from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data and defaults to false.</remarks>
        private void SetNeedContextHelp(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(NEED_CONTEXT_HELP_ATTRIBUTE);
            if (node != null)
            {
                NeedContextHelp = node.Value == "true";
            }
        }

        /// <summary>
        /// Set the class member for the NeedPrint flag from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data and defaults to false.</remarks>
        private void SetNeedPrint(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(NEED_PRINT_ATTRIBUTE);
            if (node != null)
            {
                NeedPrint = node.Value == "true";
            }
        }

        /// <summary>
        /// Set the class member for the TaskArguments string from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data.</remarks>
        private void SetTaskArguments(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(TASK_ARGUMENTS_ATTRIBUTE);
            if (node != null)
            {
                TaskArguments = node.Value;
            }
        }

        /// <summary>
        /// Set the class member for the description from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data.</remarks>
        private void SetDescription(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(DESCRIPTION_ATTRIBUTE);
            if (node != null)
            {
                Description = node.Value;
            }
        }

        /// <summary>
        /// Set the class member for the IsSizable flag from the XML description data
        /// </summary>
        /// <remarks>This flag is optional in the XML description data and defaults to true.</remarks>
        private void SetIsSizable(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(IS_SIZABLE_ATTRIBUTE);
            if (node != null)
            {
                IsSizable = node.Value == "true";
            }
        }

        /// <summary>
        /// Set the class member for the WindowStragtegy from the XML description data
        /// </summary>
        /// <remarks>This attribute is optional and defaults to 'WSMDIChild'.</remarks>
        private void SetWindowStrategy(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(WINDOW_STRATEGY_ATTRIBUTE);
            if (node != null)
            {
                WindowStrategy = node.Value;
                // Report and Inquiry strategies swap the icons, but only when the shell has an
                // image manager. Any other strategy keeps the icon index set in the constructor.
                if (WindowStrategy == "WSReport")
                {
                    SetReportIcons();
                }
                else if (WindowStrategy == "WSInquiry")
                {
                    SetInquiryIcons();
                }
            }
        }

        /// <summary>
        /// Set the class member for the process cache opiton from the XML description data
        /// </summary>
        /// <remarks>This attribute is optional and defaults to 'false'.</remarks>
        private void SetProcessCacheFlag(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(_processCacheAttribute);
            if (node != null)
            {
                if (node.Value != null)
                {
                    // Convert.ToBoolean accepts only "True" or "False" in any case and throws on
                    // other text. The flag readers above treat anything but "true" as false.
                    _cacheProcess = System.Convert.ToBoolean(node.Value);
                }
            }
        }

        /// <summary>
        /// Set the class member for the use pass thru options from the XML description data
        /// </summary>
        /// <remarks>This attribute is optional and defaults to 'false'.</remarks>
        private void SetUsePassThruFlag(XmlNode taskNode)
        {
            XmlNode node = taskNode.Attributes.GetNamedItem(_usePassThruAttribute);
            if (node != null)
            {
                if (node.Value != null)
                {
                    _usePassThru = System.Convert.ToBoolean(node.Value);
                }
            }
        }

        /// <summary>
        /// Set the class member for the cache time out minutes (used for cached applications)
        /// </summary>
        private void SetCacheTimeOutMinutes(XmlNode taskNode)
        {
            VerboseTrace.WriteLine(this, "SetCacheTimeOutMinutes");
            XmlNode node = taskNode.Attributes.GetNamedItem(_cacheTimeoutMinutesAttribute);
            if (node != null)
            {
                if (node.Value != null)
                {
                    // Convert.ToInt32 throws on non-numeric text. If the attribute is absent, the
                    // timeout stays at 60 minutes.
                    _cacheTimeoutMinutes = System.Convert.ToInt32(node.Value);
                    VerboseTrace.WriteLine(this, "_cacheTimeoutMinutes = {0}", _cacheTimeoutMinutes.ToString());
                }
            }
        }

        /// <summary>
        /// Get the xml attribute value for the Solvinor task ID attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetSolvinorTaskID(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(SOLVINOR_TASK_ID_ATTRIBUTE);
            attr.Value = SolvinorTaskID;
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the application abbreviation attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetAppAbbreviation(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(APP_ABBREVIATION_ATTRIBUTE);
            // If the abbreviation is null, the attribute is still written, just without a value
            // set.
            if (AppAbbreviation != null)
            {
                attr.Value = AppAbbreviation;
            }
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the HasHub flag attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetHasHub(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(HAS_HUB_ATTRIBUTE);
            attr.Value = (HasHub ? "true" : "false");
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the IsHosted flag attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetIsHosted(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(IS_HOSTED_ATTRIBUTE);
            attr.Value = (IsHosted ? "true" : "false");
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the IsModal flag attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetIsModal(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(IS_MODAL_ATTRIBUTE);
            attr.Value = (IsModal ? "true" : "false");
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the NeedContextHelp flag attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetNeedContextHelp(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(NEED_CONTEXT_HELP_ATTRIBUTE);
            attr.Value = (NeedContextHelp ? "true" : "false");
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the NeedPrint flag attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetNeedPrint(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(NEED_PRINT_ATTRIBUTE);
            attr.Value = (NeedPrint ? "true" : "false");
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the TaskArguments string attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetTaskArguments(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(TASK_ARGUMENTS_ATTRIBUTE);
            attr.Value = TaskArguments;
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the Description string attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetDescription(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(DESCRIPTION_ATTRIBUTE);
            attr.Value = Description;
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the IsSizable flag attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetIsSizable(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(IS_SIZABLE_ATTRIBUTE);
            attr.Value = (IsSizable ? "true" : "false");
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the WindowStrategy attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetWindowStrategy(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(WINDOW_STRATEGY_ATTRIBUTE);
            attr.Value = WindowStrategy;
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the Process cache option attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetProcessCacheFlag(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(_processCacheAttribute);
            // Convert.ToString writes "True" or "False", which SetProcessCacheFlag reads back with
            // Convert.ToBoolean.
            attr.Value = System.Convert.ToString(_cacheProcess);
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the Cache Process time out option attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetCacheTimeOutMinutes(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(_cacheTimeoutMinutesAttribute);
            attr.Value = System.Convert.ToString(_cacheTimeoutMinutes);
            return attr;
        }

        /// <summary>
        /// Get the xml attribute value for the use pass thru option attribute.
        /// </summary>
        /// <returns>XmlAttribute instance containing the required data.</returns>
        private XmlAttribute GetUsePassThruFlag(XmlDocument taskDocument)
        {
            XmlAttribute attr = taskDocument.CreateAttribute(_usePassThruAttribute);
            attr.Value = System.Convert.ToString(_usePassThru);
            return attr;
        }

        /// <summary>
        /// a notification that the spawn of the a new task instance failed.
        /// </summary>
        /// <param name="taskProcess">Reference to the started process that failed. Valid parameter
        /// only if CacheProcess is false, otherwise this will always be null.</param>
        protected override void TaskProcessFailedToStart(Process taskProcess)
        {
            VerboseTrace.WriteLine(this, "TaskProcessFailedToStart");
            // A failed spawn goes through the same path as a refused licence, so the shell always
            // receives a failure message.
            OnTaskFailedToStart();
        }
        #endregion Protected methods and properties

        #region Internal methods and properties

        internal void OnTaskStarted()
        {
            VerboseTrace.WriteLine(this, "OnTaskStarted");
            TheTaskState = TaskState.TaskStarted;
            SendTaskStartedMessage();
        }

        internal void OnTaskFailedToStart()
        {
            VerboseTrace.WriteLine(this, "OnTaskFailedToStart");
            TheTaskState = TaskState.Uninitialized;
            SendTaskFailedToStartMessage();
        }

        internal void OnTaskClosed()
        {
            VerboseTrace.WriteLine(this, "OnTaskClosed");
            // A completion is reported only if the task had reached TaskStarted; closing from any
            // other state is reported as a failed start.
            if (TheTaskState == TaskState.TaskStarted)
            {
                SendTaskCompletedMessage();
            }
            else
            {
                SendTaskFailedToStartMessage();
            }
            // Cached tasks release their seat here rather than on process exit, because the
            // process stays alive after the task closes.
            if (_cacheProcess)
            {
                UseCountManager.Decrement();
            }
            // TaskEnded tells TaskTerminationHandler that the seat and the message have already
            // been handled.
            TheTaskState = TaskState.TaskEnded;
        }

        internal void OnProcessClosing()
        {
            VerboseTrace.WriteLine(this, "OnProcessClosing");
            // A failure message is sent unless the task already ended normally. ProcessEnding then
            // suppresses any further message and decrement on exit.
            if (TheTaskState != TaskState.TaskEnded)
            {
                SendTaskFailedToStartMessage();
            }

            TheTaskState = TaskState.ProcessEnding;
        }

        #endregion Internal methods and properties

        #region Private methods and properties

        /// <summary>
        /// Sent the special message indicating the task started successfully
        /// </summary>
        private void SendTaskStartedMessage()
        {
            VerboseTrace.WriteLine(this, "SendTaskStartedMessage where ID = {0}", ID.ToString());
            MessageTypeDescriptor mtd = new MessageTypeDescriptor(string.Format(_taskStartedMessageFormat, ID));
            _appshell.LocalMessageBoard.SendMessage(mtd.Xml, null);
        }

        /// <summary>
        /// Sent the special message indicating the task was completed successfully
        /// </summary>
        private void SendTaskCompletedMessage()
        {
            VerboseTrace.WriteLine(this, "SendTaskCompletedMessage where ID = {0}", ID.ToString());
            MessageTypeDescriptor mtd = new MessageTypeDescriptor(string.Format(_taskCompletedMessageFormat, ID));
            _appshell.LocalMessageBoard.SendMessage(mtd.Xml, null);
        }

        /// <summary>
        /// Sent the special message indicating the task failed to start by the user
        /// </summary>
        private void SendTaskFailedToStartMessage()
        {
            VerboseTrace.WriteLine(this, "SendTaskFailedToStartMessage where ID = {0}", ID.ToString());
            MessageTypeDescriptor mtd = new MessageTypeDescriptor(string.Format(_taskFailedToStartMessageFormat, ID));
            _appshell.LocalMessageBoard.SendMessage(mtd.Xml, null);
        }

        /// <summary>
        /// Send the special message indicating the task was not closed successfully
        /// by the user
        /// </summary>
        private void SendTaskNotCompletedMessage()
        {
            VerboseTrace.WriteLine(this, "SendTaskNotCompletedMessage where ID = {0}", ID.ToString());
            MessageTypeDescriptor mtd = new MessageTypeDescriptor(string.Format(_taskNotCompletedMessageFormat, ID));
            _appshell.LocalMessageBoard.SendMessage(mtd.Xml, null);
        }
        #endregion Private methods and properties
    }
}
