/*
 * Builds a toolbar from entity action metadata plus caller-supplied items, and reports clicks back
 * as entity actions. A caller subscribes to SetCustomToolStripItems and then calls
 * CreateUIElementsFromActions. Its handler fills the custom item list and hands back the raw
 * action list, after which the old buttons, click handlers and action-to-item map are cleared and
 * rebuilt. Actions with a parent group become menu items under a shared drop-down, the rest become
 * plain buttons, and custom items follow after a separator. Clicks are mapped back to their action
 * through the shared map and raised as ActionPerformed, while UpdateUI enables or disables items
 * through the same map.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sage.Windows.Forms.DataMaintenanceControl
{
    public sealed class ActionsToolbar : UserControl
    {
        #region Designer code

        private Syncfusion.Windows.Forms.Tools.ToolStripEx tseCommands;
        private IContainer components;

        /// <summary>
        /// Designer layout: a single ToolStripEx docked to fill the control, which is the only
        /// container the build code below adds items to.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionsToolbar));
            tseCommands = new Syncfusion.Windows.Forms.Tools.ToolStripEx();
            SuspendLayout();

            tseCommands.CollapsedDropDownButtonImage = null;
            tseCommands.CollapsedDropDownButtonText = "";
            tseCommands.DefaultDropDownDirection = ToolStripDropDownDirection.BelowRight;
            tseCommands.Dock = DockStyle.Fill;
            tseCommands.ForeColor = Color.MidnightBlue;
            tseCommands.GripStyle = ToolStripGripStyle.Hidden;
            tseCommands.Image = (Image)resources.GetObject("tseCommands.Image");
            tseCommands.Location = new Point(0, 0);
            tseCommands.Name = "tseCommands";
            tseCommands.OfficeColorScheme = Syncfusion.Windows.Forms.Tools.ToolStripEx.ColorScheme.Black;
            tseCommands.ShowCaption = false;
            tseCommands.Size = new Size(567, 29);
            tseCommands.State = Syncfusion.Windows.Forms.Tools.ToolStripEx.ToolStripExState.Normal;
            tseCommands.TabIndex = 4;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = SystemColors.Control;
            Controls.Add(tseCommands);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Name = "ActionsToolbar";
            Size = new Size(567, 29);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion Designer code

        /// <summary>
        /// Action list handed back by the SetCustomToolStripItems handler; read only when buttons
        /// are generated.
        /// </summary>
        private List<Sage.Windows.Forms.EntityActions.EntityAction> _lstRawEntityActions;
        private List<ToolStripItem> _lstCustomToolItems;
        /// <summary>
        /// Maps each action to the one toolbar button or menu item built for it; group drop-downs
        /// are never entered, so neither UpdateUI nor a click reaches them.
        /// </summary>
        private Dictionary<Sage.Windows.Forms.EntityActions.EntityAction, ToolStripItem> _referenceTable;

        /// <summary>
        /// Handle this event to tap into the button click events
        /// </summary>
        [Description("Subscribe to this event if you want to know when an action toolbar button is clicked")]
        [Category("Action Toolbar Events")]
        public event EventHandler<EntityActionEventArgs> ActionPerformed;

        [Description("Subscribe to this event if you want to provide the non entity action buttons to be placed on toolbar.")]
        [Category("Action Toolbar Events")]
        public event EventHandler<ToolStripInitializationInformationEventArgs> SetCustomToolStripItems;

        public ActionsToolbar()
        {
            _referenceTable = new Dictionary<Sage.Windows.Forms.EntityActions.EntityAction, ToolStripItem>();
            InitializeComponent();
        }

        /// <summary>
        /// Created on first read, so the list handed to the event args is never null.
        /// </summary>
        private List<ToolStripItem> CustomToolStripItems
        {
            get
            {
                if (_lstCustomToolItems == null)
                {
                    _lstCustomToolItems = new List<ToolStripItem>();
                }
                return _lstCustomToolItems;
            }
        }

        /// <summary>
        /// Method to be called after subscribing to the SetCustomToolStripItems event
        /// </summary>
        public void CreateUIElementsFromActions()
        {
            // With no subscriber the method returns without touching the toolbar, so the previous
            // items stay.
            if (SetCustomToolStripItems != null)
            {
                // The same list object is cleared and handed to the handler, which fills it in
                // place.
                CustomToolStripItems.Clear();
                ToolStripInitializationInformationEventArgs e = new ToolStripInitializationInformationEventArgs(CustomToolStripItems);
                SetCustomToolStripItems.Invoke(this, e);
                // RawEntityActionsCollection has an internal setter, so only handlers in this
                // assembly can supply actions; if none is set it stays null and is passed on as
                // such.
                _lstRawEntityActions = e.RawEntityActionsCollection;
                // The args return the very list they were built with, so this keeps the reference
                // the handler filled.
                _lstCustomToolItems = e.CustomToolStripItems;

                // Old handlers must be detached while _EventHandlers still lists the old items,
                // and the map emptied, before rebuilding; a leftover entry for the same action
                // would make Dictionary.Add in AssignGeneralProperties throw.
                UnregisterEvents();
                _referenceTable.Clear();
                tseCommands.Items.Clear();

                GenerateUI();
            }
        }

        /// <summary>
        /// Enables or disables the toolbar item that belongs to the given action.
        /// </summary>
        public void UpdateUI(bool bEnable, Sage.Windows.Forms.EntityActions.EntityAction ea)
        {

            // An action with no built item, such as one without a ToolStripButton display
            // property, is ignored.
            if (_referenceTable.ContainsKey(ea))
            {
                _referenceTable[ea].Enabled = bEnable;
            }
        }

        private void GenerateToolStripButtons()
        {
            // Iterating a SortedDictionary yields actions in ascending key order, which sets their
            // left-to-right order on the toolbar.
            SortedDictionary<int, Sage.Windows.Forms.EntityActions.EntityAction> entityActions = Sage.Windows.Forms.EntityActions.EntityActionMetadataReader.GetSortedEntityActionsPerType(Sage.Windows.Forms.EntityActions.DisplayMethodType.ToolStripButton, _lstRawEntityActions);
            foreach (Sage.Windows.Forms.EntityActions.EntityAction ea in entityActions.Values)
            {
                // Only the first ToolStripButton display property of an action is used; the break
                // skips later ones, so each action gets at most one item.
                foreach (Sage.Windows.Forms.EntityActions.ActionDisplayProperty adp in ea.ActionDisplayProperties)
                {
                    if (adp.DisplayMethodType != Sage.Windows.Forms.EntityActions.DisplayMethodType.ToolStripButton)
                        continue;
                    CreateToolStripItems(adp, ea);
                    break;
                }
            }
        }

        private void CreateToolStripItems(Sage.Windows.Forms.EntityActions.ActionDisplayProperty adp, Sage.Windows.Forms.EntityActions.EntityAction ea)
        {
            // A null or empty ParentGroup means a top-level button; any other value nests the
            // action under that group's drop-down.
            if (adp.ParentGroup != null && adp.ParentGroup.Length > 0)
            {
                CreateParentButton(adp, ea);
                return;
            }

            CreateActionButton(adp, ea);
        }

        private void CreateParentButton(Sage.Windows.Forms.EntityActions.ActionDisplayProperty adp, Sage.Windows.Forms.EntityActions.EntityAction ea)
        {
            ToolStripDropDownButton parentButton = null;
            // Groups are matched by their Name, which is set to the group name whatever the
            // display style, so all actions naming a group share one drop-down.
            foreach (object ctrl in tseCommands.Items)
            {
                ToolStripDropDownButton ddButton = ctrl as ToolStripDropDownButton;
                if (ddButton == null)
                    continue;
                if (ddButton.Name == adp.ParentGroup)
                {
                    parentButton = ddButton;
                    break;
                }
            }
            // The first action naming a group creates the drop-down, which takes its image, text
            // and position from that action's display property; later actions of the group only
            // add menu items.
            if (parentButton == null)
            {
                ToolStripDropDownButton tsDropDownButton = new ToolStripDropDownButton();
                AssignGeneralProperties(adp, ea, tsDropDownButton, true);
                tseCommands.Items.Add(tsDropDownButton);
                parentButton = tsDropDownButton;
            }
            CreateChildAction(adp, ea, parentButton);
        }

        private void CreateActionButton(Sage.Windows.Forms.EntityActions.ActionDisplayProperty adp, Sage.Windows.Forms.EntityActions.EntityAction ea)
        {
            ToolStripButton tsbItem = new ToolStripButton();
            AssignGeneralProperties(adp, ea, tsbItem, false);
            // The delegate is kept in _EventHandlers so UnregisterEvents can remove this exact
            // handler on the next rebuild or on dispose.
            EventHandler eClickHandler = new EventHandler(ActionButtonClick);
            tsbItem.Click += eClickHandler;
            _EventHandlers[tsbItem] = eClickHandler;
            tseCommands.Items.Add(tsbItem);
        }

        private void CreateChildAction(Sage.Windows.Forms.EntityActions.ActionDisplayProperty adp, Sage.Windows.Forms.EntityActions.EntityAction ea, ToolStripDropDownButton parentButton)
        {
            ToolStripMenuItem tsbItem = new ToolStripMenuItem();
            AssignGeneralProperties(adp, ea, tsbItem, false);
            EventHandler eClickHandler = new EventHandler(ActionButtonClick);
            tsbItem.Click += eClickHandler;
            _EventHandlers[tsbItem] = eClickHandler;

            // Child items go into the drop-down rather than the toolbar, and use the same click
            // handler as top-level buttons.
            parentButton.DropDownItems.Add(tsbItem);
        }

        /// <summary>
        /// Sets name, display style, text, image, tooltip and separator for either a group
        /// drop-down (bParent true) or an action item, and registers only action items in
        /// _referenceTable.
        /// </summary>
        private void AssignGeneralProperties(Sage.Windows.Forms.EntityActions.ActionDisplayProperty adp, Sage.Windows.Forms.EntityActions.EntityAction ea, ToolStripItem tsItem, bool bParent)
        {
            // Group items are named by ParentGroup, which the lookup in CreateParentButton relies
            // on to find the drop-down again.
            tsItem.Name = (bParent) ? adp.ParentGroup : adp.ActionName;
            if (!bParent)
            {
                // Dictionary.Add throws if the same action is built twice in one build.
                _referenceTable.Add(ea, tsItem);
            }
            tsItem.AutoToolTip = false;
            tsItem.ToolTipText = "";
            // When ShowText is false the item shows only its image, whatever ShowIcon says.
            if (adp.ShowText && adp.ShowIcon)
            {
                tsItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                tsItem.Image = adp.ActionImage;
                tsItem.Text = (bParent) ? adp.ParentGroup : adp.DisplayText;
            }
            else if (adp.ShowText)
            {
                tsItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
                tsItem.Text = (bParent) ? adp.ParentGroup : adp.DisplayText;
            }
            else
            {
                tsItem.DisplayStyle = ToolStripItemDisplayStyle.Image;
                tsItem.Image = adp.ActionImage;
            }
            // Groups never get a tooltip, and with AutoToolTip off an action without ShowToolTip
            // shows none either.
            if (!bParent && adp.ShowToolTip)
            {
                string sToolTip = string.Empty;
                // Parts are joined by a blank line: header "Save", body "Store the record" and
                // footer "Ctrl+S" give "Save\n\nStore the record\n\nCtrl+S"; with no body it is
                // "Save\n\nCtrl+S".
                if (!string.IsNullOrEmpty(adp.ToolTipHeader))
                {
                    sToolTip = adp.ToolTipHeader;
                }
                if (!string.IsNullOrEmpty(adp.ToolTipBody))
                {
                    if (!string.IsNullOrEmpty(sToolTip))
                    {
                        sToolTip += "\n\n";
                    }
                    sToolTip += adp.ToolTipBody;
                }
                if (!string.IsNullOrEmpty(adp.ToolTipFooter))
                {
                    sToolTip += "\n\n" + adp.ToolTipFooter;
                }
                tsItem.ToolTipText = sToolTip;
            }
            // The separator always goes into the top-level items, and callers add top-level items
            // only after this returns, so it lands just before them; on an empty toolbar it is
            // skipped so the bar never starts with one.
            if (adp.AddSeparator)
            {
                if (tseCommands.Items.Count > 0)
                {
                    tseCommands.Items.Add(new ToolStripSeparator());
                }
            }
        }

        /// <summary>
        /// Entity action items come first and custom items last.
        /// </summary>
        private void GenerateUI()
        {
            GenerateToolStripButtons();
            CreateCustomToolStripItems();
        }

        private void CreateCustomToolStripItems()
        {
            // Divides custom items from action items, but only when something is already on the
            // toolbar.
            if (tseCommands.Items.Count > 0)
            {
                tseCommands.Items.Add(new ToolStripSeparator());
            }
            // Custom items are added as given; no click handler is attached here, so they never
            // raise ActionPerformed and the caller wires their events.
            foreach (ToolStripItem tiItem in CustomToolStripItems)
            {
                tseCommands.Items.Add(tiItem);
            }
        }

        /// <summary>
        /// Remembers the Click delegate attached to each built item so it can be detached later.
        /// </summary>
        private Dictionary<ToolStripItem, EventHandler> _EventHandlers = new Dictionary<ToolStripItem, EventHandler>();

        private void UnregisterEvents()
        {
            // Reading values while enumerating keys is fine because the dictionary is not changed
            // until Clear runs after the loop.
            foreach (ToolStripItem tsi in _EventHandlers.Keys)
            {
                tsi.Click -= _EventHandlers[tsi];
            }
            _EventHandlers.Clear();
        }

        /// <summary>
        /// Finds the clicked item by a linear scan of the map and raises ActionPerformed with the
        /// item, not the toolbar, as sender.
        /// </summary>
        private void ActionButtonClick(object sender, EventArgs e)
        {
            ToolStripItem tisender = sender as ToolStripItem;
            if (tisender != null)
            {
                foreach (Sage.Windows.Forms.EntityActions.EntityAction ea in _referenceTable.Keys)
                {
                    if (_referenceTable[ea].Equals(tisender))
                    {
                        if (ActionPerformed != null && ea != null)
                        {
                            EntityActionEventArgs eaArgs = new EntityActionEventArgs(ea);
                            ActionPerformed.Invoke(sender, eaArgs);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Detaches click handlers and empties the map before the designer components are disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                UnregisterEvents();
                _referenceTable.Clear();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
