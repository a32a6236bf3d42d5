/*
 * Export action that sends a fixed message type through the session's message board to export all
 * data to Excel; it is always available.
 */
#region Using directives

using System.Data;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Messaging;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
	public class ExportAllToExcelAction : BaseActionWithEvents
	{
		protected override bool IsAvailable(DataRow dr, DataColumn dc, TaskSession ts)
		{
			return true;
		}

		protected override void OnPerform(ActionEventArgs args)
		{
			// TaskSession must actually be a WorkingSetV1, or this cast throws.
			WorkingSetV1 session = (WorkingSetV1)args.TaskSession;
			Sage.Messaging.MessageBoardV1 mbe = session.MessageBoard();

			MessageTypeDescriptor name = new MessageTypeDescriptor("ExporttoExcelAll");
			mbe.SendMessage(name.Xml, this);
		}
	}
}
