/*
 * Passes the custom toolbar item list to a SetCustomToolStripItems handler and carries back the
 * raw entity action list; ActionsToolbar hands in its own list and reads both properties after the
 * handler returns.
 */
using System;
using System.Collections.Generic;

using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using System.Windows.Forms;

using Sage.Windows.Forms.EntityActions;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class ToolStripInitializationInformationEventArgs : EventArgs
    {
        private List<ToolStripItem> _lstItems;
        private List<EntityAction> _actions;
        public ToolStripInitializationInformationEventArgs()
            : this(null)
        {
        }

        /// <summary>
        /// The list is kept by reference, not copied, so items a handler adds land in the caller's
        /// list.
        /// </summary>
        public ToolStripInitializationInformationEventArgs(List<ToolStripItem> lstCustomItems)
            : base()
        {
            _lstItems = lstCustomItems;
        }

        public List<ToolStripItem> CustomToolStripItems
        {
            get
            {
                return _lstItems;
            }
        }

        /// <summary>
        /// Internal setter: only handlers in this assembly can supply the actions, otherwise it
        /// stays null.
        /// </summary>
        internal List<EntityAction> RawEntityActionsCollection
        {
            get { return _actions; }
            set { _actions = value; }
        }
    }
}
