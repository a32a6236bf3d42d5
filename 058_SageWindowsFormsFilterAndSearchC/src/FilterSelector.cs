/*
 * A user control that shows the available filters in a drop-down list and applies the chosen one
 * to a query builder, re-running the query when the choice changes. Setting FilterReferenceName
 * loads the filter reference rows. Initialize then fills the list and picks a starting filter from
 * persisted settings, from the reference's initial selection, or from the unfiltered entry.
 * Selection changes, closing the drop-down and the SelectedFilter setter all go through
 * ReQueryIfNeeded. It compares the chosen id with _selectedFilterId and, when they differ or a
 * requery is flagged, replaces or removes the "FilterSelector" criteria, executes the query and
 * persists the id.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
using JallaNor.QueryBuilder;
using Sage.Data.MetaData;
using Sage.Formatting;
using Sage.AOF;
using Sage.Windows.Forms.Controls;

namespace Sage.Windows.Forms.FilterAndSearchControls
{
	public class FilterSelector : UserControl
	{
    /// <summary>
    /// Id of the "(not filtered)" entry. When it is selected, ReQueryIfNeeded removes the criteria
    /// instead of replacing them, and it is also used when the combo has no selected item.
    /// </summary>
    private const string UNFILTERED_ID = "-1";

    /// <summary>
    /// List entry pairing a filter id with its display text; PopulateDropList binds the combo to
    /// these through ValueMember and DisplayMember.
    /// </summary>
    private class FilterSelectorComboBoxItem
    {
      public FilterSelectorComboBoxItem(string filterId, string displayName)
      {
        _filterId = filterId;
        _displayName = displayName;
      }

      public string FilterId
      {
        get { return _filterId; }
      }

      public string DisplayName
      {
        get { return _displayName; }
      }

      string _displayName;
      string _filterId = "0";
    }

    #region Private members

    FilterReferenceDataSet _FilterReferenceDataSet;
    internal FilterReferenceDataSet.FilterReferenceRow _FilterReference;
    JallaNor.QueryBuilder.QueryBuilder _QueryBuilder;
    Sage.AOF.TaskSession _TaskSession;
    IStringFormatter _StringFormatter;
    IMetaDataLoader _MetaDataLoader;
    /// <summary>
    /// Id last applied to the query builder; SelectedFilter returns it, so it changes only when
    /// ReQueryIfNeeded acts.
    /// </summary>
    string _selectedFilterId;
    string _persistenceBucketName;
    /// <summary>
    /// Passed to the filter reference load in the FilterReferenceName setter and to the dialog's
    /// data manager, so it must be set before FilterReferenceName to take effect on the load.
    /// </summary>
    string _connectionType = "CoreConnection";
    /// <summary>
    /// Set when the dialog reports that the current filter was edited or deleted; it forces
    /// ReQueryIfNeeded to run even when the selected id is unchanged, and ReQueryIfNeeded clears
    /// it.
    /// </summary>
    bool _bNeedToRequery;

    #endregion

    public FilterSelector()
    {
      InitializeComponent();

      toolTip1.SetToolTip(this.buttonManageFilters, Strings.Caption_ManageFilters);

      Image imageFilter = ResourceHelpers.LoadImageFromResource(Assembly.GetExecutingAssembly(), "Sage.Windows.Forms.FilterAndSearchControls.Images.Filter2HS.png");
      this.buttonManageFilters.Image = imageFilter;
    }
    
    public string ConnectionType
    {
      get { return _connectionType; }
      set
      {
        _connectionType = value;
      }
    }

    /// <summary>
    /// The internal name of the FilterReference metadata that defines the filters available
    /// </summary>
    public string FilterReferenceName
    {
      get
      {
        if (_FilterReference != null)
        {
          return _FilterReference.Name;
        }
        else
        {
          return "";
        }
      }
      // Reloads the data set and hands it the current loader and formatter; those setters also
      // forward to an already loaded set, so either order of assignment reaches it. Only the first
      // FilterReference row is used.
      set
      {
        // only bother with this if the name is actually changing
        if (_FilterReference == null || _FilterReference.Name != value)
        {
          _FilterReference = null;
          _FilterReferenceDataSet = FilterReferenceDataSet.SelectByFilterReferenceName(value, _connectionType);
          _FilterReferenceDataSet.MetaDataLoader = _MetaDataLoader;
          _FilterReferenceDataSet.StringFormatter = _StringFormatter;
          _FilterReference = _FilterReferenceDataSet.FilterReference[0];
        }
      }
    }

    /// <summary>
    /// The bucket name that will be used for persistence.  Defaults to the FilterReferenceName.
    /// </summary>
    public string PersistenceBucketName
    {
      // An unset or empty bucket name falls back to the loaded filter reference's name.
      get
      {
        if (String.IsNullOrEmpty(_persistenceBucketName))
          return _FilterReference.Name;
        else 
          return _persistenceBucketName;
      }
      set
      {
        _persistenceBucketName = value;
      }
    }

    public string PersistenceSettingsFileName
    {
      get { return Strings.Persistence_FilterSettings; }
    }

    /// <summary>
    /// The <code>QueryBuilder</code> component that will receive the filter criteria when a filter is applies
    /// </summary>
    public JallaNor.QueryBuilder.QueryBuilder QueryBuilder
    {
      get { return _QueryBuilder; }
      set { _QueryBuilder = value; }
    }

    public Sage.AOF.TaskSession TaskSession
    {
      get { return _TaskSession; }
      set { _TaskSession = value; }
    }

    /// <summary>
    /// The interface that will provide string formating for filter definitions
    /// </summary>
    public IStringFormatter StringFormatter
    {
      get { return _StringFormatter; }
      set
      {
        _StringFormatter = value;
        if (_FilterReferenceDataSet != null)
        {
          _FilterReferenceDataSet.StringFormatter = value;
        }
      }
    }

    public IMetaDataLoader MetaDataLoader
    {
      get { return _MetaDataLoader; }
      set
      {
        _MetaDataLoader = value;
        if (_FilterReferenceDataSet != null)
        {
          _FilterReferenceDataSet.MetaDataLoader = value;
        }
      }
    }

    /// <summary>
    /// The ID of the selected item
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public string SelectedFilter
    {
      get { return _selectedFilterId; }
      // Setting SelectedItem normally raises SelectedIndexChanged, which already runs
      // ReQueryIfNeeded; the final call still matters when the index did not change but a requery
      // was flagged.
      set
      {
        bool bFoundIt = false;

        foreach (FilterSelectorComboBoxItem item in comboBox1.Items)
        {
          if (item.FilterId == value)
          {
            comboBox1.SelectedItem = item;
            bFoundIt = true;
            break;
          }
        }
        if (!bFoundIt)
        {
          // Falls back to the first item: the unfiltered entry when it is allowed, otherwise the
          // first filter by name. An empty list leaves nothing selected.
          if (comboBox1.Items.Count > 0)
            comboBox1.SelectedIndex = 0;
        }
        ReQueryIfNeeded();
      }
    }

    /// <summary>
    ///  Return the currently selected filter ID from persistence
    /// </summary>
    string PersistedSelection
    {
      // "0" means nothing persisted: it is returned when persistence is off or loading fails, and
      // Initialize tests for it.
      get
      {
        if (_FilterReference.PersistSelection)
        {
          PersistedSettings<FilterSettings> pSettings = new PersistedSettings<FilterSettings>(this.PersistenceBucketName, this.PersistenceSettingsFileName);

          if (pSettings.Load())
          {
            return pSettings.Data.SelectedFilter;
          }
        }
        return "0";
      }
      // Builds a new settings object without loading, sets only SelectedFilter and saves it, so
      // any other stored data is not read first.
      set
      {
        if (_FilterReference.PersistSelection)
        {
          PersistedSettings<FilterSettings> pSettings = new PersistedSettings<FilterSettings>(this.PersistenceBucketName, this.PersistenceSettingsFileName);
          pSettings.Data.SelectedFilter = value;
          pSettings.Save();
        }
      }
    }

    #region Methods

    /// <summary>
    /// Must follow FilterReferenceName; without a loaded reference it does nothing. Priority:
    /// persisted id, then the initial selection's row, then unfiltered.
    /// </summary>
    public void Initialize()
    {
      if (_FilterReference == null)
      {
        return;
      }

      PopulateDropList();

      string persisted = PersistedSelection;
      if (persisted != "0")
      {
        SelectedFilter = persisted;
      }
      else if (!String.IsNullOrEmpty(_FilterReference.InitialSelection))
      {
        // An initial selection with no matching row falls back to the unfiltered id; if that entry
        // is absent, the setter selects index 0.
        FilterReferenceDataSet.FilterRow filterRow = _FilterReference.GetFilterRow(_FilterReference.InitialSelection);
        SelectedFilter = filterRow != null ? filterRow.FilterId : UNFILTERED_ID;
      }
      else
      {
        SelectedFilter = UNFILTERED_ID;
      }
    }

    /// <summary>
    /// Rebuilds the list from scratch; rows whose fields are not all available are left out, and
    /// Sorted orders the rest by display name as they are added.
    /// </summary>
    public void PopulateDropList()
    {
      comboBox1.Items.Clear();
      comboBox1.ValueMember = "FilterId";
      comboBox1.DisplayMember = "DisplayName";
      comboBox1.Sorted = true;

      foreach (FilterReferenceDataSet.FilterRow filterRow in _FilterReference.GetFilterRows())
      {
        if (filterRow.AllFieldsAreAvailable)
        {
          comboBox1.Items.Add(new FilterSelectorComboBoxItem(filterRow.FilterId, filterRow.DisplayName));
        }
      }

      // add unfiltered value as first item
      if (_FilterReference.AllowUnfiltered)
      {
        // Sorting is turned off before the insert so the unfiltered entry stays at index 0 instead
        // of being sorted into the list.
        comboBox1.Sorted = false;
        comboBox1.Items.Insert(0, new FilterSelectorComboBoxItem(UNFILTERED_ID, "(not filtered)"));
      }
    }

    #endregion

    #region EventHandlers

    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      // While the list is open, browsing with the keys changes the index; deferring to
      // DropDownClosed avoids a query for every item passed.
      if (!comboBox1.DroppedDown)
      {
        ReQueryIfNeeded();
      }
    }

    private void comboBox1_DropDownClosed(object sender, EventArgs e)
    {
      ReQueryIfNeeded();
    }

    private void ReQueryIfNeeded()
    {
      // Example: moving from filter "5" to the unfiltered entry sets the id to "-1", removes the
      // criteria, executes the query and saves "-1".
      FilterSelectorComboBoxItem combo = comboBox1.SelectedItem as FilterSelectorComboBoxItem;
      string id = combo == null ? UNFILTERED_ID : combo.FilterId;

      if (id != _selectedFilterId || _bNeedToRequery)
      {
        _selectedFilterId = id;
        if (_QueryBuilder != null)
        {
          if (_selectedFilterId != UNFILTERED_ID)
          {
            _QueryBuilder.ReplaceCriteria("FilterSelector", _FilterReference.GetFilterRowByID(_selectedFilterId));
          }
          else
          {
            _QueryBuilder.RemoveCriteria("FilterSelector");
          }

          _QueryBuilder.ExecuteQuery();
        }

        _bNeedToRequery = false;
        // The id is persisted even when no QueryBuilder is attached.
        PersistedSelection = _selectedFilterId;
      }
    }

    private void buttonManageFilters_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      ManageFilters.ShowDialog(this);
      // The list is rebuilt because filters may have been added, renamed or removed. Reselecting
      // _selectedFilterId, which OnFilterDeleted may have reset, lets ReQueryIfNeeded act on the
      // requery flag.
      PopulateDropList();
      SelectedFilter = _selectedFilterId;
      Cursor.Current = Cursors.Default;
      comboBox1.Focus();
    }

    /// <summary>
    /// Wired to the dialog's data manager; it only flags the change, and the query runs when the
    /// selection is reapplied after the dialog closes.
    /// </summary>
    internal void OnFilterUpdated(object sender, string filterId)
    {
      if (filterId == _selectedFilterId)
      {
        _bNeedToRequery = true;
      }
    }

    internal void OnFilterDeleted(object sender, string filterId)
    {
      if (filterId == _selectedFilterId)
      {
        // Resetting the id makes the later reselection target the unfiltered entry, or the first
        // item if that entry is absent.
        _selectedFilterId = UNFILTERED_ID;
        _bNeedToRequery = true;
      }
    }

    #endregion

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

		#region Component Designer generated code
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
    private Label label1;
    private ComboBox comboBox1;
    private ImageList imageList1;
    private ToolTip toolTip1;
    private Button buttonManageFilters;
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FilterSelector));
      this.label1 = new System.Windows.Forms.Label();
      this.comboBox1 = new System.Windows.Forms.ComboBox();
      this.imageList1 = new System.Windows.Forms.ImageList(this.components);
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.buttonManageFilters = new System.Windows.Forms.Button();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(0, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(29, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Filter";
      // 
      // comboBox1
      // 
      this.comboBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
      this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBox1.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.comboBox1.FormattingEnabled = true;
      this.comboBox1.Location = new System.Drawing.Point(32, 4);
      this.comboBox1.Name = "comboBox1";
      this.comboBox1.Size = new System.Drawing.Size(194, 21);
      this.comboBox1.TabIndex = 1;
      this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
      this.comboBox1.DropDownClosed += new System.EventHandler(this.comboBox1_DropDownClosed);
      // 
      // imageList1
      // 
      this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
      this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
      this.imageList1.Images.SetKeyName(0, "");
      // 
      // buttonManageFilters
      // 
      this.buttonManageFilters.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.buttonManageFilters.BackColor = System.Drawing.SystemColors.Window;
      this.buttonManageFilters.FlatAppearance.BorderColor = System.Drawing.SystemColors.InactiveCaption;
      this.buttonManageFilters.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonManageFilters.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonManageFilters.ImageIndex = 0;
      this.buttonManageFilters.Location = new System.Drawing.Point(227, 4);
      this.buttonManageFilters.Margin = new System.Windows.Forms.Padding(0);
      this.buttonManageFilters.Name = "buttonManageFilters";
      this.buttonManageFilters.Size = new System.Drawing.Size(21, 21);
      this.buttonManageFilters.TabIndex = 2;
      this.buttonManageFilters.UseVisualStyleBackColor = false;
      this.buttonManageFilters.Click += new System.EventHandler(this.buttonManageFilters_Click);
      // 
      // FilterSelector
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.Transparent;
      this.Controls.Add(this.buttonManageFilters);
      this.Controls.Add(this.comboBox1);
      this.Controls.Add(this.label1);
      this.Name = "FilterSelector";
      this.Padding = new System.Windows.Forms.Padding(4);
      this.Size = new System.Drawing.Size(250, 28);
      this.ResumeLayout(false);
      this.PerformLayout();

		}

		#endregion
	}
}
