/*
 * Runs an SDI window task after an optional setup-wizard warning and a per-application user-count
 * check, and registers it once per process in the shared active-task registry. LoadFromXml reads
 * an optional application abbreviation and call context from the task node. It then subscribes a
 * close handler keyed by the task ID, which unregisters the task and decrements the user count.
 * The call-context suppression flag is cleared after every execution attempt, so it affects only
 * the first run after loading.
 */
using System;
using System.Diagnostics;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using Sage.UI.AppShell;
using Sage.Messaging;

using Sage.ApplicationServices.UI;

namespace Sage.ApplicationServices.UI.Desktop
{
	public class tsSDIWindowTask : SDIWindowTask
	{
		private static readonly string APP_ABBREVIATION_ATTRIBUTE = "AppAbbreviation";
		private static readonly string CONTENTWINDOW_CLOSE_MSG = "ContentWindow.Close:{0}";
		private static readonly string CONTENTWINDOW_CLOSE_PREFIX = "ContentWindow.Close";
        /// <summary>
        /// The call-context value and the extended-data attribute name share this text; the
        /// call-context check ignores case.
        /// </summary>
        private static readonly string SUPPRESS_SETUP_WARNING = "SuppressSetupWarning";
        private static readonly string SUPPRESS_SETUP_WARNING_ATTRIBUTE = "SuppressSetupWarning";
        
        protected static readonly string CALL_CONTEXT_ATTRIBUTE = "CallContext";

		private string _appAbbreviation;
		private IUseCounter _useCountManager;

        /// <summary>
        /// Set when CallContext equals SuppressSetupWarning and reset at the end of every
        /// ExecuteTask.
        /// </summary>
        private bool _bSuppressStartupWarningForCurrentContext;

		public tsSDIWindowTask()
		{
			// no-arg constructor reflection instantiation contract
		}

        protected override bool CanTaskExecute()
        {
            // The warning dialog is shown only if the base check passes, because &&
            // short-circuits.
            return base.CanTaskExecute() && this.ContinueExcecute();
        }

        protected override void ExecuteTask(ITaskReference outerTask)
		{
			if (CanTaskExecute())
			{
				// Without an AppAbbreviation there is no user limit. Otherwise Increment must
				// return true, and false leads to the "all licenses used" message.
				if (AppAbbreviation == null || UseCountManager.Increment())
				{
					lock (ActiveTaskRegistry)
						{
                        ITaskInstance[] runningTasks = ActiveTaskRegistry.RunningTaskInstances(this.ID);
                        if (runningTasks == null || runningTasks.Length == 0)
                        {
                            ActiveTaskRegistry.Register(this, Process.GetCurrentProcess().Id);
                         }
						}
					base.ExecuteTask(outerTask);
				}
				else
				{
					int maxUsers = UseCountManager.MaxCount;

					String message = String.Format("This task is licensed for {0} user{1}. Currently all licenses are being used.\n" + 
						"No additional operators can access the software at this time. Try again later or call your solution provider to allow additional operators access.",
						maxUsers, (maxUsers > 1) ? "s" : "");

					MessageBox.Show(message, ShortName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
			}

            _bSuppressStartupWarningForCurrentContext = false;
		}
		
		protected override void LoadFromXml(XmlNode taskNode)
		{
			base.LoadFromXml(taskNode);
			SetAppAbbreviation(taskNode);
            SetCurrentCallContext(taskNode);
			RegisterForMessages();
		}

        protected override void SetIcon(XmlNode taskNode)
        {
            // Without an image manager, no icon is set at all, not even by the base.
            if (_appshell.ImageManager == null)
            {
                return;
            }

            base.SetIcon(taskNode);
            
            // Index 0 counts as no icon and falls back to the Solvinor pair. A task already using
            // the Solvinor icon also gets its matching disabled icon.
            if (_iconIndex == 0)
            {
                _iconIndex = _appshell.ImageManager.IndexOfIcon("SolvinorTask");
			    _disabledIconIndex = _appshell.ImageManager.IndexOfIcon("SolvinorDisabledTask");
            }
            else
            {
                if (_iconIndex == _appshell.ImageManager.IndexOfIcon("SolvinorTask"))
			    {
					_disabledIconIndex = _appshell.ImageManager.IndexOfIcon("SolvinorDisabledTask");
				}
            }
        }

		private void RegisterForMessages()
		{
			MessageTargetDispatcher.RegisterMessageTargetWithReturnDelegate(String.Format(CONTENTWINDOW_CLOSE_MSG, ID), this, "ContentWindowCloseMessageHandler");
		}

		private string ContentWindowCloseMessageHandler(string xmlTypeDescriptor, object argument)
		{
			IMessageTypeDescriptorReader argTypeReader = new MessageTypeDescriptorReader(xmlTypeDescriptor);
			if (argTypeReader.MessageId.StartsWith(CONTENTWINDOW_CLOSE_PREFIX))
			{
				Trace.WriteLine(">>> Before Lock in Close Handler");
				lock (ActiveTaskRegistry)
				{
					ActiveTaskRegistry.Unregister(this, Process.GetCurrentProcess().Id);
				}
				Trace.WriteLine(">>> After Lock in Close Handler");

				// Like ExecuteTask, only tasks with an abbreviation use a counter.
				if (AppAbbreviation != null)
				{
					UseCountManager.Decrement();
				}
			}

			return new SuccessResponse().Xml;;
		}

		private void SetAppAbbreviation(XmlNode taskNode)
		{

			XmlNode appAbbreviation = taskNode.Attributes.GetNamedItem(APP_ABBREVIATION_ATTRIBUTE);
			if (appAbbreviation != null)
			{
				this.AppAbbreviation = appAbbreviation.Value;
			}
		}

		private IUseCounter UseCountManager
		{
			get
			{
				// The counter is created on first use and cached; it stays null while
				// AppAbbreviation is null.
				if (_useCountManager == null && AppAbbreviation != null)
				{
					_useCountManager = AccountingUseCountManagerFactory.Create(AppAbbreviation);
				}
				return _useCountManager;
			}
		}

        private void SetCurrentCallContext(XmlNode taskNode)
        {
            XmlNode callContextAttribute = taskNode.Attributes.GetNamedItem(CALL_CONTEXT_ATTRIBUTE);
            if (callContextAttribute != null)
            {
                // Any other CallContext value clears the flag, and an absent attribute leaves it
                // unchanged.
                _bSuppressStartupWarningForCurrentContext = String.Compare(callContextAttribute.Value, SUPPRESS_SETUP_WARNING, true) == 0;
            }
        }

        private bool ContinueExcecute()
        {
            if (!SuppressStartupWarning()) 
            {
                SetupWizardWarning setupWizardWarning = new SetupWizardWarning();
                // Only a positive result lets the task run; zero or negative cancels it.
                int result = setupWizardWarning.Show();  
                
                if (result > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return true;
            }
        }

        private bool SuppressStartupWarning()
        {
            bool currentContextValue = this._bSuppressStartupWarningForCurrentContext;
            if (!currentContextValue)
            {
                // When the call context does not suppress the warning, a SuppressSetupWarning
                // attribute on the extended task data is read as an XML boolean ("true" or "1").
                // An invalid value keeps the warning on.
                if (this.ExtendedTaskDataNode != null)
                {
                    XmlNode globalConfigNode = this.ExtendedTaskDataNode.Attributes.GetNamedItem(tsSDIWindowTask.SUPPRESS_SETUP_WARNING_ATTRIBUTE);
                    if (globalConfigNode != null)
                    {
                        try
                        {
                            currentContextValue = XmlConvert.ToBoolean(globalConfigNode.Value);

                        } 
                        catch (System.FormatException)
                        {
                            // ignore format exceptions to avoid blocking the user
                        }
                    }
                }
            }
            return currentContextValue;
        }
        public string AppAbbreviation
		{
			get { return _appAbbreviation; }
			set { _appAbbreviation = value; }
		}

		/// <summary>
		/// Hides the base IsModal only when accessed through this type: it reads false and ignores
		/// writes.
		/// </summary>
		public new bool IsModal
		{
			get {return false;}
			set {}
		}
	}
}
