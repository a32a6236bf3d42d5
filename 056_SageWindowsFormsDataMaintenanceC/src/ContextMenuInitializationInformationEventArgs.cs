/*
 * Carries a list of custom context-menu options, plus an internally set action list, to handlers
 * of a context-menu setup event; CustomContextMenuOption pairs one menu item with a grid selection
 * state and a separator flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;

using Sage.Windows.Forms.EntityActions;
using Sage.AOF;
using Sage.Windows.Forms.AOF;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public class ContextMenuInitializationInformationEventArgs : EventArgs
    {
        private List<CustomContextMenuOption> _lstOptions;
        private List<EntityAction> _actions;
        /// <summary>
        /// The parameterless form leaves CustomContextMenuOptions null.
        /// </summary>
        public ContextMenuInitializationInformationEventArgs()
            : this(null)
        {
        }

        public ContextMenuInitializationInformationEventArgs(List<CustomContextMenuOption> lstOptions)
            : base()
        {
            _lstOptions = lstOptions;
        }

        /// <summary>
        /// Read-only reference, so handlers change the supplied list itself rather than replacing
        /// it.
        /// </summary>
        public List<CustomContextMenuOption> CustomContextMenuOptions
        {
            get
            {
                return _lstOptions;
            }
        }

        /// <summary>
        /// The setter is internal, so only code in this assembly can supply the actions.
        /// </summary>
        internal List<EntityAction> RawEntityActionsCollection
        {
            get { return _actions; }
            set{_actions = value;}
        }
    }
    /// <summary>
    /// Plain holder whose properties can all be replaced after construction; the parameterless
    /// constructor leaves item and context null and the separator flag false.
    /// </summary>
    public class CustomContextMenuOption
    {
        private MenuItem _menuItem;
        private GridSelectionState _context;
        private bool _bAddSeparator;
        public CustomContextMenuOption()
        {

        }

        /// <summary>
        /// Same as the three-argument form with no separator.
        /// </summary>
        public CustomContextMenuOption(MenuItem mnuItem, GridSelectionState context)
            : this(mnuItem, context, false)
        {
        }

        public CustomContextMenuOption(MenuItem mnuItem, GridSelectionState context, bool addSeparator)
        {
            _menuItem = mnuItem;
            _context = context;
            _bAddSeparator = addSeparator;
        }

        public MenuItem CustomMenuItem
        {
            get
            {
                return _menuItem;
            }
            set
            {
                _menuItem = value;
            }
        }

        public GridSelectionState DisplayContext
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }

        public bool AddSeparator
        {
            get
            {
                return _bAddSeparator;
            }
            set
            {
                _bAddSeparator = value;
            }
        }
    }
}
