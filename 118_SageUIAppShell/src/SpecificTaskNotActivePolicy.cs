using System;
using Sage.Reflection;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Policy based on whether a specific task is active or not
	/// </summary>
	public class SpecificTaskNotActivePolicy : BasicPolicyWithInfo
	{
		/// <summary>
		/// Constants that specify element names to use when building Xml
		/// </summary>
		protected static string SPECIFIC_TASK_INFO = "SpecificTaskInfo";
		/// <summary>
		/// Specifies element names to use when building Xml
		/// </summary>
		protected static string OTHER_TASK_ATTRIB = "OtherTask";
		/// <summary>
		/// Specifies element names to use when building Xml
		/// </summary>
		protected static string SOLVINORTASKID_PROPERTY_NAME = "SolvinorTaskID";

		int m_otherTaskIdx;

		/// <summary>
		/// Constructor
		/// </summary>
		public SpecificTaskNotActivePolicy() : base(SPECIFIC_TASK_INFO)
		{
			// OtherTask is optional, so a policy without it compares task IDs against an empty
			// string.
			m_otherTaskIdx = AttributeList.Add(new OptionalPolicyAttribute(OTHER_TASK_ATTRIB));
		}

		/// <summary>
		/// Performs required initialization for a policy.
		/// </summary>
		/// <param name="appshell"></param>
		public override void DoInitialize(IAppShell appshell)
		{
			base.DoInitialize(appshell);

			IActiveTaskRegistryProvider provider = this.AppShell as IActiveTaskRegistryProvider;
			if (provider == null)
			{
				throw new NotImplementedException(Strings.AppShellDoesNotImplementIActiveTaskRegistryProvider);
			}
			// Re-evaluates on each registry change so the task reacts when the named task starts
			// or stops.
			provider.ActiveTaskRegistry.RegistryChanged +=new ActiveTaskRegistryChangedHandler(RegistryChanged);
		}

		private void RegistryChanged(object sender, ActiveTaskRegistryChangedArgs arguments)
		{
			ApplyTaskPolicy();
		}

		protected override bool PolicyValue()
		{
			string otherTask = ((PolicyAttributeBase)AttributeList[m_otherTaskIdx]).Value;

			IActiveTaskRegistryProvider provider = this.AppShell as IActiveTaskRegistryProvider;
			// Checked again on each evaluation because this can run before DoInitialize has
			// verified the shell.
			if (provider == null)
			{
				throw new NotImplementedException(Strings.AppShellDoesNotImplementIActiveTaskRegistryProvider);
			}
			bool result = false;
			foreach (ITask task in provider.ActiveTaskRegistry.RunningTasks)	
			{
				// The match is exact and ordinal-insensitive only as far as String.CompareTo's
				// culture rules go; the first match ends the search.
				if (task.ID.CompareTo(otherTask) == 0)
				{
					result = true;
					break;
				}
			}
			// True means the named task is not running; with no running tasks the result is true.
			return !result;
		}

		public override string GetPolicyDescription(bool turnOn)
		{
			if (turnOn)
				return TaskPolicyStrings.SPECIFIC_TASK_ACTIVE_ON;
			else
				return TaskPolicyStrings.SPECIFIC_TASK_ACTIVE_OFF;
		}
	}

}
