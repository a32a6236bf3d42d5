using System;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Messaging;
using Sage.Windows.Forms.ELNETIA.Shared;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
    /// <summary>
    /// Gets the client ready for users to access data files and
    /// moves the data folder out of setup mode into production.
    /// </summary>
    public class GoLive : ISetupTask, IDisposable, IRequireWorkingSet
    {
        #region Private Members

        private WorkingSet _workingSet;
        private ConfigurationService _config = new ConfigurationService();
        private SetupCentralResources _resources = new SetupCentralResources();
        private string _taskID = "";

        #endregion

        /// <summary>
        /// Dispose(false) releases nothing, so _resources is freed only by an explicit Dispose.
        /// </summary>
        ~GoLive()
        {
            Dispose(false);
        }

        #region ISetupTask Members

        /// <summary>
        /// GoLive by closing all prior periods and closing setup.
        /// 
        /// If we are in setup mode, the setup state will also be changed to Production Mode.
        /// </summary>
        public bool Invoke()
        {
            // if we are in setup mode, close all prior periods
            if (_config.DataFolderSettings.SetupMode)
            {
                // WorkingSet must be assigned before Invoke, because the accounting connection is
                // taken from it.
                ServiceProxy proxy = new ServiceProxy(SharedStaticHelpers.GetAccountingConnection(this.WorkingSet), this._resources.GetString("GoLiveCaption"));                
                object obj = proxy.Execute(String.Format("{0}:{1}", "GL_Entity_Commands", "CloseAllPriorPeriods"));

                // put software into production mode
                _config.DataFolderSettings.SetupState = SetupState.Production;
            }

            //Check to see if the "Getting Started" Task has been added to the workingSet and provide Next Steps Info
            if (WorkingSet.Contains("ChecklistTaskLauncher"))
            {
                ChecklistTaskLauncher launch = (ChecklistTaskLauncher)WorkingSet.GetValue("ChecklistTaskLauncher");
                // The key can exist with a null value, so Contains alone is not enough.
                if (launch != null)
                {
                    launch.LaunchPage("ReqInfoCompletionPages/CompletionPage.html", _resources.GetString("NextStepsPageTitle"));
                }
            }

            // This is sent whether or not setup mode was on, so the setup window closes in every
            // case.
            WorkingSet.MessageBoard(WorkingSetScope.SameHost).SendMessage(new MessageTypeDescriptor("CloseSetupCentral").Xml, null);

            // Invoke always reports success; failures can only surface as exceptions.
            return true;
        }
        public bool CheckPreconditions()
        {
            bool success = true;

            // Outside setup mode, or when every earlier task is complete, this check always passes
            // without asking.
            if (_config.DataFolderSettings.SetupMode && !_config.AllPriorTasksAreComplete(this.TaskID))
            {
                // Button2 (No) is the default, so pressing Enter cancels going live. Only an
                // explicit Yes lets it go ahead with setup tasks unfinished.
                DialogResult result = MessageBox.Show(_resources.GetString("GoLiveIncompleteTasksWarning"), _resources.GetString("GoLiveCaption"), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                
                if (result == DialogResult.No)
                {
                    success = false;
                }
            }
            return success;
        }
        #endregion

        public string TaskID
        {
            get { return _taskID; }
            set { this._taskID = value; }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this._resources != null)
                {
                    this._resources.Dispose();
                }
            }
        }
        #endregion
        #region IRequireWorkingSet Members

        public WorkingSet WorkingSet
        {
            get
            {
                return this._workingSet;
            }
            set
            {
                this._workingSet = value;
            }
        }

        #endregion
    }
}
