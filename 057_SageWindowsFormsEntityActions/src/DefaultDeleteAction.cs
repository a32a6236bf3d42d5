/*
 * Delete action that first asks ConfirmDelete subscribers for approval. It then calls Delete on
 * each selected row that passes IsAvailable, and raises UpdateData so listeners can refresh.
 */
#region Using directives

using System;
using System.Data;
using Sage.AOF;
using System.Windows.Forms;
using Sage.Windows.Forms.Controls;

#endregion

namespace Sage.Windows.Forms.EntityActions
{
    public class DefaultDeleteAction : BaseActionWithEvents, IDeleteEvents
    {
        private string _sMessage = "TODO:Techcomm: Are you really really truely honestly sure you want to delete?";
        private string _sCaption = "TODO: Confirm Delete";

        public DefaultDeleteAction()
        {
        }

        protected override void OnPerform(ActionEventArgs args)
        {
            // A veto returns at once, so no row is touched and UpdateData is not raised.
            if (!DeleteConfirmed())
                return;

            foreach (DataRow dr in args.SelectedRows)
            {
                // Each row is checked again one by one; under the inherited rule, only non-null
                // rows are marked deleted.
                if (IsAvailable(dr, null, args.TaskSession))
                {
                    dr.Delete();
                }
            }

            this.FireUpdateData(this, new EventArgs());
        }

        public event EventHandler<ConfirmMessageEventArgs> ConfirmDelete;

        /// <summary>
        /// With no subscriber, the delete goes ahead without asking; otherwise any handler that
        /// sets Cancel on the shared args vetoes it.
        /// </summary>
        protected virtual bool DeleteConfirmed()
        {
            // There are no listeners so we do not need to show a confirmation message.
            if (ConfirmDelete == null)
                return true;

            ConfirmMessageEventArgs args = new ConfirmMessageEventArgs(_sMessage, _sCaption);
            ConfirmDelete(this, args);

            return !args.Cancel;
        }
    }
}
