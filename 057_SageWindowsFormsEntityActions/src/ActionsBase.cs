#region Using directives

using System;
using System.Windows.Forms;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	/// <summary>
	/// Base action that has some boilerplate things for inherited classes...
	/// </summary>
	public abstract class ActionsBase : IAction
	{
		/// <summary>
		/// Executes the Action
		/// </summary>
		public void Perform()
		{
			// Perform and Available are non-virtual entry points; subclasses change behaviour only
			// through OnPerform and IsAvailable.
			OnPerform();
		}

		/// <summary>
		/// Standard way to reach behavior that determines whether the action is 
		/// available for the selected data
		/// </summary>
		/// <returns></returns>
		public bool Available()
		{
			return IsAvailable();
		}

		/// <summary>
		/// Always true unless overridden
		/// </summary>
		/// <returns></returns>
		protected virtual bool IsAvailable()
		{
			// With no override the action is always enabled, whatever data is selected.
			return true;
		}

		/// <summary>
		/// Virtual method that contains the actual behavior for the action
		/// </summary>
		protected virtual void OnPerform()
		{
			
		}
	}
}
