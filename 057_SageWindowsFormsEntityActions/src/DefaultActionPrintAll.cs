/*
 * Print action that only shows a fixed message box when performed, and is enabled only when at
 * least one row is selected.
 */
#region Using directives

using System.Data;

using Sage.AOF;
using Sage.Windows.Forms.Controls;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	public class DefaultActionPrintAll : BaseActionWithEvents
	{
		protected override void OnPerform(ActionEventArgs args)
		{
			MessageBoxHelper.Show("Print hub not yet available");
		}

		/// <summary>
		/// An empty selection arrives here as a null row, which disables the action.
		/// </summary>
		protected override bool IsAvailable(DataRow dr, DataColumn dc, TaskSession ts)
		{
			if (dr != null)
			{
				return true;
			}
			return false;
		}
	}
}
