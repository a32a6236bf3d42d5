/*
 * Runs a silent check-posting task and holds the wizard until that task finishes. On activation it
 * loads the wait message and subscribes to the shell's active task registry. It then finds the
 * task XML through a text key, records the task's ID, sets the active flag and launches the task.
 * A modal wait dialog polls that flag until the registry handler clears it when the task
 * unregisters. Deactivation unsubscribes and clears the recorded ID.
 */
using Sage.Data.AOF;
using Sage.AOF;
using Sage.Data;
using Sage.Data.ELNETIA;
using Sage.UI.AppShell;
using Sage.Business.ELNETIA;
using Sage.Business.Shared;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.ELNETIA.Controls;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	public class PRSilentPostCheckElement : NonUIElementsBase  
	{
		private WorkingSet _wSet = null;
		private IActiveTaskRegistry _taskRegistry = null;
		private string _taskID = null;
		private bool _bTaskActive = false;
		private string _sPostChecksMessage;

		public PRSilentPostCheckElement(object workingSet)  
			:base(workingSet)
		{
			_wSet = WorkingSetReference();					
		}

		public override bool OnElementActivate()
		{
			InitializeText();

			// Subscribing before the task is launched means an unregistration from a task that
			// ends quickly is still seen.
			TaskRegistry.RegistryChanged += new ActiveTaskRegistryChangedHandler(TaskRegistry_RegistryChanged);

			TextService ts = _wSet.GetValue("TextService") as TextService;
			if (ts != null)
			{
				string sTaskXML = SharedStaticHelpers.GetTaskXML(_wSet, ts.GetText(@"//PRPages//ManualChecksPage//SilentPostChecksTaskXmlKey"));
				_taskID = SharedStaticHelpers.GetTaskID(sTaskXML);
				// The flag is raised before the task starts. If no TextService is found, the flag
				// stays false and the wait below returns at once.
				_bTaskActive = true;
				SharedStaticHelpers.InvokeTaskFromXml(_wSet, sTaskXML, true);
			}

			//Block the wizard until the post checks task completes
			WaitProgress.ShowDialog(new WorkerDelegate(WaitForPostChecksToComplete), _sPostChecksMessage);
			return base.OnElementActivate();
		}

		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			TaskRegistry.RegistryChanged -= new ActiveTaskRegistryChangedHandler(TaskRegistry_RegistryChanged);
			_taskID = null;
			return base.OnElementDeactivate(eDirection);
		}

		private void InitializeText()
		{
			TextService ts = _wSet.GetValue("TextService") as TextService;
			if (ts != null)
			{
				_sPostChecksMessage = ts.GetText("//PRPages//ManualChecksPage//PostBegBalCheckMessage");
			}
		}

		#region Methods to block the wizard till the manual checks have been posted
		/// <summary>
		/// Runs as the WaitProgress worker and checks the flag every 500 ms. It returns only after
		/// the registry handler sets the flag to false.
		/// </summary>
		private void WaitForPostChecksToComplete(object sender, WorkerEventArgs args)
		{
			//Just block the wizard from progressing till postchecks task is active
			while (_bTaskActive)
			{
				System.Threading.Thread.Sleep(500);
			}
		}

		private IActiveTaskRegistry TaskRegistry
		{
			get
			{
				if (_taskRegistry == null)
				{
					// If the shell provider is missing, the registry stays null and the lookup is
					// tried again on the next access.
					IActiveTaskRegistryProvider provider = (IActiveTaskRegistryProvider)_wSet.GetValue("AppShell");
					if (provider != null)
					{
						_taskRegistry = provider.ActiveTaskRegistry; 
					}
				}

				return _taskRegistry;
			}
		}
		private void TaskRegistry_RegistryChanged(object sender, ActiveTaskRegistryChangedArgs e)
		{
			// Tasks being registering would be the first event to be fired. ignore
			if (!e.Registering)
			{
				// A null or empty recorded ID lets any task that unregisters end the wait.
				if ((e.Task.ID == _taskID) || (_taskID == null) || (_taskID == string.Empty))
				{
					_bTaskActive = false;
				}
			}
		}

		#endregion
	}
}
