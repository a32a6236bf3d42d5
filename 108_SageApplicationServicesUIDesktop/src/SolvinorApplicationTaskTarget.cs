/*
 * Connects one single-instance task to the desktop app shell. It registers per-task message
 * handlers on the task's dispatcher, and each handler answers a task process's lifecycle message
 * with an XML success or error response. Init registers the process in the shared active-task
 * registry and returns the task's settings. Window messages attach handles and titles to registry
 * instances and enable or disable the shell window, and close messages unregister instances and
 * restore the shell. When the task caches its process, the process ID outlives the task's windows,
 * and a 60-minute timer, a data-folder change or shell closing asks that process to close.
 * RegisterForMessages must run before any handler or SendReuseTaskMessage, since they use the app
 * shell it stores.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Xml.XPath;
using Sage.Messaging;
using Sage.Presentation.TaskProvider;
using Sage.UI.AppShell;
using Sage.UI.WindowsAPI;
using Sage.Xml;

namespace Sage.ApplicationServices.UI.Desktop
{
    /// <summary>
    /// Hidden from COM even when the assembly is COM-visible.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class SolvinorApplicationTaskTarget
    {
        /// <summary>
        /// Templates are filled by string.Format with Task.ID or a process ID; for example, a task
        /// ID of 7 makes this "Task.Closed:7".
        /// </summary>
        private const string _taskClosedMessage = "Task.Closed:{0}";
        /// <summary>
        /// Received when this task's cached process should be released; it shares its handler with
        /// the shell-wide closing message.
        /// </summary>
        private const string _releaseCachedProcessMessage = "FreeTaskProcess:{0}";
        /// <summary>
        /// Sent with the cached process ID to tell that process it is being reused.
        /// </summary>
        private const string _reuseTaskMessage = "ReuseProcess:{0}";
        /// <summary>
        /// Used as both the first delay and the repeat period of the inactivity timer, so a cached
        /// process that stays idle is checked every 60 minutes until released.
        /// </summary>
        private const int CACHE_TIMEOUT_MINUTES = 60;

        /// <summary>
        /// Filled with a process ID, not a task ID, and broadcast to ask that process to shut down.
        /// </summary>
        private const string _releaseProcessMessage = "CloseProcess:{0}";
        /// <summary>
        /// Sentinel for "no cached process"; every check compares against it, and assigning it
        /// through CacheProcessID also stops the timer.
        /// </summary>
        private const int _unInitializedProcessID = -1;
        /// <summary>
        /// Extra init return parameters: whether a cached ID exists, so the process should stay
        /// alive, and the desktop's own process ID.
        /// </summary>
        private const string _stayAliveMessageParameter = "StayAlive";
        private const string _callingProcessIDParameter = "CallingProcessID";

        /// <summary>
        /// Set by RegisterForMessages and used by every handler that touches the shell window or
        /// its message board; null until then.
        /// </summary>
        private IAppShell _appshell;
        private readonly SingleInstanceTask _task;
        /// <summary>
        /// The timer belongs to this instance, so each target's cached process is released on its
        /// own timeout, independently of other tasks.
        /// </summary>
        private System.Threading.Timer _inactiveProcessTimer;
        /// <summary>
        /// Static, so a company path confirmed through any target is seen by all targets for the
        /// life of the process; nothing here removes entries.
        /// </summary>
        private static List<String> _ABAccessibilityCompaniesChecked = new List<String>();
        private bool _preventModelessDisablingDesktop;


        /// <summary>
        /// The task is fixed for the object's lifetime, and every per-task message name is built
        /// from its ID.
        /// </summary>
        public SolvinorApplicationTaskTarget(SingleInstanceTask task)
        {
            _task = task;
        }

        /// <summary>
        /// True only when an ID is cached and that process still runs; the short-circuit skips the
        /// process lookup for the -1 sentinel, and a lookup that finds no process clears the cached
        /// ID as a side effect.
        /// </summary>
        public bool HasCachedProcess()
        {
            lock (this)
            {
                return ((CacheProcessID != _unInitializedProcessID &&
                         CachedProcessIsRunning()));
            }
        }

        private int _cachedProcessId = _unInitializedProcessID;

        /// <summary>
        /// Per-task message names; each is formatted with Task.ID in both RegisterForMessages and
        /// UnRegisterForMessages, so the two lists must stay identical.
        /// </summary>
        private string TASK_INIT_MSG = "Task.Init:{0}";
        private string TASK_WINDOW_CREATED_MSG = "Task.WindowCreated:{0}";
        private string TASK_EXIT_MSG = "Task.Exit:{0}";
        private string TASK_MAIN_WIN_MSG = "Task.MainWindow:{0}";
        private string TASK_MODELESS_WIN_MSG = "Task.ModelessWindow:{0}";
        private string TASK_ENABLED_APPSHELL_WIN_MSG = "Task.EnabledAppShellWindow:{0}";

        private string TASK_MODAL_DIALOG_INTRO_BEGIN =
            "Task.ModalWindowBegin:{0}";

        private string TASK_MODAL_DIALOG_INTRO_END =
            "Task.ModalWindowEnd:{0}";

        private string TASK_CHECK_AB_ACCESSIBILITY =
            "Task.CheckABAccessibility:{0}";

        private string TASK_CONFIRM_AB_ACCESSIBILITY =
            "Task.ConfirmABAccessibility:{0}";

        private string TASK_ENABLE_DESKTOP = "Task.EnableDesktop:{0}";

        private string TASK_WAIT_FOR_INPUT_IDLE = 
            "Task.WaitForInputIdle:{0}";

        private readonly string TASK_INIT_PREFIX = "Task.Init";
        private readonly string TASK_WINDOW_CREATED_PREFIX = "Task.WindowCreated";
        private readonly string TASK_EXIT_PREFIX = "Task.Exit";
        private readonly string TASK_MAIN_WIN_PREFIX = "Task.MainWindow";
        private readonly string TASK_MODELESS_WIN_PREFIX = "Task.ModelessWindow";

        private readonly string TASK_MODAL_DIALOG_INTRO_BEGIN_PREFIX =
            "Task.ModalWindowBegin";

        private readonly string TASK_MODAL_DIALOG_INTRO_END_PREFIX =
            "Task.ModalWindowEnd";

        private readonly string TASK_CHECK_AB_ACCESSIBILITY_PREFIX =
            "Task.CheckABAccessibility";

        private readonly string TASK_CONFIRM_AB_ACCESSIBILITY_PREFIX =
            "Task.ConfirmABAccessibility";

        private readonly string TASK_ENABLE_DESKTOP_PREFIX =
            "Task.EnableDesktop";

        private readonly string TASK_WAIT_FOR_INPUT_IDLE_PREFIX =
            "Task.WaitForInputIdle";

        /// <summary>
        /// Target IDs stamped into the SuccessResponse or ErrorResponse that each handler returns.
        /// </summary>
        private readonly string TASK_INIT_TARGET_ID = "Application.Init.Target";
        private readonly string TASK_EXIT_TARGET_ID = "Application.Exit.Target";
        private readonly string TASK_CREATE_TARGET_ID = "Application.WindowCreate.Target";
        private readonly string TASK_MAIN_WIN_TARGET_ID = "Application.MainWindow.Target";
        private readonly string TASK_MODELESS_WIN_TARGET_ID = "Application.ModelessWindow.Target";

        private readonly string TASK_MODAL_DIALOG_INTRO_BEGIN_TARGET_ID =
            "Application.ModalWindowBegin.Target";

        private readonly string TASK_MODAL_DIALOG_INTRO_END_TARGET_ID =
            "Application.ModalWindowEnd.Target";

        private readonly string TASK_CHECK_AB_ACCESSIBILITY_TARGET_ID = 
            "Task.CheckABAccessibility.Target";

        private readonly string TASK_CONFIRM_AB_ACCESSIBILITY_TARGET_ID =
            "Task.ConfirmABAccessibility.Target";

        private readonly string TASK_ENABLE_DESKTOP_TARGET_ID =
            "Task.EnableDesktop.Target";

        private readonly string TASK_WAIT_FOR_INPUT_IDLE_TARGET_ID =
            "Task.WaitForInputIdle.Target";

        /// <summary>
        /// A global message name, not formatted with a task ID, so every registered target receives
        /// it.
        /// </summary>
        private readonly string DATA_FOLDER_CHANGED = "DATA_FOLDER_CHANGED";
        /// <summary>
        /// Names of the return parameters TaskInitMessageHandler adds, in this order, to the init
        /// response.
        /// </summary>
        private readonly string INIT_RET_PARAM1 = "SolvinorTaskID";
        private readonly string INIT_RET_PARAM2 = "WindowStrategy";
        private readonly string INIT_RET_PARAM3 = "TaskArguments";
        private readonly string INIT_RET_PARAM4 = "OperatorID";
        private readonly string INIT_RET_PARAM5 = "OperatorPassword";
        private readonly string INIT_RET_PARAM6 = "IsHosted";
        private readonly string INIT_RET_PARAM7 = "IsModal";
        private readonly string INIT_RET_PARAM8 = "NeedPrint";
        private readonly string INIT_RET_PARAM9 = "NeedContextHelp";
        private readonly string INIT_RET_PARAM10 = "HasHub";
        private readonly string INIT_RET_PARAM11 = "IsSizable";
        private readonly string INIT_RET_PARAM12 = "AppData";
        private readonly string INIT_RET_PARAM13 = "TaskData";


        public void RegisterForMessages(IAppShell appshell)
        {
            lock (this)
            {
                // Stored under the instance lock that also guards the cached process ID and the
                // timer.
                _appshell = appshell;
            }

            // Locking the task serialises registration with the init handler, which also locks the
            // task.
            lock (Task)
            {
                // Each handler is named by a string, so renaming a handler method means changing
                // its string here and in UnRegisterForMessages.
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_INIT_MSG, Task.ID), this, "TaskInitMessageHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_EXIT_MSG, Task.ID), this, "HandleProcessClosedMessage");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(_taskClosedMessage, Task.ID), this, "HandleTaskClosedMessage");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_WINDOW_CREATED_MSG, Task.ID), this, "TaskWindowCreatedMessageHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_MAIN_WIN_MSG, Task.ID), this, "TaskMainWindowMessageHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_MODELESS_WIN_MSG, Task.ID), this, "TaskModelessWindowMessageHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(_releaseCachedProcessMessage, Task.ID), this, "ReleaseCachedProcessMessageHandler");
                // APPSHELL_CLOSING is shell-wide, so when the shell closes, every registered
                // target releases its cached process through the same handler as FreeTaskProcess.
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(tsAppShellMessages.APPSHELL_CLOSING, this, "ReleaseCachedProcessMessageHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(DATA_FOLDER_CHANGED, this, "OnDataFolderChanged");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_MODAL_DIALOG_INTRO_BEGIN, Task.ID), this, "TaskModalDialogIntroMessageBeginHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_MODAL_DIALOG_INTRO_END, Task.ID), this, "TaskModalDialogIntroMessageEndHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_CHECK_AB_ACCESSIBILITY, Task.ID), this, "TaskCheckABAccessibilityHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_CONFIRM_AB_ACCESSIBILITY, Task.ID), this, "TaskConfirmABAccessibilityHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_ENABLE_DESKTOP, Task.ID), this, "TaskEnableDesktopHandler");
                Task.MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(string.Format(TASK_WAIT_FOR_INPUT_IDLE, Task.ID), this, "TaskWaitForInputIdleHandler");
            }
        }

        /// <summary>
        /// Must mirror RegisterForMessages entry for entry, with the same formatted names and
        /// handler strings, so that no handler stays registered for this target.
        /// </summary>
        public void UnRegisterForMessages()
        {
            lock (Task)
            {
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_INIT_MSG, Task.ID), this, "TaskInitMessageHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_EXIT_MSG, Task.ID), this, "HandleProcessClosedMessage");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(_taskClosedMessage, Task.ID), this, "HandleTaskClosedMessage");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_WINDOW_CREATED_MSG, Task.ID), this, "TaskWindowCreatedMessageHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_MAIN_WIN_MSG, Task.ID), this, "TaskMainWindowMessageHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_MODELESS_WIN_MSG, Task.ID), this, "TaskModelessWindowMessageHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(_releaseCachedProcessMessage, Task.ID), this, "ReleaseCachedProcessMessageHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(tsAppShellMessages.APPSHELL_CLOSING, this, "ReleaseCachedProcessMessageHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(DATA_FOLDER_CHANGED, this, "OnDataFolderChanged");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_MODAL_DIALOG_INTRO_BEGIN, Task.ID), this, "TaskModalDialogIntroMessageBeginHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_MODAL_DIALOG_INTRO_END, Task.ID), this, "TaskModalDialogIntroMessageEndHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_CHECK_AB_ACCESSIBILITY, Task.ID), this, "TaskCheckABAccessibilityHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_CONFIRM_AB_ACCESSIBILITY, Task.ID), this, "TaskConfirmABAccessibilityHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_ENABLE_DESKTOP, Task.ID), this, "TaskEnableDesktopHandler");
                Task.MessageTargetDispatcher.UnRegisterMessageTargetWithReturnDelegate(string.Format(TASK_WAIT_FOR_INPUT_IDLE, Task.ID), this, "TaskWaitForInputIdleHandler");
            }
        }

        /// <summary>
        /// Assigning CacheProcessID first disposes any pending inactivity timer, so a reused
        /// process is not closed by an old timeout. The message then carries the ID, for example
        /// "ReuseProcess:4312" for process 4312, and is addressed with Task.ID.
        /// </summary>
        public void SendReuseTaskMessage(Process p)
        {
            CacheProcessID = p.Id;

            string messageText = string.Format(_reuseTaskMessage, _cachedProcessId);
            MessageTypeDescriptor msgDescriptor = new MessageTypeDescriptor(messageText);
            _appshell.LocalMessageBoard.SendMessage(msgDescriptor.Xml, Task.ID);
        }

        /// <summary>
        /// Does nothing unless a live cached process exists and ProcessHelper.CanProcessExit allows
        /// it; in that case the ID and any timer are left alone, so a periodic timer tries again
        /// next period.
        /// </summary>
        public void ReleaseCachedProcess()
        {
            lock (this)
            {
                // Monitor locks are re-entrant, so the nested lock(this) in HasCachedProcess and
                // in the CacheProcessID setter does not block this thread.
                if (HasCachedProcess() && ProcessHelper.CanProcessExit(CacheProcessID))
                {
                    MessageTypeDescriptor releasingProcess =
                        new MessageTypeDescriptor(string.Format(_releaseProcessMessage, CacheProcessID));
                    // Sent with a null address, unlike the reuse message; the process is
                    // identified only by the ID inside the message text.
                    _appshell.LocalMessageBoard.SendMessage(releasingProcess.Xml, null);
                    try
                    {
                        // Waits at most 5 seconds; GetProcessById throws if the process is already
                        // gone, which is one reason any exception here is ignored.
                        Process.GetProcessById(CacheProcessID).WaitForExit(5000);
                    }
                    catch (System.Exception)
                    {
                        //we don't care about this error becuase it dosn't matter to use whether
                        //they process has exited.  
                    }
                    // Cleared whether or not the process exited in time; the setter also disposes
                    // the inactivity timer, which ends the periodic checks.
                    CacheProcessID = _unInitializedProcessID;
                }
            }
        }
        
        /// <summary>
        /// When true, TaskModelessWindowMessageHandler leaves the shell window enabled and the
        /// instance's IsModal unchanged.
        /// </summary>
        public bool PreventModelessDisablingDesktop
        {
            get { return _preventModelessDisablingDesktop; }
            set { _preventModelessDisablingDesktop = value; }
        }

        /// <summary>
        /// Returns false both when the process has exited and when no process has that ID; only the
        /// second case, reported as ArgumentException, resets the cached ID.
        /// </summary>
        private bool CachedProcessIsRunning()
        {
            bool processRunning = false;
            try
            {
                var p = Process.GetProcessById(CacheProcessID);
                if (p.HasExited == false)
                {
                    processRunning = true;
                }
            }
            catch (ArgumentException)
            {
                CacheProcessID = _unInitializedProcessID;
            }
            return processRunning;
        }

        /// <summary>
        /// Returns the text of the first WindowTitle element anywhere in the descriptor XML, or an
        /// empty string if there is none; malformed XML throws from XPathDocument.
        /// </summary>
        private string ParseMtdForTitle(string mtd)
        {
            string windowTitle = string.Empty;

            XPathNavigator navigator = new XPathDocument(new StringReader(mtd)).CreateNavigator();
            XPathNodeIterator iterator = navigator.Select("//WindowTitle");

            if (iterator.MoveNext())
            {
                windowTitle = iterator.Current.Value;
            }
            return windowTitle;
        }

        /// <summary>
        /// Same lookup as ParseMtdForTitle, but for the first CompanyPath element; an absent
        /// element yields an empty string, which the accessibility handlers treat like any other
        /// path.
        /// </summary>
        private string ParseMtdForCompanyPath(string mtd)
        {
            string companyPath = string.Empty;

            using (StringReader reader = new StringReader(mtd))
            {
                XPathDocument doc = new XPathDocument(reader);
                XPathNavigator navigator = doc.CreateNavigator();
                XPathNodeIterator iterator = navigator.Select("//CompanyPath");

                if (iterator.MoveNext())
                {
                    companyPath = iterator.Current.Value;
                }
            }


            return companyPath;
        }
        
        /// <summary>
        /// Reads the first HWND element as a 32-bit integer. A result of 0 means no handle was
        /// sent, and callers use it to choose between handle-based and process-only registry
        /// lookups. A value that is not a valid Int32 throws from Convert.ToInt32.
        /// </summary>
        private int ParseMtdForTaskHWND(string mtd)
        {
            XPathNavigator navigator = new XPathDocument(new StringReader(mtd)).CreateNavigator();
            XPathNodeIterator iterator = navigator.Select("//HWND");

            if (iterator.MoveNext())
            {
                return Convert.ToInt32(iterator.Current.Value);
            }
            return 0;
        }

        /// <summary>
        /// Every assignment, even of the same value, disposes the inactivity timer, so code that
        /// arms the timer must do so after setting the ID.
        /// </summary>
        public int CacheProcessID
        {
            get { return _cachedProcessId; }
            protected set
            {
                lock (this)
                {
                    _cachedProcessId = value;
                    ReleaseInactiveProcessTimer();
                }
            }
        }

        public SingleInstanceTask Task
        {
            get { return _task; }
        }

        /// <summary>
        /// Armed only from HandleTaskClosedMessage, while a process stays cached.
        /// </summary>
        private void InitializeInactiveProcessTimer()
        {
            // The old timer is disposed before a new one is created, so at most one timer per
            // target is ever pending.
            this.ReleaseInactiveProcessTimer();

            lock (this)
            {
                // Passes this object as the state because the callback is static. The timer first
                // fires after 60 minutes, then every 60 minutes on a thread-pool thread, until it
                // is disposed.
                _inactiveProcessTimer = new System.Threading.Timer(CheckForInactiveProcess, this,
                                                                   new TimeSpan(0, CACHE_TIMEOUT_MINUTES, 0),
                                                                   new TimeSpan(0, CACHE_TIMEOUT_MINUTES, 0));
            }
        }

        private void ReleaseInactiveProcessTimer()
        {
            lock (this)
            {
                if (_inactiveProcessTimer != null)
                {
                    _inactiveProcessTimer.Dispose();
                    _inactiveProcessTimer = null;
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread and recovers the target from the state object; when the release
        /// succeeds, its reset of the cached ID disposes this timer.
        /// </summary>
        private static void CheckForInactiveProcess(object state)
        {
            SolvinorApplicationTaskTarget target = state as SolvinorApplicationTaskTarget;
            lock (target)
            {
                target.ReleaseCachedProcess();
            }
        }

        /// <summary>
        /// Answers the task process's init request, where argument is the process ID as a boxed
        /// int. It records that ID as cached if the task caches processes, registers a new active
        /// instance, and returns the task's settings as string return parameters.
        /// </summary>
        protected virtual string TaskInitMessageHandler(string xmlTypeDescriptor, object argument)
        {
            // Held for the whole handler, with the registry lock taken inside it; other handlers
            // lock only the registry, so this order must not be reversed elsewhere.
            lock (Task)
            {
                int processId = (int) argument;
                if (Task.CacheProcess)
                {
                    // Setting the ID also cancels any inactivity timer left from an earlier run of
                    // a reused process.
                    CacheProcessID = processId;
                }
                Trace.WriteLine(">>> Before Lock in Init Handler");
                lock (Task.ActiveTaskRegistry)
                {
                    ITaskInstance instance = Task.ActiveTaskRegistry.Register(Task, processId);
                    // The new instance starts with the task's configured modality; the window
                    // handlers may change it later.
                    instance.IsModal = Task.IsModal;
                }
                Trace.WriteLine(">>> After Lock in Init Handler");

                DesktopOperator operatorId = new DesktopOperator(_appshell);
                SuccessResponse response = new SuccessResponse(TASK_INIT_TARGET_ID);
                IReturnParams returnParams = response.ReturnParams;

                returnParams.Add(new ReturnParam(INIT_RET_PARAM1, Task.SolvinorTaskID, "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM2, Task.WindowStrategy, "xsd:string"));
                string taskArgsXmlData;
                // A non-empty call context takes precedence over the task's standing arguments; a
                // null or empty context falls back to TaskArguments.
                if (Task.CallContext != null && Task.CallContext.Length > 0)
                {
                    taskArgsXmlData = Task.CallContext;
                }
                else
                {
                    taskArgsXmlData = Task.TaskArguments;
                }
                // Escaped so the XML travels as a string value; null stays null.
                returnParams.Add(new ReturnParam(INIT_RET_PARAM3,
                    (taskArgsXmlData != null? XmlStringEscape.Escape(taskArgsXmlData): null),
                    "xsd:string"));
                // The call context is used only once: after removal, the next init of this task
                // sends TaskArguments.
                Task.RemoveCallContext();
                returnParams.Add(new ReturnParam(INIT_RET_PARAM4, operatorId.Id, "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM5, operatorId.Password, "xsd:string"));
                // Flags are sent as the lowercase strings "true" or "false".
                returnParams.Add(new ReturnParam(INIT_RET_PARAM6, Task.IsHosted ? "true" : "false", "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM7, Task.IsModal ? "true" : "false", "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM8, Task.NeedPrint ? "true" : "false", "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM9, Task.NeedContextHelp ? "true" : "false", "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM10, Task.HasHub ? "true" : "false", "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM11, Task.IsSizable ? "true" : "false", "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM12, "<ApplicationData />", "xsd:string"));
                returnParams.Add(new ReturnParam(INIT_RET_PARAM13, "<TaskData />", "xsd:string"));

                // Convert.ToString of a bool gives "True" or "False" with a capital letter, unlike
                // the flags above; "True" means a process ID is cached.
                returnParams.Add(new ReturnParam(_stayAliveMessageParameter, Convert.ToString(CacheProcessID != _unInitializedProcessID), "xsd:string"));
                // The desktop's own process ID is sent as the calling process.
                returnParams.Add(new ReturnParam(_callingProcessIDParameter, Convert.ToString(Process.GetCurrentProcess().Id), "xsd:string"));

                return response.Xml;
            }
        }

        /// <summary>
        /// Runs when the task process exits, where argument is its process ID. It removes that
        /// process's instances, releases waiters on the main-window event and re-enables the shell
        /// when no modal instance remains. It then raises OnProcessClosing and brings the shell
        /// forward if no tasks remain. Unlike HandleTaskClosedMessage, it never arms the inactivity
        /// timer.
        /// </summary>
        protected virtual string HandleProcessClosedMessage(string message, object argument)
        {
            DebugMessageLogger.LogMessage("HandleProcessClosedMessage");
            // the task process has now died. And we need to clean up

            int processId = (int) argument;

            // Remove this task from the registry.
            lock (Task.ActiveTaskRegistry)
            {
                Task.ActiveTaskRegistry.Unregister(Task, processId);
            }

            // Set so that anything waiting for the main window is released even though no window
            // will arrive.
            Task.MainTaskWindowSetEvent.Set();

            // A modal instance in any other process keeps the shell disabled; modeless instances
            // marked modal by TaskModelessWindowMessageHandler count here too.
            if (Task.ActiveTaskRegistry.ModalTaskInstances().Length == 0)
            {
                // Enable parent window.
                Win32Window parentWindow = new Win32Window(new IntPtr(_appshell.WindowHandle));
                if (!parentWindow.IsWindowEnabled())
                {
                    parentWindow.EnableWindow(true);
                }
            }

            Task.OnProcessClosing();

            // The shell is forced to the front only when the registry is empty; otherwise another
            // task window keeps focus.
            if (Task.ActiveTaskRegistry.Count == 0)
            {
                // No other tasks, give focus back to host window.
                Win32Window window =new Win32Window(new IntPtr(_appshell.WindowHandle));
                window.AttachToThreadAndBringWindowToTop();
            }

            SuccessResponse response = new SuccessResponse(TASK_EXIT_TARGET_ID);            
            return response.Xml;
        }
        
        /// <summary>
        /// A data-folder change releases any cached process, so the next start of this task does
        /// not find one to reuse.
        /// </summary>
        private string OnDataFolderChanged(string message, object argument)
        {
            ReleaseCachedProcess();
            return (new SuccessResponse()).Xml;
        }

        /// <summary>
        /// Runs when a task window closes while its process may stay alive. It unregisters one
        /// instance by handle when the message carries an HWND, and by process otherwise. It then
        /// sets the event and restores the shell as HandleProcessClosedMessage does, and for a
        /// cached process it arms the 60-minute timer.
        /// </summary>
        private string HandleTaskClosedMessage(string message, object argument)
        {
            DebugMessageLogger.LogMessage("HandleTaskClosedMessage");
            int processId = (int)argument;
            int taskHwnd = ParseMtdForTaskHWND(message);

            // Remove this task from the registry.
            lock (Task.ActiveTaskRegistry)
            {
                // An HWND of 0 from ParseMtdForTaskHWND means none was sent, so the process-only
                // overload is used.
                if (taskHwnd != 0)
                {
                    Task.ActiveTaskRegistry.Unregister(Task, processId, new IntPtr(taskHwnd));
                }
                else
                {
                    Task.ActiveTaskRegistry.Unregister(Task, processId);
                }
            }

            Task.MainTaskWindowSetEvent.Set();

            if (Task.ActiveTaskRegistry.ModalTaskInstances().Length == 0)
            {
                // Enable parent window.
                Win32Window parentWindow = new Win32Window(new IntPtr(_appshell.WindowHandle));
                if (!parentWindow.IsWindowEnabled())
                {
                    parentWindow.EnableWindow(true);
                }
            }

            // This is the only place the timer starts: when a task closes and its process stays
            // cached. Reuse or release cancels it again.
            if (Task.CacheProcess && CacheProcessID != _unInitializedProcessID)
            {
                this.InitializeInactiveProcessTimer();
            }

            Task.OnTaskClosed();

            SuccessResponse response = new SuccessResponse(TASK_EXIT_TARGET_ID);
            return response.Xml;
        }

        /// <summary>
        /// Records the window title on the matching registry instance; it returns an empty string,
        /// not a response, when no instance matches.
        /// </summary>
        protected virtual string TaskWindowCreatedMessageHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskWindowCreatedMessageHandler");
            string responseXml = string.Empty;

            int processId = (int)argument;
            int taskHwnd = ParseMtdForTaskHWND(xmlTypeDescriptor);

            Trace.WriteLine(">>> Before Lock in Created Handler");
            lock (Task.ActiveTaskRegistry)
            {
                // Without an HWND, the instance is found by process alone.
                if (taskHwnd == 0)
                {
                    ITaskInstance instance = Task.ActiveTaskRegistry.Find(Task.ID, processId);
                    if (instance != null)
                    {
                        instance.WindowTitle = ParseMtdForTitle(xmlTypeDescriptor);
                        SuccessResponse response = new SuccessResponse(TASK_CREATE_TARGET_ID);
                        responseXml = response.Xml;
                    }
                }
                else
                {
                    // Change to find one of the same task with the handle stored in our description.
                    ITaskInstance instance = Task.ActiveTaskRegistry.Find(Task.ID, processId, new IntPtr(taskHwnd));
                    // If that fails, try to find one with no handle.
                    if (instance == null)
                    {
                        // Fallbacks, in order: an instance of this process that still has no
                        // handle, then this process's modal instance. Only an instance found this
                        // way gets the handle, so HWND 1234 is written onto the handle-less
                        // instance.
                        instance = Task.ActiveTaskRegistry.Find(Task.ID, processId, IntPtr.Zero);
                        // last shot at finding one
                        if (instance == null)
                        {
                            instance = Task.ActiveTaskRegistry.FindModal(Task.ID, processId);
                        }
                        if (instance != null)
                        {
                            instance.WindowHandle = new IntPtr(taskHwnd);
                        }
                    }

                    if (instance != null)
                    {
                        instance.WindowTitle = ParseMtdForTitle(xmlTypeDescriptor);
                        SuccessResponse response = new SuccessResponse(TASK_CREATE_TARGET_ID);
                        responseXml = response.Xml;
                    }
                }
            }
            Trace.WriteLine(">>> After Lock in Created Handler");
            return responseXml;
        }

        /// <summary>
        /// Here argument is the main window handle as an int, and the descriptor carries ProcessId
        /// and optionally HWND. For a valid window it attaches the handle to the registry instance,
        /// releases main-window waiters, enables the shell for non-modal tasks, announces this and
        /// raises OnTaskStarted. For an invalid handle it throws ArgumentException.
        /// </summary>
        protected virtual string TaskMainWindowMessageHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskMainWindowMessageHandler");
            bool taskStarted = false;
            try
            {
                string message = string.Empty;
                IMessageTypeDescriptorReader descriptorReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
                IntPtr windowPtr = new IntPtr((int)argument);
                Win32Window window = new Win32Window(windowPtr);
                if (!window.IsNull && window.IsWindow())
                {
                    IMessageTypeDescriptorIterator iterator = descriptorReader.Select("//ProcessId");
                    // If the descriptor has no ProcessId, the registry is left untouched, but
                    // startup still completes.
                    if (iterator.MoveNext())
                    {
                        int processId = Convert.ToInt32(iterator.Value);

                        Trace.WriteLine(">>> Before Lock in Main Handler");
                        lock (Task.ActiveTaskRegistry)
                        {
                            int taskHwnd = ParseMtdForTaskHWND(xmlTypeDescriptor);
                            // With an HWND present, the lookup matches on the argument's window
                            // handle and falls back as in TaskWindowCreatedMessageHandler; the
                            // handle is set on whichever instance is found.
                            if (taskHwnd != 0)
                            {
                                // Change to find one of the same task with the handle stored in our description.
                                ITaskInstance instance = Task.ActiveTaskRegistry.Find(Task.ID, processId, windowPtr);
                                // If that fails, try to find one with no handle.
                                if (instance == null)
                                {
                                    instance = Task.ActiveTaskRegistry.Find(Task.ID, processId, IntPtr.Zero);
                                    if (instance == null)
                                    {
                                        instance = Task.ActiveTaskRegistry.FindModal(Task.ID, processId);
                                    }
                                }

                                if (instance != null)
                                {
                                    instance.WindowHandle = windowPtr;
                                }
                            }
                            else
                            {
                                // Relies on the init handler having already registered an instance
                                // for this process.
                                ITaskInstance instance = Task.ActiveTaskRegistry.Find(Task.ID, processId);
                                instance.WindowHandle = windowPtr;
                                // This handles the ApplicationShortcut task which may have ModalTaskPath set in the mtd file
                                // also not unusual for AccountReceivable tasks which can either be modal or modeless.
                                instance.IsModal = Task.IsModal;
                            }
                        }
                        Trace.WriteLine(">>> After Lock in Main Handler");
                    }

                    Task.MainTaskWindowSetEvent.Set();

                    Win32Window appShellWindow = new Win32Window(new IntPtr(_appshell.WindowHandle));
                    // A modal task leaves the shell disabled; the close handlers re-enable it once
                    // no modal instance remains.
                    if (!Task.IsModal && !appShellWindow.IsWindowEnabled())
                    {
                        appShellWindow.EnableWindow(true);
                    }

                    MessageTypeDescriptor enableappshell =
                        new MessageTypeDescriptor(string.Format(TASK_ENABLED_APPSHELL_WIN_MSG, Task.ID));
                    // Broadcast with a null address once the shell window's state has been
                    // settled.
                    _appshell.LocalMessageBoard.SendMessage(enableappshell.Xml, null);

                    Task.OnTaskStarted();

                    // Set only after OnTaskStarted returns, so any exception before it, including
                    // the invalid-handle throw, makes the finally block raise OnTaskFailedToStart.
                    taskStarted = true;

                    var response = new SuccessResponse(TASK_MAIN_WIN_TARGET_ID);
                    message = response.Xml;
                }
                else
                {
                    string baseMessage = "Main Window passed from task to Desktop is not a valid HWND.";
                    // The event is set before throwing so that waiters on the main window are not
                    // left blocked.
                    Task.MainTaskWindowSetEvent.Set();
                    var response = new ErrorResponse(TASK_MAIN_WIN_TARGET_ID, baseMessage);
                    message = response.Xml;
                    throw new ArgumentException(baseMessage);
                }
                return message;
            }
            finally
            {
                if (!taskStarted)
                {
                    Task.OnTaskFailedToStart();
                }
            }
        }

        /// <summary>
        /// Takes the same input as the main-window handler. Unless PreventModelessDisablingDesktop
        /// is set, it marks the instance modal and disables the shell window, so the shell stays
        /// disabled until the close handlers find no modal instance left. It raises neither
        /// OnTaskStarted nor OnTaskFailedToStart.
        /// </summary>
        protected virtual string TaskModelessWindowMessageHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskModelessWindowMessageHandler");
            string message = string.Empty;
            IMessageTypeDescriptorReader descriptorReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
            IntPtr windowPtr = new IntPtr((int)argument);
            Win32Window window = new Win32Window(windowPtr);
            if (!window.IsNull && window.IsWindow())
            {
                IMessageTypeDescriptorIterator iterator = descriptorReader.Select("//ProcessId");
                if (iterator.MoveNext())
                {
                    int processId = Convert.ToInt32(iterator.Value);

                    Trace.WriteLine(">>> Before Lock in Modeless");
                    lock (Task.ActiveTaskRegistry)
                    {
                        // Relies on init having already registered an instance for this process.
                        ITaskInstance instance = Task.ActiveTaskRegistry.Find(Task.ID, processId);
                        instance.WindowHandle = windowPtr;

                        if (!_preventModelessDisablingDesktop)
                        {
                            // ZD-18188 Disable appshell window for modeless window type of tasks as much as we can,
                            // to prevent opening of multiple instances of these tasks.
                            instance.IsModal = true;
                        }
                    }

                    Trace.WriteLine(">>> After Lock in Modeless");
                    Task.MainTaskWindowSetEvent.Set();

                    if (!_preventModelessDisablingDesktop)
                    {
                        // ZD-18188 Disable appshell window for modeless window type of tasks as much as we can,
                        // to prevent opening of multiple instances of these tasks.
                        Win32Window appShellWindow = new Win32Window(new IntPtr(_appshell.WindowHandle));
                        appShellWindow.EnableWindow(false);
                    }
                }

                // success
                var response = new SuccessResponse(TASK_MODELESS_WIN_TARGET_ID);
                message = response.Xml;
            }
            else
            {
                string baseMessage = "Main Window passed from task to Desktop is not a valid HWND.";

                Task.MainTaskWindowSetEvent.Set();
                var response = new ErrorResponse(TASK_MODELESS_WIN_TARGET_ID, baseMessage);
                message = response.Xml;
                throw new ArgumentException(baseMessage);
            }
            return message;
        }

        /// <summary>
        /// Reached both by this task's FreeTaskProcess message and by the shell-wide closing
        /// message.
        /// </summary>
        protected virtual string ReleaseCachedProcessMessageHandler(string xmlTypeDescriptor, object argument)
        {
            ReleaseCachedProcess();
            return (new SuccessResponse()).Xml;
        }

        /// <summary>
        /// Here argument is the dialog's window handle as an int; the dialog is brought to the
        /// foreground and its handle stays recorded on the task until the end message clears it.
        /// </summary>
        protected virtual string TaskModalDialogIntroMessageBeginHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskModalDialogIntroMessageBeginHandler");
            IMessageTypeDescriptorReader descriptorReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
            Win32Window w = new Win32Window(new IntPtr((int)argument));
            w.SetForegroundWindow();
            Task.ModalWindowHwnd = (int)argument;

            return (new SuccessResponse(TASK_MODAL_DIALOG_INTRO_BEGIN_TARGET_ID)).Xml;
        }

        protected virtual string TaskModalDialogIntroMessageEndHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskModalDialogIntroMessageEndHandler");
            IMessageTypeDescriptorReader descriptorReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
            // Null marks that no modal intro window is showing.
            Task.ModalWindowHwnd = null;

            return (new SuccessResponse(TASK_MODAL_DIALOG_INTRO_END_TARGET_ID)).Xml;
        }

        /// <summary>
        /// Succeeds only if some target in this process has already confirmed this company path;
        /// otherwise it returns a plain ErrorResponse. The match is exact and case-sensitive, as
        /// List.Contains is for strings.
        /// </summary>
        protected virtual string TaskCheckABAccessibilityHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskCheckABAccessibilityHandler");
            string companyPath = ParseMtdForCompanyPath(xmlTypeDescriptor);

            if (_ABAccessibilityCompaniesChecked.Contains(companyPath))
            {
                return (new SuccessResponse(TASK_CONFIRM_AB_ACCESSIBILITY_TARGET_ID)).Xml;
            }
            else
            {
                ErrorResponse response = new ErrorResponse();
                return response.Xml;
            }
        }

        protected virtual string TaskConfirmABAccessibilityHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskConfirmABAccessibilityHandler");

            // Adds the path without checking for it first, so repeated confirmations leave
            // duplicates; Contains still finds the path either way.
            _ABAccessibilityCompaniesChecked.Add(ParseMtdForCompanyPath(xmlTypeDescriptor));

            return (new SuccessResponse(TASK_CONFIRM_AB_ACCESSIBILITY_TARGET_ID)).Xml;
        }

        /// <summary>
        /// Only releases waiters on the main-window event; the shell window itself is not changed
        /// here.
        /// </summary>
        protected virtual string TaskEnableDesktopHandler(string xmlTypeDescriptor, object argument)
        {
            DebugMessageLogger.LogMessage("TaskEnableDesktopHandler");
            this.Task.MainTaskWindowSetEvent.Set();
            return (new SuccessResponse(TASK_ENABLE_DESKTOP_TARGET_ID)).Xml;
        }

        protected virtual string TaskWaitForInputIdleHandler(string xmlTypeDescriptor, object argument)
        {
            // Waits up to 5 seconds for this desktop process, not the task process, to become
            // idle; the result of the wait is ignored, and success is returned afterwards.
            Process.GetCurrentProcess().WaitForInputIdle(5000);
            return (new SuccessResponse(TASK_WAIT_FOR_INPUT_IDLE_TARGET_ID)).Xml;
        }
    }
}
