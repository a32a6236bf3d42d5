using System;
using Sage.Reflection;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// This policy enforces a no other task is active rule for task eligibility
	/// </summary>
	/// <remarks>
	///	The policy is false if any other task is active and true if no other task is active.
	///	The policy is re-evalauted upon start or finish of any other task.
	/// </remarks>
	public class NoOtherActiveTaskPolicy : BasicPolicy
	{
		/// <summary>
		/// Default constructor
		/// </summary>
		public NoOtherActiveTaskPolicy()
		{
		}

		/// <summary>
		/// Initializes a policy class.
		/// </summary>
		/// <param name="appshell"></param>
		public override void DoInitialize(IAppShell appshell)
		{
			// The base stores the app shell, which the provider lookup below needs.
			base.DoInitialize(appshell);

			IActiveTaskRegistryProvider provider = this.AppShell as IActiveTaskRegistryProvider;
			if (provider == null)
			{
				throw new NotImplementedException(Strings.AppShellDoesNotImplementIActiveTaskRegistryProvider);
			}
			// Each registry change re-applies the policy, so the task follows other tasks starting
			// and finishing; the handler is never removed.
			provider.ActiveTaskRegistry.RegistryChanged +=new ActiveTaskRegistryChangedHandler(RegistryChanged);
		}

		private void RegistryChanged(object sender, ActiveTaskRegistryChangedArgs arguments)
		{
			ApplyTaskPolicy();
		}

		protected override bool PolicyValue()
		{
			return !AnyActiveModelessTasksButMe();
		}

		/// <remarks>Exclude self and modal tasks</remarks>
		private bool AnyActiveModelessTasksButMe()
		{
			bool otherRunning = false;
			if (AppShell != null)
			{
				IActiveTaskRegistryProvider provider = (IActiveTaskRegistryProvider)AppShell;
				// With an empty registry the loop is skipped and the answer is false.
				if (provider.ActiveTaskRegistry.Count >= 1) 
				{
					foreach (ITask task in provider.ActiveTaskRegistry.RunningTasks)
					{
						// Needs Apply to have set the task; before that the Task accessor throws.
						if (task.ID != this.Task.ID)  //exclude self
						{
							INamedProperty namedPropObj = task as INamedProperty;
							// Running tasks must expose a boolean IsModal property; modal tasks do
							// not block this task.
							if (!(bool)(namedPropObj.GetPropertyValue("IsModal")))
							{
								otherRunning = true;
								break;
							}
						}
					}
				}
			}
			return otherRunning;
		}

		public override string GetPolicyDescription(bool turnOn)
		{
			if (turnOn)
				return TaskPolicyStrings.NO_TASK_ACTIVE_ON;
			else
				return TaskPolicyStrings.NO_TASK_ACTIVE_OFF;

		}
	}
}
