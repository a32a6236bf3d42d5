/*
 * Shows a panel for viewing and editing one saved filter of a single entity type: its display
 * name, its source, and a list of criteria lines. A host calls Initialize once with a filter
 * reference row and services, then DisplayRow or DisplayBlank to switch filters, and
 * ValidateAndGetChanges or CancelChanges to finish an edit. Each criteria line is a
 * ManageFiltersCriteriaControl. These are created on demand, up to twenty, and are reused rather
 * than removed. Lines beyond a filter's term count are blanked. Validation writes accepted values
 * straight into the current FilterRow. Cancelling rejects changes on the whole owning DataSet.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.MetaData;
using Sage.Diagnostics;
using Sage.Formatting;
using static JallaNor.QueryBuilder.FilterReferenceDataSet;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.AOF;
using Sage.Messaging;

namespace Sage.Windows.Forms.FilterAndSearchControls
{
    /// <summary>
    /// The Manage Filters and Related Views form has the following requirements:
    ///
    /// * The form displays small number of values, so performance is not an issue.
    /// * The form allows ad-hoc creation of the views. All of the complex conditional logic
    ///   can be extracted into a criteria control that is easier to maintain and manage.
    /// * Several controls need to be extended with functionality to perform enhanced validations during
    ///   the data entry of the dataset.
    /// * The form needs to allow proper cancellation of row edits.
    /// </summary>
    internal class ManageFiltersControl : UserControl, IDetails, IEditableDetails
    {
        // The limit of 20 is due to a limitation in the QueryBuilder and acts as a safety mechanism
        // to prevent generation of enormous where clauses.
        private const int MaximumNumberOfCriteriaTerms = 20;
        /// <summary>
        /// Set by Initialize; it carries the working-set values that both agents read when they are
        /// activated.
        /// </summary>
        private Sage.AOF.TaskSession _taskSession;
        private FilterReferenceRow _filterReference;
        /// <summary>
        /// The filter being edited, always taken from _filterReference by id; null while the panel
        /// is blank, so members that read it need a filter to be displayed first.
        /// </summary>
        private FilterRow _currentFilter;
        private IStringFormatter _stringFormatter;
        private IMetaDataLoader _metaDataLoader;
        /// <summary>
        /// Only used to switch the wait cursor on and off while DisplayFilter rebuilds the criteria
        /// lines.
        /// </summary>
        private Form _parentForm;
        /// <summary>
        /// When false, developer filters become read-only and the source selector is hidden and
        /// never read back.
        /// </summary>
        private bool _bInternalUse;

        private IContainer components;
        private Label labelFilterName;
        private TextBox textBoxFilterName;
        private Panel panelHeader;
        private Label labelInstructionalText;
        private LinkLabel linkLabelAddCondition;
        private Panel panelCriteriaLines;
        private Panel panelFooter;
        private ComboBox comboBoxSource;
        private Label labelSource;
        private Label labelPleaseWait;
        private AgentControlExtender agentControlExtender;
        private FormValidationManagerAgentSyncfusion formValidationManagerAgent;
        private BaseControlInitializationAgent controlInitializationAgent;
        private ToolTip toolTip1;

        /// <summary>
        /// Initializes a new instance of the <see cref="ManageFiltersControl"/> class.
        /// </summary>
        /// <param name="parentForm">The parent form.</param>
        public ManageFiltersControl(Form parentForm)
        {
            // The designer setup must run first so that comboBoxSource exists before items are
            // added to it.
            this.InitializeComponent();
            _parentForm = parentForm;

            // Both enum values are added; the selection is later matched by text through EnumUtils
            // in DisplayFilter and ValidateAndGetChanges_FilterSource.
            comboBoxSource.Items.Add(FilterSource.Developer);
            comboBoxSource.Items.Add(FilterSource.User);
        }

        /// <summary>
        /// An initialize function that takes in the arguments needed to run the page.
        /// </summary>
        /// <param name="fr">The filter reference row containing information for a single entity type.</param>
        /// <param name="taskSession">The task session.</param>
        /// <param name="stringFormatter">The string formatter.</param>
        /// <param name="metaDataLoader">The meta data loader.</param>
        /// <param name="bInternalUse">if set to <c>true</c> [b internal use].</param>
        public void Initialize(FilterReferenceRow fr, TaskSession taskSession, IStringFormatter stringFormatter, IMetaDataLoader metaDataLoader, bool bInternalUse)
        {
            // The stored services must be in place before the agents are set up, because both
            // setup methods read them.
            _filterReference = fr;
            _taskSession = taskSession;
            _stringFormatter = stringFormatter;
            _metaDataLoader = metaDataLoader;
            _bInternalUse = bInternalUse;

            InitializeFormValidationAgent();
            InitializeControlInitializationAgent();

            // Falls back to the generic word when the reference row has an empty entity
            // description; otherwise tokens are replaced only if a formatter was supplied.
            string sEntityDescription = "items";
            if (_filterReference.EntityDescription.Length > 0)
            {
                if (_stringFormatter != null)
                {
                    sEntityDescription = _stringFormatter.ReplaceTokens(_filterReference.EntityDescription);
                }
                else
                {
                    sEntityDescription = _filterReference.EntityDescription;
                }
            }
            labelInstructionalText.Text = string.Format(CultureInfo.CurrentCulture, Strings.Label_InstructionalText, sEntityDescription);

            // Outside internal use the source can't be changed, so its label and selector are
            // hidden rather than disabled.
            if (!_bInternalUse)
            {
                labelSource.Hide();
                comboBoxSource.Hide();
            }

            // Leaves the panel in its empty state until the host calls DisplayRow.
            this.DisplayBlank();
        }

        /// <summary>
        /// Hookup the bindings in the form validation manager agent.
        /// </summary>
        private void InitializeFormValidationAgent()
        {
            // The extender is stored under the key named by the agent's ControlExtender property,
            // so the agent finds it when Activate runs.
            _taskSession.SetValue(formValidationManagerAgent.ControlExtender, agentControlExtender);
            formValidationManagerAgent.ParentContainer = this;
            formValidationManagerAgent.Activate(_taskSession);
        }

        /// <summary>
        /// Hookup the bindings in the control initialization agent.
        /// </summary>
        private void InitializeControlInitializationAgent()
        {
            // The control collection is stored even when the agent is never activated below.
            _taskSession.SetValue(controlInitializationAgent.ControlContainer, this.Controls);
            // Activation needs both a formatter and a metadata loader; if either is null, the
            // agent stays inactive.
            if (_stringFormatter != null && _metaDataLoader != null)
            {
                StringCollection table_names = new StringCollection();
                // Collects distinct, non-empty data source table names in first-seen order. For
                // example, columns naming A, B, A and an empty name give "A,B".
                foreach (FilterableColumnRow fcr in _filterReference.GetFilterableColumnRows())
                {
                    if ((!string.IsNullOrEmpty(fcr.DataSourceTableName)) && (!table_names.Contains(fcr.DataSourceTableName)))
                    {
                        table_names.Add(fcr.DataSourceTableName);
                    }
                }
                string[] table_names_array = new string[table_names.Count];
                table_names.CopyTo(table_names_array, 0);
                String sourceTableName = String.Join(",", table_names_array);
                // The joined list becomes this control's source table name for the extender.
                this.AgentControlExtender.SetSourceTableName(this, sourceTableName);
                _taskSession.SetValue(controlInitializationAgent.ControlExtender, agentControlExtender);
                _taskSession.SetValue(controlInitializationAgent.FormattingServiceWorkingSetId, _stringFormatter);
                _taskSession.SetValue(controlInitializationAgent.MetaDataLoaderWorkingSetId, _metaDataLoader);
                controlInitializationAgent.Activate(_taskSession);
            }
        }

        public FilterReferenceRow FilterReference
        {
            get { return _filterReference; }
        }

        /// <summary>
        /// Get the number of criteria controls.
        /// </summary>
        /// <value>The number of criteria controls.</value>
        public int CriteriaCount
        {
            get
            {
                // Reads the rows of the current filter, so a filter must be displayed; term rows
                // beyond the twenty displayable lines are still counted here.
                FilterCriteriaTermRow[] criteriaTermRows = _currentFilter.GetFilterCriteriaTermRows();
                return criteriaTermRows.Length;
            }
        }

        public bool FilterIsReadOnly
        {
            // Only developer filters can be read-only, and only when the panel is not in internal
            // use.
            get { return (_currentFilter.FilterSource == FilterSource.Developer && !_bInternalUse); }
        }

        internal TaskSession TaskSession
        {
            get { return _taskSession; }
        }

        internal AgentControlExtender AgentControlExtender
        {
            get { return agentControlExtender; }
        }

        internal ToolTip ToolTip
        {
            get { return toolTip1; }
        }

        /// <summary>
        /// Display a row in the details pane.
        /// </summary>
        /// <param name="row">The row to display.</param>
        public void DisplayRow(DataRow row)
        {
            // Throws for a null row before the cast. The filter is then looked up again by id, so
            // the panel always edits the instance owned by _filterReference.
            ArgumentValidator.ValidateNonNullReference(row, "row", this.GetType().ToString());
            FilterRow currentRow = row as FilterRow;
            _currentFilter = _filterReference.GetFilterRowByID(currentRow.FilterId);
            this.DisplayFilter();
        }

        /// <summary>
        /// Displays a blank value in the details pane.
        /// </summary>
        public void DisplayBlank()
        {
            // Clearing the filter first is what makes textBoxFilterName_Validating skip name
            // checks while blank.
            _currentFilter = null;
            textBoxFilterName.Text = string.Empty;
            labelInstructionalText.Visible = false;
            linkLabelAddCondition.Visible = false;
            // Assumes every child of the criteria panel is a criteria line, as only
            // GetCriteriaControl adds children there.
            foreach (Control criteriaControl in this.panelCriteriaLines.Controls)
            {
                ((ManageFiltersCriteriaControl)criteriaControl).DisplayCriteria(null);
            }
        }

        /// <summary>
        /// Occurs when the data changes.
        /// </summary>
        public event EventHandler DataChanged;

        /// <summary>
        /// Cancel any changes pending in the form.
        /// </summary>
        public void CancelChanges()
        {
            // Reset the state in the dataset and underlying table since its not directly synchronized.
            (_filterReference as DataRow).Table.DataSet.RejectChanges();

            // Passes the current filter back through DisplayRow so the controls show the restored
            // values from the rejected DataSet.
            this.DisplayRow(_currentFilter);
        }

        /// <summary>
        /// Validate the ManageFilters form and gets the changes made.
        /// </summary>
        /// <param name="data">The changed that are to be made if the data are valid.</param>
        /// <returns>True if the data validation succeeds; false otherwise.  If false, a warning message will be shown.</returns>
        public bool ValidateAndGetChanges(out object data)
        {
            // The checks run in order and stop at the first failure, so later parts are not
            // written into the row once an earlier part fails.
            bool result = true;

            result = this.ValidateAndGetChanges_FilterName();
            if (result)
            {
                result = this.ValidateAndGetChanges_FilterSource();
            }
            if (result)
            {
                result = this.ValidateAndGetChanges_CriteriaControls();
            }
            // The current filter is returned even on failure, and earlier steps may already have
            // written their values into it.
            data = _currentFilter;

            return result;
        }

        /// <summary>
        /// Fire the data changed event.
        /// </summary>
        public void FireDataChangedEvent()
        {
            // A copy-free null check; no event is raised when nobody has subscribed.
            if (this.DataChanged != null)
            {
                this.DataChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// The wait label is shown only when at least three new lines must be built. For example,
        /// five term rows with one existing line gives 5 - 1 = 4, so the label appears.
        /// </summary>
        internal void DisplayFilter()
        {
            // We're going to do a fair amount of work at this point, and potentially hide/show some
            // controls.  As such, it takes a moment or so to do the updates, so we need to be sure
            // that we do everything at once, hence the SuspendLayout.  The only other option is
            // to provide partial update and confuse the user.
            bool displayWaitLabel = ((_currentFilter.GetFilterCriteriaTermRows().Length - panelCriteriaLines.Controls.Count) >= 3);
            if (displayWaitLabel)
            {
                panelCriteriaLines.Visible = false;
                labelInstructionalText.Visible = false;
                linkLabelAddCondition.Visible = false;
                labelPleaseWait.Visible = true;
            }

            _parentForm.Cursor = Cursors.WaitCursor;
            // Forces an immediate repaint so the wait label and cursor show before the slow line
            // creation starts.
            this.Update();

            this.SuspendLayout();

            textBoxFilterName.Text = _currentFilter.DisplayName;
            textBoxFilterName.ReadOnly = this.FilterIsReadOnly;
            comboBoxSource.Text = EnumUtils<FilterSource>.GetString(_currentFilter.FilterSource);

            // Unless we are reusing an array, everytime we access the array we are allocating
            // more memory and slowing things down proportionate to the array's size.
            // http://msdn.microsoft.com/en-us/library/ms973852.aspx#highperfmanagedcode_topic14
            FilterCriteriaTermRow[] criteriaTermRows = _currentFilter.GetFilterCriteriaTermRows();

            int rowIndex = 0;
            foreach (FilterCriteriaTermRow criteriaTermRow in criteriaTermRows)
            {
                // Creates a line for each term up to the limit; terms past the twentieth get a
                // null control and are not shown.
                ManageFiltersCriteriaControl criteriaControl = this.GetCriteriaControl(rowIndex++);
                if (criteriaControl != null)
                {
                    criteriaControl.DisplayCriteria(criteriaTermRow);
                }
            }
            // Lines left over from a filter with more terms are blanked, not removed, so they can
            // be reused later.
            for (; rowIndex < panelCriteriaLines.Controls.Count; rowIndex++)
            {
                ManageFiltersCriteriaControl criteriaControl = this.GetCriteriaControl(rowIndex);
                if (criteriaControl != null)
                {
                    criteriaControl.DisplayCriteria(null);
                }
            }
            // Adding stays possible only below twenty terms, and the link is hidden entirely for
            // read-only filters.
            linkLabelAddCondition.Enabled = (criteriaTermRows.Length < ManageFiltersControl.MaximumNumberOfCriteriaTerms);
            linkLabelAddCondition.Visible = !this.FilterIsReadOnly;

            if (displayWaitLabel)
            {
                labelPleaseWait.Visible = false;
                panelCriteriaLines.Visible = true;
            }
            // Always shown again here, since DisplayBlank hides it.
            labelInstructionalText.Visible = true;
            _parentForm.Cursor = Cursors.Default;

            this.ResumeLayout();
        }

        internal ManageFiltersCriteriaControl GetCriteriaControl(int controlIndex)
        {
            // No line exists or is created past the maximum.
            if (controlIndex >= ManageFiltersControl.MaximumNumberOfCriteriaTerms)
            {
                return null;
            }

            // Lines can only be appended one at a time: an index more than one past the end gets
            // null.
            if (controlIndex > panelCriteriaLines.Controls.Count)
            {
                return null;
            }

            if (controlIndex < panelCriteriaLines.Controls.Count)
            {
                // Each new line is brought to front and docked to the top, which places it below
                // earlier lines while storing it at the start of the collection. So the collection
                // runs in reverse display order. With three lines, logical index 0 maps to
                // collection index 3 - 1 - 0 = 2.
                int reverseIndex = panelCriteriaLines.Controls.Count - 1 - controlIndex;
                ManageFiltersCriteriaControl control = panelCriteriaLines.Controls[reverseIndex] as ManageFiltersCriteriaControl;
                return control;
            }

            // It appears that there are peculiar side-effects (interations with dirty events and calculations) if the control is put in the collection then configured.
            // Instead, we create the control and then configure it, then add it into the collection.
            ManageFiltersCriteriaControl manageFiltersCriteriaControl = new ManageFiltersCriteriaControl(this);
            // Top docking with BringToFront makes the new line appear below every existing line.
            manageFiltersCriteriaControl.Dock = DockStyle.Top;
            panelCriteriaLines.Controls.Add(manageFiltersCriteriaControl);
            manageFiltersCriteriaControl.BringToFront();

            return manageFiltersCriteriaControl;
        }

        // ==================================================
        // Event handlers
        //
        private void linkLabelAddCondition_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            this.SuspendLayout();

            // The next free index equals the current term count, so an existing blank line is
            // reused if one is there; otherwise a new one is created.
            int criteriaTermRowsLength = this.CriteriaCount;
            ManageFiltersCriteriaControl control = this.GetCriteriaControl(criteriaTermRowsLength);
            if (control != null)
            {
                // The term row is added only when a line was obtained, so the limit holds for the
                // data as well as the display.
                FilterCriteriaTermRow row = _currentFilter.AddFilterCriteriaTerm(true);
                control.DisplayCriteria(row);

                // When the second term is added, the first line gets PrepareLinkLabelRemove too.
                if (criteriaTermRowsLength == 1)
                {
                    this.GetCriteriaControl(0).PrepareLinkLabelRemove();
                }

                control.Focus();
            }

            this.ResumeLayout();
            // Recomputed after adding, so the link becomes disabled when the twentieth term is
            // added.
            linkLabelAddCondition.Enabled = (_currentFilter.GetFilterCriteriaTermRows().Length < MaximumNumberOfCriteriaTerms);
        }

        private void textBoxFilterName_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke in the name marks the data as changed.
            this.FireDataChangedEvent();
        }

        private void textBoxFilterName_Validating(object sender, CancelEventArgs e)
        {
            // Keeps focus in the name box only while a filter is shown and its name fails
            // validation.
            e.Cancel = _currentFilter != null && !this.ValidateAndGetChanges_FilterName();
        }

        private void comboBoxSource_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.FireDataChangedEvent();
        }

        /// <summary>
        /// Handles the Resize event of the ManageFiltersControl control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ManageFiltersControl_Resize(object sender, EventArgs e)
        {
            this.SuspendLayout();

            // Adds up the heights of the header and footer panels so the criteria panel gets only
            // the leftover space. At the designer size this is 208 - (84 + 26) = 98.
            int nonCriteriaPanelHeight = 0;
            foreach (Control control in this.Controls)
            {
                if (control != panelCriteriaLines)
                {
                    nonCriteriaPanelHeight += control.Height;
                }
            }
            // A width of 0 leaves the width unlimited. The auto-sizing panel grows up to this
            // height and then scrolls.
            panelCriteriaLines.MaximumSize = new Size(0, this.Height - nonCriteriaPanelHeight);

            this.ResumeLayout();
        }

        private bool ValidateAndGetChanges_FilterName()
        {
            // Surrounding spaces are trimmed, so a name of only spaces counts as empty.
            string sDisplayName = textBoxFilterName.Text.Trim();

            if (string.IsNullOrEmpty(sDisplayName))
            {
                string message = string.Format(CultureInfo.CurrentCulture, Strings.Error_FilterNameIsRequired, sDisplayName);
                RowColumnException exception = new RowColumnException(null, "DisplayName", message, DataRowAction.Nothing, RowColumnException.MessageType.Undefined);
                this.formValidationManagerAgent.Warning(null, exception);

                return false;
            }

            // A name already used by another filter is rejected; keeping the current filter's own
            // name passes because the ids match.
            FilterRow filterRow = _filterReference.GetFilterRow(sDisplayName);
            if (filterRow != null && filterRow.FilterId != _currentFilter.FilterId)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Strings.Error_FilterNameMustBeUnique, sDisplayName);
                RowColumnException exception = new RowColumnException(null, "DisplayName", message, DataRowAction.Nothing, RowColumnException.MessageType.Undefined);
                this.formValidationManagerAgent.Warning(null, exception);

                return false;
            }

            // The row is updated only after both checks pass.
            _currentFilter.DisplayName = sDisplayName;
            return true;
        }

        private bool ValidateAndGetChanges_FilterSource()
        {
            // Outside internal use the stored source is left as it is, and this step never fails.
            if (_bInternalUse)
            {
                _currentFilter.FilterSource = EnumUtils<FilterSource>.GetEnum(comboBoxSource.Text);
            }
            return true;
        }

        internal bool ValidateAndGetChanges_CriteriaControls()
        {
            bool result = true;
            // Walks the collection in reverse display order, so the bottom line is checked first.
            // After the first failure, the remaining lines are skipped.
            foreach (Control control in panelCriteriaLines.Controls)
            {
                if (result)
                {
                    ManageFiltersCriteriaControl criteriaControl = control as ManageFiltersCriteriaControl;
                    // Hidden lines are not validated.
                    if ((criteriaControl != null) && criteriaControl.Visible)
                    {
                        result = criteriaControl.ValidateAndGetChanges();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases only the designer component container, which holds the tooltip, before the
            // base disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.labelFilterName = new Label();
            this.textBoxFilterName = new TextBox();
            this.panelHeader = new Panel();
            this.comboBoxSource = new ComboBox();
            this.labelSource = new Label();
            this.labelInstructionalText = new Label();
            this.linkLabelAddCondition = new LinkLabel();
            this.panelCriteriaLines = new Panel();
            this.panelFooter = new Panel();
            this.labelPleaseWait = new Label();
            this.agentControlExtender = new AgentControlExtender();
            this.formValidationManagerAgent = new FormValidationManagerAgentSyncfusion();
            this.controlInitializationAgent = new BaseControlInitializationAgent();
            this.toolTip1 = new ToolTip(this.components);
            this.panelHeader.SuspendLayout();
            this.panelFooter.SuspendLayout();
            ((ISupportInitialize)(this.agentControlExtender)).BeginInit();
            this.SuspendLayout();
            //
            // labelFilterName
            //
            this.labelFilterName.AutoSize = true;
            this.agentControlExtender.SetColumnName(this.labelFilterName, null);
            this.labelFilterName.Location = new Point(3, 13);
            this.agentControlExtender.SetMappingName(this.labelFilterName, null);
            this.labelFilterName.Name = "labelFilterName";
            this.labelFilterName.Size = new Size(38, 13);
            this.agentControlExtender.SetSourceTableName(this.labelFilterName, null);
            this.labelFilterName.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.labelFilterName, null);
            this.labelFilterName.Text = "Name:";
            this.labelFilterName.TextAlign = ContentAlignment.MiddleLeft;
            //
            // textBoxFilterName
            //
            this.textBoxFilterName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.agentControlExtender.SetColumnName(this.textBoxFilterName, "DisplayName");
            this.textBoxFilterName.Location = new Point(62, 9);
            this.agentControlExtender.SetMappingName(this.textBoxFilterName, "DisplayName");
            this.textBoxFilterName.MaxLength = 50;
            this.textBoxFilterName.Name = "textBoxFilterName";
            this.textBoxFilterName.Size = new Size(481, 20);
            this.agentControlExtender.SetSourceTableName(this.textBoxFilterName, "Filter");
            this.textBoxFilterName.TabIndex = 1;
            this.agentControlExtender.SetTableName(this.textBoxFilterName, "Filter");
            this.textBoxFilterName.Validating += new CancelEventHandler(this.textBoxFilterName_Validating);
            this.textBoxFilterName.TextChanged += new EventHandler(this.textBoxFilterName_TextChanged);
            //
            // panelHeader
            //
            this.agentControlExtender.SetColumnName(this.panelHeader, null);
            this.panelHeader.Controls.Add(this.comboBoxSource);
            this.panelHeader.Controls.Add(this.labelSource);
            this.panelHeader.Controls.Add(this.labelInstructionalText);
            this.panelHeader.Controls.Add(this.labelFilterName);
            this.panelHeader.Controls.Add(this.textBoxFilterName);
            this.panelHeader.Dock = DockStyle.Top;
            this.panelHeader.Location = new Point(0, 0);
            this.agentControlExtender.SetMappingName(this.panelHeader, null);
            this.panelHeader.Name = "panelHeader";
            this.panelHeader.Size = new Size(604, 84);
            this.agentControlExtender.SetSourceTableName(this.panelHeader, null);
            this.panelHeader.TabIndex = 3;
            this.agentControlExtender.SetTableName(this.panelHeader, null);
            //
            // comboBoxSource
            //
            this.agentControlExtender.SetColumnName(this.comboBoxSource, null);
            this.comboBoxSource.FormattingEnabled = true;
            this.comboBoxSource.Location = new Point(62, 33);
            this.agentControlExtender.SetMappingName(this.comboBoxSource, null);
            this.comboBoxSource.Name = "comboBoxSource";
            this.comboBoxSource.Size = new Size(112, 21);
            this.agentControlExtender.SetSourceTableName(this.comboBoxSource, null);
            this.comboBoxSource.TabIndex = 4;
            this.agentControlExtender.SetTableName(this.comboBoxSource, null);
            this.comboBoxSource.SelectionChangeCommitted += new EventHandler(this.comboBoxSource_SelectionChangeCommitted);
            //
            // labelSource
            //
            this.labelSource.AutoSize = true;
            this.agentControlExtender.SetColumnName(this.labelSource, null);
            this.labelSource.Location = new Point(3, 37);
            this.agentControlExtender.SetMappingName(this.labelSource, null);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new Size(44, 13);
            this.agentControlExtender.SetSourceTableName(this.labelSource, null);
            this.labelSource.TabIndex = 3;
            this.agentControlExtender.SetTableName(this.labelSource, null);
            this.labelSource.Text = "Source:";
            //
            // labelInstructionalText
            //
            this.labelInstructionalText.AutoSize = true;
            this.agentControlExtender.SetColumnName(this.labelInstructionalText, null);
            this.labelInstructionalText.Location = new Point(3, 64);
            this.agentControlExtender.SetMappingName(this.labelInstructionalText, null);
            this.labelInstructionalText.Name = "labelInstructionalText";
            this.labelInstructionalText.Size = new Size(246, 13);
            this.agentControlExtender.SetSourceTableName(this.labelInstructionalText, null);
            this.labelInstructionalText.TabIndex = 2;
            this.agentControlExtender.SetTableName(this.labelInstructionalText, null);
            this.labelInstructionalText.Text = "Show only items that meet the following conditions:";
            //
            // linkLabelAddCondition
            //
            this.linkLabelAddCondition.AutoSize = true;
            this.agentControlExtender.SetColumnName(this.linkLabelAddCondition, null);
            this.linkLabelAddCondition.Location = new Point(62, 9);
            this.agentControlExtender.SetMappingName(this.linkLabelAddCondition, null);
            this.linkLabelAddCondition.Name = "linkLabelAddCondition";
            this.linkLabelAddCondition.Size = new Size(72, 13);
            this.agentControlExtender.SetSourceTableName(this.linkLabelAddCondition, null);
            this.linkLabelAddCondition.TabIndex = 0;
            this.agentControlExtender.SetTableName(this.linkLabelAddCondition, null);
            this.linkLabelAddCondition.TabStop = true;
            this.linkLabelAddCondition.Text = "Add condition";
            this.linkLabelAddCondition.TextAlign = ContentAlignment.MiddleLeft;
            this.linkLabelAddCondition.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelAddCondition_LinkClicked);
            //
            // panelCriteriaLines
            //
            this.panelCriteriaLines.AutoScroll = true;
            this.panelCriteriaLines.AutoSize = true;
            this.agentControlExtender.SetColumnName(this.panelCriteriaLines, null);
            this.panelCriteriaLines.Dock = DockStyle.Top;
            this.panelCriteriaLines.Location = new Point(0, 84);
            this.agentControlExtender.SetMappingName(this.panelCriteriaLines, null);
            this.panelCriteriaLines.MaximumSize = new Size(0, 200);
            this.panelCriteriaLines.Name = "panelCriteriaLines";
            this.panelCriteriaLines.Size = new Size(604, 0);
            this.agentControlExtender.SetSourceTableName(this.panelCriteriaLines, null);
            this.panelCriteriaLines.TabIndex = 5;
            this.agentControlExtender.SetTableName(this.panelCriteriaLines, null);
            //
            // panelFooter
            //
            this.agentControlExtender.SetColumnName(this.panelFooter, null);
            this.panelFooter.Controls.Add(this.labelPleaseWait);
            this.panelFooter.Controls.Add(this.linkLabelAddCondition);
            this.panelFooter.Dock = DockStyle.Top;
            this.panelFooter.Location = new Point(0, 84);
            this.agentControlExtender.SetMappingName(this.panelFooter, null);
            this.panelFooter.Name = "panelFooter";
            this.panelFooter.Size = new Size(604, 26);
            this.agentControlExtender.SetSourceTableName(this.panelFooter, null);
            this.panelFooter.TabIndex = 6;
            this.agentControlExtender.SetTableName(this.panelFooter, null);
            //
            // labelPleaseWait
            //
            this.labelPleaseWait.AutoSize = true;
            this.agentControlExtender.SetColumnName(this.labelPleaseWait, null);
            this.labelPleaseWait.Location = new Point(64, 8);
            this.agentControlExtender.SetMappingName(this.labelPleaseWait, null);
            this.labelPleaseWait.Name = "labelPleaseWait";
            this.labelPleaseWait.Size = new Size(189, 13);
            this.agentControlExtender.SetSourceTableName(this.labelPleaseWait, null);
            this.labelPleaseWait.TabIndex = 1;
            this.agentControlExtender.SetTableName(this.labelPleaseWait, null);
            this.labelPleaseWait.Text = "Reading filter information.  Please wait.";
            this.labelPleaseWait.Visible = false;
            //
            // formValidationManagerAgent
            //
            this.formValidationManagerAgent.ControlExtender = "ManageFiltersControlExtender";
            this.formValidationManagerAgent.InstanceName = "ManageFiltersFormValidationManagerAgent";
            this.formValidationManagerAgent.ParentContainer = null;
            this.formValidationManagerAgent.StickMessages = false;
            //
            // controlInitializationAgent
            //
            this.controlInitializationAgent.ControlContainer = "ManageFiltersControlContainer";
            this.controlInitializationAgent.ControlExtender = "ManageFiltersControlExtender";
            this.controlInitializationAgent.FormattingServiceWorkingSetId = "ManageFiltersFormattingService";
            this.controlInitializationAgent.InstanceName = "ManageFiltersBrowserBaseCIA";
            this.controlInitializationAgent.MetaDataLoaderInformationWorkingSetId = "ManageFiltersMetaDataLoaderInformation";
            this.controlInitializationAgent.MetaDataLoaderWorkingSetId = "ManageFiltersMetaDataLoader";
            //
            // ManageFiltersControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.agentControlExtender.SetColumnName(this, null);
            this.Controls.Add(this.panelFooter);
            this.Controls.Add(this.panelCriteriaLines);
            this.Controls.Add(this.panelHeader);
            this.agentControlExtender.SetMappingName(this, null);
            this.Name = "ManageFiltersControl";
            this.Size = new Size(604, 208);
            this.agentControlExtender.SetSourceTableName(this, null);
            this.agentControlExtender.SetTableName(this, null);
            this.Resize += new EventHandler(this.ManageFiltersControl_Resize);
            this.panelHeader.ResumeLayout(false);
            this.panelHeader.PerformLayout();
            this.panelFooter.ResumeLayout(false);
            this.panelFooter.PerformLayout();
            ((ISupportInitialize)(this.agentControlExtender)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
