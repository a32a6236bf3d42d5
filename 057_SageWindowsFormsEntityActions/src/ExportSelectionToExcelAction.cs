/*
 * Export action that posts a fixed selection-export message to the session's message board, naming
 * itself as sender.
 */
#region Using directives

using System.Data;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Messaging;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	public class ExportSelectionToExcelAction : BaseActionWithEvents
	{
		protected override bool IsAvailable(DataRow dr, DataColumn dc, TaskSession ts)
		{
			// Keeps the base rule, so an empty selection, which arrives as a null row, disables
			// the action.
			return base.IsAvailable(dr, dc, ts);
		}

		protected override void OnPerform(ActionEventArgs args)
		{
			WorkingSetV1 session = (WorkingSetV1)args.TaskSession;
			Sage.Messaging.MessageBoardV1 mbe = session.MessageBoard();

			MessageTypeDescriptor name = new MessageTypeDescriptor("ExporttoExcelSelection");

			mbe.SendMessage(name.Xml, this);
		}
	}
}
