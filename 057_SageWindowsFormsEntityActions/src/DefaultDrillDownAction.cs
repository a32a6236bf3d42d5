#region Using directives

using System;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	/// <summary>
	/// Drills down from the selected row: tells whoever shows the data (the data-maintenance
	/// control) to open the view that the action's drill-down metadata names.
	/// </summary>
	public class DefaultDrillDownAction : BaseActionWithEvents, INotifyDrillDownAction
	{
		public event EventHandler DrillDownActionInvoked;

		protected override void OnPerform(ActionEventArgs args)
		{
			if (DrillDownActionInvoked != null)
				DrillDownActionInvoked(this, EventArgs.Empty);
		}
	}
}
