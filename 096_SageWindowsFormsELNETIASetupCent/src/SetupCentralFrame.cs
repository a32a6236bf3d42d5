/*
 * Hosts Setup Central as a borderless form that shows either the first-run welcome pages or the
 * task hub, and swaps in a wizard control or runs a process task when the hub reports a task
 * click. Task definitions are XML nodes from ConfigurationService. Their Assembly, Type and
 * Codebase attributes are instantiated through TypeFactory and handed one shared WorkingSet, which
 * carries the accounting connection, the app shell and the checklist launcher. Task progress
 * (InProgress, Completed) is written back to the configuration, and the hub entry is refreshed by
 * task ID. The active wizard or process task decides CanClose, the reaction to the close message
 * and the validation agent's lifetime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Data.ELNETIA.Connect;
using Sage.Windows.Forms.ELNETIA.Shared;
using Sage.Windows.Forms.Controls;
using Sage.Activation;
using Sage.Windows.Forms.AOF;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.UI.AppShell;
using Sage.Messaging;


namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
   public class SetupCentralFrame : Form, IMessageTarget
   {
      #region Fields

      /// <summary>
      /// Message ID registered on the working set's message board; ReceiveMessage reacts only to
      /// this ID.
      /// </summary>
      public const string CLOSE_SETUP_CENTRAL_MSG_ID = "CloseSetupCentral";

      private IAppShell _appShell = null;
      private IWizard _activeWizard = null;
      private ISetupTask _activeTask = null;
      private ChecklistTaskLauncher _checklistLauncher = null;
      /// <summary>
      /// Set when the close message arrives while a process task runs. InvokeTask's finally block
      /// then closes the form instead of refreshing the hub.
      /// </summary>
      private bool _bCloseOnTaskComplete = false;
      /// <summary>
      /// A click that arrives while another is still being handled is dropped, not queued.
      /// </summary>
      private bool _handlingTaskClick;

      /// <summary>
      /// Created when a wizard is shown and disposed when the wizard is removed, the window closes
      /// or the form is disposed; at most one exists.
      /// </summary>
      ValidationControlAgent _validationControlAgent;

      ConfigurationService _config = new ConfigurationService();
      SetupCentralResources _resources = new SetupCentralResources();
      AccountingConnectionInfo _accountingConnectionInfo;
      /// <summary>
      /// One instance given to the welcome pages, the hub, and every wizard or task that implements
      /// IRequireWorkingSet, so all of them share the same values and message board.
      /// </summary>
      WorkingSet _sharedWorkingSet = new WorkingSet();
      /// <summary>
      /// Maps a task ID to the host control of its open wizard, so a second click on the same task
      /// brings that control forward instead of creating another wizard.
      /// </summary>
      Hashtable _controlsByTaskID = new Hashtable();
      WelcomePagesWizard _welcomePages = null;
      SetupCentralHub _hub = null;

      private System.ComponentModel.Container components;
      #endregion

      #region Construction, initialization, disposal

      public SetupCentralFrame(IAppShell appShell)
      {
         //
         // Required for Windows Form Designer support
         //
         InitializeComponent();

         // Must run before the working set is filled, because it sets _accountingConnectionInfo,
         // which is stored under AccountingConnection.
         InitializeConnection();

         _appShell = appShell;
         _checklistLauncher = new ChecklistTaskLauncher(_appShell);

         _sharedWorkingSet.AddValue("AccountingConnection", _accountingConnectionInfo);
         _sharedWorkingSet.AddValue("AppShell", _appShell);
         _sharedWorkingSet.AddValue("ChecklistTaskLauncher", _checklistLauncher);

         // Registers this form so the CloseSetupCentral message reaches ReceiveMessage; Dispose
         // removes the registration.
         _sharedWorkingSet.MessageBoard().TargetCache.AddRunningTarget(CLOSE_SETUP_CENTRAL_MSG_ID, this);

         ShowCurrentControl();
	   }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose( bool disposing )
      {
         // The finally block makes base.Dispose run even if releasing resources, the message
         // target or the pooled connections throws.
         try
         {
            if( disposing )
            {
               if(components != null)
               {
                  components.Dispose();
               }

               if(_resources != null)
               {
                  _resources.Dispose();
               }

               if (_checklistLauncher != null)
               {
                  _checklistLauncher.Dispose();
               }

               if (_sharedWorkingSet != null)
               {
                  _sharedWorkingSet.MessageBoard().TargetCache.RemoveRunningTarget(CLOSE_SETUP_CENTRAL_MSG_ID, this);
               }

               RemoveConnectionsFromPool();
               RemoveValidationController();
            }
         }
         finally
         {
            base.Dispose( disposing );
         }
      }

      #endregion

      #region Windows Form Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SetupCentralFrame));
         this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
         this.ClientSize = new System.Drawing.Size(960, 781);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
         this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
         this.Name = "SetupCentralFrame";
         this.Text = "SetupCentralFrame";

      }
      #endregion

      #region Hub event handlers
      /// <summary>
      /// An open wizard for the task is reactivated. Otherwise the task's XML configuration decides
      /// between running a process task and creating a wizard. A task ID with no configuration node
      /// does nothing.
      /// </summary>
      private void Hub_TaskClicked(object sender, SetupCentralTaskClickedEventArgs args)
      {
         if (!_handlingTaskClick) {
            try {
               _handlingTaskClick = true;
               if (_controlsByTaskID.Contains(args.TaskID)) {
                  ActiveControl = (Control)_controlsByTaskID[args.TaskID];
                  ActiveControl.BringToFront();
               }
               else {
                  XmlNode node = _config.GetTaskConfiguration(args.TaskID);
                  if (node != null) {
                     XmlNodeReader reader = new XmlNodeReader(node);
                     reader.MoveToContent();

                     Cursor cLast = Cursor.Current;
                     Cursor.Current = Cursors.WaitCursor;

                     try {
                        // The comparison ignores case through ToUpper, so "process" or "Process"
                        // runs InvokeTask, and any other TaskType value creates a wizard.
                        if (reader["TaskType"].ToUpper() == "PROCESS") {
                           InvokeTask(node, args.TaskID);
                        }
                        else {
                           CreateWizard(node, args.TaskID);
                        }
                     }
                     catch (Exception exc) {
                        // Exceptions from task creation, including those rethrown by CreateWizard,
                        // go to the standard handler; any it does not handle are wrapped and
                        // thrown on.
                        StandardExceptionHandler exHandler = new StandardExceptionHandler("Setup Central");

                        if (!exHandler.HandleException(exc)) {
                           throw new Exception(exc.Message, exc);
                        }
                     }
                     finally {
                        Cursor.Current = cLast;
                     }
                  }
               }
            }
            finally {
               _handlingTaskClick = false;
            }
         }
      }

      private void Hub_FinishLater(object sender, EventArgs e)
      {
         this.Close();
      }
      #endregion

      #region WelcomePages event handlers

      /// <summary>
      /// Called when user is done with welcome screens. Updates state and displays the hub.
      /// </summary>
      private void WelcomePagesCompleted(object sender, EventArgs e)
      {
         // Moving the state off New makes ShowCurrentControl pick the hub, now and on later
         // openings.
         _config.SetupCentralState = SetupState.First_Time;
         ShowCurrentControl();
      }

      private void WelcomePages_FinishLater(object sender, EventArgs e)
      {
         this.Close();
      }
      #endregion      

      #region Wizard event handlers

      /// <summary>
      /// Closing without finishing leaves the stored task state as it was, for example InProgress
      /// set by CreateWizard, and only refreshes the hub entry.
      /// </summary>
      private void Wizard_Close(object sender, WizardEventArgs args)
      {
         RemoveWizard(args.WizardID);
         _hub.RefreshTask(args.WizardID);
      }

      /// <summary>
      /// The task is marked Completed before the refresh so that the hub shows the new state.
      /// </summary>
      private void Wizard_Finish(object sender, WizardEventArgs args)
      {
         RemoveWizard(args.WizardID);
         _config.SetSetupTaskState(args.WizardID, SetupTaskState.Completed);
         _hub.RefreshTask(args.WizardID);
      }

      #endregion      

      #region Connection management

      /// <summary>
      /// Connects the session's core connection, tags the company data folder connection with a new
      /// GUID flag, and keeps that connection for the working set and for pool cleanup.
      /// </summary>
      void InitializeConnection()
      {
         ELNETIASession session = ELNETIASessionFactory.GetELNETIASession();
         ConnectionProvider.EstablishCoreConnection(session);
         session.CompanyDataFolderConnection.SetFlag("GUID", Guid.NewGuid().ToString());

         _accountingConnectionInfo = session.CompanyDataFolderConnection;
      }

      /// <summary>
      /// Releases every pooled connection whose connection string matches the kept one, ignoring
      /// case. Clearing the field afterwards makes a second call do nothing.
      /// </summary>
      void RemoveConnectionsFromPool()
      {
         if (_accountingConnectionInfo != null)
         {
            ConnectionPool pool = new ConnectionPool();

            foreach (IDbConnection connection in ConnectionPool.GetConnections())
            {
               if (string.Compare(connection.ConnectionString, _accountingConnectionInfo.ConnectionString, true, System.Globalization.CultureInfo.CurrentCulture) == 0)
               {
                  pool.ReleaseConnection(connection);
               }
            }

            _accountingConnectionInfo = null;
         }
      }
      #endregion

      #region Implementation

      void ShowCurrentControl()
      {
         if (_config.SetupCentralState == Business.ELNETIA.SetupState.New)
         {
            ShowWelcomePages();
         }
         else
         {
            ShowHub();
         }
      }

      /// <summary>
      /// The welcome pages are created and wired only once. Later calls hide whatever control is
      /// active and show the pages docked to fill the form.
      /// </summary>
      void ShowWelcomePages()
      {
         if (_welcomePages == null)
         {
            _welcomePages = new WelcomePagesWizard(_sharedWorkingSet);
            _welcomePages.WelcomePagesCompleted += new EventHandler(WelcomePagesCompleted);
            _welcomePages.FinishLater += new EventHandler(WelcomePages_FinishLater);
            this.Controls.Add(_welcomePages);
         }

         if (ActiveControl != null && ActiveControl != _welcomePages)
         {
            ActiveControl.Hide();
         }

         ActiveControl = _welcomePages;
         _welcomePages.Dock = DockStyle.Fill;

         _welcomePages.Show();
         _welcomePages.Focus();
      }

      /// <summary>
      /// Same lazy creation as the welcome pages; the hub also receives the shared working set
      /// before it is added.
      /// </summary>
      void ShowHub()
      {
         if (_hub == null)
         {
            _hub = new SetupCentralHub();
            _hub.TaskClicked += new TaskClickedEvent(Hub_TaskClicked);
            _hub.FinishLater += new EventHandler(Hub_FinishLater);
            _hub.WorkingSet = _sharedWorkingSet;
            this.Controls.Add(_hub);
         }

         if (ActiveControl != null && ActiveControl != _hub)
         {
            ActiveControl.Hide();
         }

         ActiveControl = _hub;
         _hub.Dock = DockStyle.Fill;

         _hub.Show();
         _hub.Focus();
      }

      void HideHub()
      {
         if (_hub != null)
         {
            _hub.Dock = DockStyle.None;
            _hub.Hide();
         }
      }

      /// <summary>
      /// Instantiates the wizard named by the task node and shows its host control in place of the
      /// hub. If any dependency task is not Completed, the wizard opens only in preview mode, and
      /// only if it supports one. Any exception removes the partly added wizard and is rethrown for
      /// Hub_TaskClicked to handle.
      /// </summary>
      void CreateWizard(XmlNode taskNode, string taskID)
      {
         try
         {
            XmlNodeReader reader = new XmlNodeReader(taskNode);
            reader.MoveToContent();

            IWizard wizard = null;

            try
            {
               // A load or cast failure is reported in a message box and leaves wizard null, so
               // nothing further happens for this click.
               wizard = (IWizard)TypeFactory.CreateDotNetComponent(reader["Assembly"], reader["Type"], reader["Codebase"]);
            }
            catch (TypeFactoryException tf_Exc)
            {
               MessageBox.Show(tf_Exc.Message, _resources.GetString("SetupCentralCaption"));
            }
            catch (InvalidCastException )
            {
               MessageBox.Show(String.Format(_resources.GetString("InvalidCastToWizard"), reader["Title"]), _resources.GetString("SetupCentralCaption"));
            }

            if (wizard != null)
            {
               if (wizard is IRequireWorkingSet)
               {
                  ((IRequireWorkingSet)wizard).WorkingSet = _sharedWorkingSet;
               }

               wizard.WizardID = taskID;

               string strMessage = "";
               // Example: dependencies A (Completed) and B (InProgress) give bNeedsPreview true
               // and a strMessage that lists B.
               bool bNeedsPreview = !AllDependenciesAreComplete(taskNode, taskID, ref strMessage);

               // Dependencies complete gives normal mode. Incomplete with HasPreviewMode gives
               // preview. Incomplete without preview support goes to the error box in the else
               // branch.
               if (bNeedsPreview == false || wizard.HasPreviewMode == true)
               {
                  wizard.PreviewMode = bNeedsPreview;

                  bool bPreconditionsMet = false;

                  if (bNeedsPreview == false)
                  {
                     bPreconditionsMet = wizard.CheckPreconditions();
                  }

                  // In preview the preconditions are skipped and the wizard is shown. Outside
                  // preview, a false CheckPreconditions leaves the wizard unshown, with no message
                  // from this method.
                  if ((bPreconditionsMet | bNeedsPreview) == true)
                  {
                     Control c = wizard.HostControl;

                     if (c != null)
                     {
                        // Recorded before the events are wired so RemoveWizard can find the
                        // control by task ID when Close or Finish fires.
                        _controlsByTaskID[taskID] = c;
                        _activeWizard = wizard;

                        wizard.Close += new WizardEvent(Wizard_Close);
                        wizard.Finish += new WizardEvent(Wizard_Finish);

                        Controls.Add(c);
                        c.Dock = DockStyle.Fill;

                        HideHub();

                        ActiveControl = c;
                        c.Focus();

                        // Sets the setup task state to "InProgress" if necessary,
                        // if its state is already completed, don't change the state.
                        //
                        if (bNeedsPreview == false &&
                            (this._config.GetSetupTaskState(taskID) != SetupTaskState.Completed))
                        {
                           this._config.SetSetupTaskState(taskID, SetupTaskState.InProgress);
                        }

                        if (bNeedsPreview == true)
                        {
                           // The preview notice follows the dependency list, separated by a blank
                           // line.
                           strMessage += "\n\n";
                           strMessage += String.Format(_resources.GetString("PreviewModeNotice"), reader["Title"]);
                           DialogResult result = MessageBox.Show(strMessage,
                              _resources.GetString("PreviewModeCaption"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation); 
                        }

                        // Created only once, so a later wizard reuses an existing agent.
                        AddValidationContoller();
                     }
                     else
                     {
                        MessageBox.Show(String.Format(_resources.GetString("NoControlProvided"), reader["Title"]), _resources.GetString("SetupCentralCaption"));
                     }
                  }
               }
               else
               {
                  // Falls back to a generic text if the dependency check produced no message.
                  if (strMessage == "" || strMessage == null)
                  {
                     strMessage = "Unknown error";
                  }

                  MessageBox.Show(strMessage, _resources.GetString("SetupCentralCaption"),MessageBoxButtons.OK, MessageBoxIcon.Error);
               }
            }
         }
         catch(Exception exc)
         {
            // Undoes any control registered for this task and returns to the hub before
            // rethrowing.
            RemoveWizard(taskID);
            throw new Exception(exc.Message, exc);
         }
      }

      /// <summary>
      /// Runs a process task synchronously. It creates the task, checks its preconditions, marks it
      /// InProgress unless it is already Completed, invokes it, and marks it Completed on success;
      /// a false Invoke leaves the InProgress state. Either way, the finally block clears the
      /// active task and then closes the form if a close was requested meanwhile, or refreshes the
      /// hub entry.
      /// </summary>
      private void InvokeTask(XmlNode taskNode, string taskID)
      {
         XmlNodeReader reader = new XmlNodeReader(taskNode);
         reader.MoveToContent();

         try
         {
            ISetupTask task = null;

            try
            {
               task = (ISetupTask)TypeFactory.CreateDotNetComponent(reader["Assembly"], reader["Type"], reader["Codebase"]);
            }
            catch (TypeFactoryException tf_Exc)
            {
               MessageBox.Show(tf_Exc.Message, _resources.GetString("SetupCentralCaption"));
            }
            catch (InvalidCastException )
            {
               MessageBox.Show(String.Format(_resources.GetString("InvalidCastToTask"),reader["Title"]), _resources.GetString("SetupCentralCaption"));
            }

            if (task != null)
            {
               if (task is IRequireWorkingSet)
               {
                  ((IRequireWorkingSet)task).WorkingSet = _sharedWorkingSet;
               }

               task.TaskID = taskID;
               // If the preconditions fail, the task is neither run nor has its state changed, but
               // it is still disposed.
               bool dependencyPat = task.CheckPreconditions();

               if (dependencyPat == true)
               {
                   if (_config.GetSetupTaskState(taskID) != SetupTaskState.Completed)
                   {
                       _config.SetSetupTaskState(taskID, SetupTaskState.InProgress);
                   }

                  // Set only while Invoke runs so that CanClose and ReceiveMessage can see a task
                  // is in progress.
                  _activeTask = task;
                  bool bSuccess = task.Invoke();

                  if (bSuccess == true)
                  {
                     _config.SetSetupTaskState(taskID, SetupTaskState.Completed);
                  }
               }

               // Reached only when nothing above threw; an exception from Invoke skips disposal
               // and propagates after the finally block.
               if (task is IDisposable)
               {
                  ((IDisposable)task).Dispose();
               }
            }
         }
         finally
         {
            _activeTask = null;
             
            if (_bCloseOnTaskComplete)
            {
               Close();
            }
            else
            {
               _hub.RefreshTask(taskID);
            }
         }
      }

      /// <summary>
      /// Hides, detaches and disposes the task's host control and drops the validation agent.
      /// Hashtable returns null for an unknown ID, so that part is then skipped, and errors there
      /// are swallowed. The active wizard is always cleared and the hub shown.
      /// </summary>
      void RemoveWizard(string taskID)
      {
         try
         {
            // find and remove control stored in the taskID hash
            Control c = (Control)_controlsByTaskID[taskID];

            if (c != null)
            {
               c.Hide();
               if (Controls.Contains(c))
               {
                  Controls.Remove(c);
               }
               c.Dispose();
               _controlsByTaskID.Remove(taskID);

               RemoveValidationController();
            }
         }
         catch  // Do not show error messages. This is too deep inside to do that.
         {}

         _activeWizard = null;

         ShowHub();
      }

      /// <summary>
      /// Returns true when every Dependency element under a Dependencies element, at any depth,
      /// names a task in Completed state; a null node or no dependencies also give true. On false,
      /// strMessage is the IncompleteDependencies text for this task followed by one tab-indented
      /// line per incomplete dependency title, e.g. header then "\n\tA\n\tB". An incomplete
      /// dependency without its own configuration node still makes the result false but adds no
      /// line.
      /// </summary>
      private bool AllDependenciesAreComplete(XmlNode node, string taskID, ref string strMessage)
      {
         bool bDependencyComplete = true;

         if (node != null)
         {
            XmlNodeList dependencyList = node.SelectNodes(".//Dependencies/Dependency");

            if (dependencyList != null)
            {
               StringCollection colDependencyList = new StringCollection();

               foreach (XmlNode dependency in dependencyList)
               {
                  XmlNodeReader reader = new XmlNodeReader(dependency);
                  reader.MoveToContent();

                  if (_config.GetSetupTaskState(reader["ID"]) != SetupTaskState.Completed)
                  {
                     bDependencyComplete = false;

                     // Create a list of all the dependents.
                     //
                     XmlNode taskNode = _config.GetTaskConfiguration(reader["ID"]);
                     if (taskNode != null)
                     {
                        XmlNodeReader taskReader = new XmlNodeReader(taskNode);
                        taskReader.MoveToContent();
                        colDependencyList.Add(taskReader["Title"]);
                     }
                  }
               }

               if (bDependencyComplete == false)
               {
                  XmlNodeReader reader = new XmlNodeReader(node);
                  reader.MoveToContent();

                  strMessage = String.Format(_resources.GetString("IncompleteDependencies"), reader["Title"]);

                  for (int i = 0; i < colDependencyList.Count; i++)
                  {
                     strMessage += "\n\t";
                     strMessage += colDependencyList[i];
                  }
               }
            }
         }

         return bDependencyComplete;
      }
      #endregion

      /// <summary>
      /// With nothing active, closing is allowed. With a wizard open, the wizard decides. With only
      /// a process task running, closing is refused.
      /// </summary>
      public bool CanClose()
      {
         bool bOk = false;

         if (_activeWizard == null && _activeTask == null)
         {
            // No wizard is opened, just close the window.
            //
            bOk = true;
         }
         else if (_activeWizard != null)
         {
            // Ask the wizard if we can close.
            //
            bOk = _activeWizard.CanClose();
         }

         return bOk;
      }

      /// <summary>
      /// Lets the active wizard react to the window closing and drops the validation agent; nothing
      /// happens when no wizard is open.
      /// </summary>
      public void OnContentWindowClose()
      {
         // When the user clicks "x" to close the Setup Central window.
         // If close is allowed, also need to perform clean up.
         //
         if (_activeWizard != null)
         {
            _activeWizard.OnContentWindowClose();

            RemoveValidationController();
         }
      }
      
      /// <summary>
      /// Binds a validation agent to this form and activates it on the shared working set; skipped
      /// when an agent already exists.
      /// </summary>
      private void AddValidationContoller()
      {
         if (_validationControlAgent == null)
         {
            _validationControlAgent = new ValidationControlAgent();
            _validationControlAgent.TargetForm = this;
            _validationControlAgent.InstanceName = "SetupCentralFrame Validation Controller";
            _validationControlAgent.Activate(_sharedWorkingSet);
         }
      }

      private void RemoveValidationController()
      {
         if (_validationControlAgent != null)
         {
            _validationControlAgent.Dispose();
            _validationControlAgent = null;
         }
      }

      #region IMessageTarget Members

      /// <summary>
      /// On the close message, an open wizard makes the form close at once, and a running process
      /// task defers the close to the end of InvokeTask. With neither, or for any other message,
      /// nothing happens.
      /// </summary>
      public void ReceiveMessage(string xmlTypeDescriptor, object argument)
      {
         IMessageTypeDescriptorReader descReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);

         if (descReader.MessageId == CLOSE_SETUP_CENTRAL_MSG_ID)
         {
            if (_activeWizard != null)
            {
               this.Close();
            }
            else if (_activeTask != null)
            {
               _bCloseOnTaskComplete = true;
            }
         }
      }

      #endregion
   }
}
