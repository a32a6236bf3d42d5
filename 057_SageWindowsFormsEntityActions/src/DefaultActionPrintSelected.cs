/*
 * Inherits the print-all behaviour unchanged: both overrides only call the base, so it shows the
 * same message and follows the same availability rule.
 */
#region Using directives

using System.Data;

using Sage.AOF;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	public class DefaultActionPrintSelected : DefaultActionPrintAll
	{
		protected override void OnPerform(ActionEventArgs args)
		{
			base.OnPerform(args);
		}

		protected override bool IsAvailable(DataRow dr, DataColumn dc, TaskSession ts)
		{
 			return base.IsAvailable(dr, dc, ts);
		}
	}
}
