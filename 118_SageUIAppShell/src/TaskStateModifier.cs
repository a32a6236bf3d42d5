using System;
using Sage.Diagnostics;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Provides common code that applies task policies to set the visible/enabled state of a task.
	/// </summary>
	internal abstract class TaskStateModifier
	{
		#region Properties and Methods

		/// <summary>
		/// A state modifier object manipulates states of a task via the StateManager
		/// object.
		/// </summary>
		public ITaskStateManager StateManager
		{
			// Set by BasePolicy.DoApply before each apply; both concrete modifiers throw while it
			// is null.
			get { return m_myTaskStateManager; }
			set { m_myTaskStateManager = value; }
		}

        /// <summary>
        /// ApplyTaskPolicy must be overridden by derived classes.  It uses the result
        /// of the policy evaluation to set the enabled or visible state of a Task, or
        /// perform some other custom action on the task.
        /// </summary>
        /// <param name="turnOn">Result of policy evaluation...true to turn something on</param>
        /// <param name="reason">Reason why policy change is occuring, usually called
        /// by BasePolicy</param>
        /// <remarks>This may be too narrow in construction to provide for future state modification.</remarks>
		public abstract void ApplyTaskPolicy(bool turnOn, string reason);

		/// <summary>
		/// Constructor
		/// </summary>
		protected TaskStateModifier ()
		{
		}

		/// <summary>
		/// StateManager variable
		/// </summary>
		private ITaskStateManager m_myTaskStateManager;

		#endregion Properties and Methods
	}

	/// <summary>
	/// State modifier for custom actions; applying it raises an exception.
	/// </summary>
	/// <remarks>Other PolicyModifiers might be implemented to provide for other behavior
	/// as regards policies.
	/// </remarks>
	internal class UndefinedStateModifier : TaskStateModifier
	{
		public UndefinedStateModifier()
		{
		}

		public override void ApplyTaskPolicy(bool turnOn, string reason)
		{
			// Reached when the action is Custom or unrecognized and the policy did not override
			// DoApply.
			throw new Exception(Strings.TaskPolicyTypeUndefined);
		}
	}

    /// <summary>
    /// Enables or disables a task.
    /// </summary>
	internal class EnabledStateModifier : TaskStateModifier
	{
		/// <summary>
		/// Enum constants provide constructor values which define the semantics
		/// of the enabled/disabled modifier.
		/// </summary>
		public enum Action
		{
			/// <summary>
			/// Constant for Action property of EnabledStateModifier
			/// </summary>
			Enable,
			/// <summary>
			/// Constant for Action property of EnabledStateModifier
			/// </summary>
			Disable
		}

		/// <summary>
		/// The default constructor leaves Enable, the first enum value, so true enables the task.
		/// </summary>
		private Action m_Action;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public EnabledStateModifier()
		{
		}

		/// <summary>
		///  Constructor method accepting actions for initialization.
		/// </summary>
		/// <param name="action">Enable or Disable.</param>
		public EnabledStateModifier(Action action)
		{
			m_Action = action;
		}

		/// <summary>
		/// Performs enabled-state modification of a task.
		/// </summary>
		/// <param name="turnOn">True to request policy modification</param>
		/// <param name="reason">String for logging purposes</param>
		/// <exception cref="NullReferenceException">State manager not set.</exception>
		public override void ApplyTaskPolicy(bool turnOn, string reason)
		{
			// With Disable, a true policy value disables the task: true becomes false before it is
			// set.
			if (m_Action == Action.Disable)
			{
				turnOn = !turnOn;	// negate the policy value
			}
			if (StateManager != null)
			{
				StateManager.SetEnabled(this, turnOn, reason);
			}
			else
			{
				throw new NullReferenceException(Strings.StateManagerNotSet);
			}
		}
	}

	/// <summary>
	/// Shows or hides a Task.
	/// </summary>
	internal class VisibleStateModifier : TaskStateModifier
	{
		/// <summary>
		/// Enum constants provide constructor values which define the semantics
		/// of the visible/hidden policy implementation.
		/// </summary>
		public enum Action
		{
			/// <summary>
			/// Constants for Action property of VisibleStateModifier
			/// </summary>
			Show,
			/// <summary>
			/// Constants for Action property of VisibleStateModifier
			/// </summary>
			Hide
		}

		/// <summary>
		/// The default constructor leaves Show, the first enum value, so true makes the task
		/// visible.
		/// </summary>
		private Action m_Action;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public VisibleStateModifier()
		{
		}

		/// <summary>
		/// Constructor providing initial values for members.
		/// </summary>
		/// <param name="action">Hide or Show.</param>
		public VisibleStateModifier(Action action)
		{
			m_Action = action;
		}

		/// <summary>
		/// Visibility state modify operation utilized by policies to apply 
		/// visible / hidden policy behavior to a Task.
		/// </summary>
		/// <param name="turnOn">Requested visibility state.</param>
		/// <param name="reason">String used for valid logging.</param>
		/// <exception cref="NullReferenceException">State manager not set.</exception>
		public override void ApplyTaskPolicy(bool turnOn, string reason)
		{
			// With Hide, a true policy value hides the task: true becomes false before it is set.
			if (m_Action == Action.Hide)
			{
				turnOn = !turnOn;	// negate the policy value
			}
			if (StateManager != null)
			{
				// Passes the modifier itself as the source, along with the reason text built from
				// the un-negated policy value.
				StateManager.SetVisible(this, turnOn, reason);
			}
			else
			{
				throw new NullReferenceException(Strings.StateManagerNotSet);
			}
		}
	}
}
