/*
 * Carries the entity action behind an action event, as ActionsToolbar raises it for a clicked
 * item; being a CancelEventArgs, it also has a settable Cancel flag.
 */
using System.Windows.Forms;
using System.ComponentModel;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;

using Sage.Windows.Forms.EntityActions;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class EntityActionEventArgs : CancelEventArgs
    {
        private EntityAction _eAction;

        public EntityActionEventArgs(EntityAction ea)
        {
            _eAction = ea;
        }

        public EntityAction CurrentEntityAction
        {
            get { return _eAction; }
        }
    }
}
