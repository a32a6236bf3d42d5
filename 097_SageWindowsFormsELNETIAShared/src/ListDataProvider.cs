using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using Sage.Business.AOF;
using Sage.Business.ELNETIA;
using Sage.Data.ELNETIA;
using Sage.Data.MetaData;
using Sage.Windows.Forms.ELNETIA.Controls;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
  /// <summary>
  /// ListDataProvider.
  ///
  /// By default the ListDataProvider returns all of the data retrieved from the 
  /// supplied query.  However in some instances
  /// it is necessary to return a sub-set of the data, original use came 
  /// from the Contact Management.
  /// UnfilteredDataSource, UnfilteredDataCommand and UnfilteredDataInputParams 
  /// provide a means of filtering the data returned.
  /// Overriding these properties along with FilterDeleted permits a mechanism
  /// whereby the GridDataSource can be filtered such that a subset of the 
  /// unfiltered data source is retained.                  
  /// </summary>
  public class ListDataProvider : System.ComponentModel.Component, IListDataProvider
  {
    /// <summary>
    /// Adding to the container lets the designer dispose this component together with its form.
    /// </summary>
    public ListDataProvider(System.ComponentModel.IContainer container)
    {
      //
      // Required for Windows.Forms Class Composition Designer support
      //
      container.Add(this);
      _columnHeadings = new StringCollection();
      _hiddenColumns = new StringCollection();
      InitializeComponent();
    }

    /// <summary>
    /// Both collections are created here so ColumnHeadings and HiddenColumns are never null, even
    /// before the designer fills them.
    /// </summary>
    public ListDataProvider()
    {
      _columnHeadings = new StringCollection();
      _hiddenColumns = new StringCollection();
      InitializeComponent();
    }

    #region properties

    /// <summary>
    /// Property accessor, GridDataSource.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual DataTable GridDataSource
    {
      // Lazy cache: the first read runs the entity service command and later reads reuse the table
      // until Requery. If Command has neither form, _table stays null and every read tries the
      // fetch again.
      get
      {
        if (_table == null)
          GetData();
        return _table;
      }
    }

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    [System.ComponentModel.Category("Grid Data")]
    [System.ComponentModel.Description("Column headings to match up to the columns of the data source.  Alternatively, specify a source table name to retrieve the column headings from metadata.")]
    public virtual StringCollection ColumnHeadings
    {
      get 
      {
        return _columnHeadings;
      }
    }

    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
    [System.ComponentModel.Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
    [System.ComponentModel.Category("Grid Data")]
    [System.ComponentModel.Description("Specify any columns in the data source that should be suppressed from the drop grid")]
    public virtual StringCollection HiddenColumns
    {
      get 
      {
        return _hiddenColumns;
      }
    }

    /// <summary>
    /// Property accessor, MetaDataTableName.
    /// </summary>
    [System.ComponentModel.Browsable(false)]
    public virtual string MetaDataTableName
    {
      get { return _sourceTableName; }
    }

    [System.ComponentModel.Browsable(false)]
    public virtual string DefaultValueMember
    {
      get { return _defaultValueMember; }
    }

    [System.ComponentModel.Browsable(false)]
    public virtual string DefaultDisplayMember
    {
      get { return _defaultDisplayMember; }
    }

    #endregion

    #region methods

    /// <summary>
    /// Empty by default so derived providers can hook validation without the base class rejecting
    /// anything.
    /// </summary>
    public virtual void Validate(object sender, CancelEventArgs e)
    {
    }

    /// <summary>
    /// event, DataSourceRequeried.  fires AFTER requery.
    /// </summary>
    public virtual event EventHandler DataSourceRequeried;

    #region Class properties and methods that should be overridden by derived implementations of this class

    public virtual int GetDefaultColumnWidth(string strColumn)
    {
      // Zero means no metadata field was found for the column.
      int rv = 0;
      IDataField f = DataField(strColumn);
      if (f != null)
        rv = f.DefaultWidth;
      return rv;
    }

    public virtual int GetMaxColumnWidth(string strColumn)
    {
      int rv = 0;
      IDataField f = DataField(strColumn);
      // The larger of the two sizes is used, so a field whose display size exceeds its stored
      // length still fits.
      if (f != null)
        rv = Math.Max(f.ColumnSize, f.FieldLength);
      return rv;
    }

    public virtual string Format(string text)
    {
      string rv = text;
      // Formatting needs both a table and a member to look up metadata; without them the text is
      // returned unchanged. The text is first unformatted and then formatted again, so input typed
      // with or without separators comes out in one canonical form.
      if (DefaultValueMember != null && DefaultValueMember.Length > 0 && SourceTableName != null && SourceTableName.Length > 0)
        rv = Formatter.FormatText(SourceTableName, DefaultValueMember, Formatter.UnformatText(SourceTableName, DefaultValueMember, text));

      return rv;
    }

    /// <summary>
    /// FindExactMatch is called when the grid lookup just wants to see if value
    /// entered is an exact match.
    /// </summary>
    /// <param name="text"></param>
    /// <param name="member">column name from the table to compare text against</param>
    /// <param name="table">the table to do the lookup in</param>
    /// <returns>the matching row</returns>
    protected DataRow FindExactMatch(string text, string member, DataTable table)
    {
      DataRow rv = null;
      // Null or empty text, member or table returns null without scanning.
      if (member != null && member.Length > 0 && table != null && text != null && text.Length > 0)
      {
        string v = text.Trim();
        foreach (DataRow row in table.Rows)
        {
          // Case-insensitive and trimmed on both sides, so "ab " matches "AB". The first matching
          // row wins and any later duplicates are ignored.
          if (String.Compare(row[member].ToString().Trim(), v, true) == 0)
          {
            rv = row;
            break;
          }
        }
        if (rv == null)
        {
          Trace.WriteLine(string.Format("ListDataProvider did not find any match for '{0}' in FindExactMatch", text));
          // This logs the GridDataSource count even when a different table was searched, and
          // reading it can trigger a data fetch.
          Trace.WriteLine(string.Format("\tGridDataSource row count={0}", GridDataSource.Rows.Count));
        }
      }
      return rv;
    }

    public bool FindExactDisplayMember(string text)
    {
      DataRow row = FindExactMatch(text, DefaultDisplayMember, GridDataSource);
      if (row != null)
        return true;
      return false;
    }

    public bool FindExactValueMember(string text)
    {
      DataRow row = FindExactMatch(text, DefaultValueMember, GridDataSource);
      if (row != null)
        return true;
      return false;
    }
    /// <summary>
    /// return true if an exact match was found for the passed in text in this listdataprovider. returns false otherwise
    /// </summary>
    public virtual bool FindExact(string text, out string value)
    {
      value = null;
      // Display-member matches are tried first and translated to the value member; otherwise text
      // that is already a value is accepted as is. If a string exists as both a display and a
      // value, the display match wins.
      if (!String.IsNullOrEmpty(DefaultDisplayMember))
      {
        DataRow row = FindExactMatch(text, DefaultDisplayMember, GridDataSource);
        if (row != null)
        {
          value = row[DefaultValueMember].ToString();
          return true;
        }
      }

      if (FindExactValueMember(text))
      {
        value = text;
        return true;
      }

      return false;
    }


    /// <summary>
    /// Fetch the full data row based on the value member.
    /// </summary>
    /// <param name="value">Select ID.</param>
    /// <returns>Datarow or null;</returns>
    public virtual DataRow GetRow(object value)
    {
      DataRow retRow = null;
      // Load correct record
      if ((value == null) || ((value as System.DBNull) != null) || (value.ToString() == string.Empty))
      {
        return retRow;
      }

      // Searches the unfiltered table, so rows hidden from the grid by filtering can still be
      // resolved by value. A non-string value is compared by its string form.
      return FindExactMatch(value.ToString(), DefaultValueMember, UnfilteredGridDataSource);
    }

    /// <summary>
    /// Given a text string, returns a DataRow that matches the string.  Only looks into the
    /// (default display member) column of the GridDataSource
    /// </summary>
    /// <returns></returns>
    public virtual DataRow GetRowByDisplayMember(string strVal)
    {
      if (strVal == null || strVal == string.Empty)
        return null;

      return FindExactMatch(strVal, DefaultDisplayMember, UnfilteredGridDataSource);
    }

    /// <summary>
    /// Instantiate a comparer for the column being sorted on.  In this case, 
    /// look in metadata and if the datafield is a formatted field for which
    /// a section length is defined, sort on the field using a section comparer
    /// using those metadata defined lengths.
    /// </summary>
    public virtual IComparer GetComparer(string strColumnName)
    {
      IComparer rv = null;
      IDataField f = DataField(strColumnName);
      if (f != null)
      {
        // A sectioned comparer is used only for formatted fields with a correspondence code; other
        // columns get null, which leaves the caller on its default ordering.
        if (f.Formatted && f.CorrespondenceCode != 0)
          rv = new Sage.Business.AOF.SectionedComparer(Formatter.GetSectionLength(f.CorrespondenceCode, f.SectionNumber));
      }
      return rv;
    }
    #endregion

    /// <summary>
    /// Two forms are recognised: "a:b" runs through EntityService.ExecuteAndReturn, and
    /// "entity,method" runs through the factory's GetEntity. Any other form yields no data.
    /// </summary>
    [CategoryAttribute("Grid Data"), Description("command to issue to the entity service to retrieve data")]
    public string Command
    {
      get { return _Command; }
      set { _Command = value; }
    }

    [CategoryAttribute("Grid Data"), Description("The name of the DataTable returned by the entity service")]
    public string ReturnTableName
    {
      get { return _returnTableName; }
      set { _returnTableName = value; }
    }

    [CategoryAttribute("Grid Data"), Description("The name of the source database table used for column description lookups.  Use this or the ColumnHeadings property, but not both.")]
    public string SourceTableName
    {
      get { return _sourceTableName; }
      set { _sourceTableName = value; }
    }

    [CategoryAttribute("Grid Data"), Description("The default ValueMember for this data provider")]
    public string ValueMember
    {
      get { return _defaultValueMember; }
      set { _defaultValueMember = value; }
    }

    [CategoryAttribute("Grid Data"), Description("The default DisplayMember for this data provider")]
    public string DisplayMember
    {
      get { return _defaultDisplayMember; }
      set { _defaultDisplayMember = value; }
    }

    public Hashtable InputParams
    {
      get { return _inputParams; }
    }
    #endregion

    #region methods

    /// <summary>
    /// Get the unfiltered data based on the data provider command properties.
    /// </summary>
    /// <returns></returns>
    protected DataTable GetUnfilteredData()
    {
      // Use the unfiltered data provider command.
      if (UnfilteredDataCommand.Split(':').Length == 2)
      {
        EntityService entityService = new EntityService(CurrentConnectionInfo.GetAccountingInfo());
        // The result hashtable is keyed by ReturnTableName, so that name must match the table the
        // command returns or the cast yields null.
        Hashtable returnedEntities = entityService.ExecuteAndReturn(UnfilteredDataCommand, UnfilteredDataInputParams, new string[] { ReturnTableName });
        DataTable returnedTable = (DataTable)returnedEntities[ReturnTableName];
        return returnedTable;
      }
      else if (UnfilteredDataCommand.Split(',').Length == 2)
      {
        IEntityService service = EntityServiceFactory.Create(GetSession());
        DataSet data = service.GetEntity(UnfilteredDataCommand.Split(',')[0], UnfilteredDataCommand.Split(',')[1], UnfilteredDataInputParams);

        // Only the first table of the returned set is used.
        return data.Tables[0];
      }
      else
        return null;
    }

    private void GetData()
    {
      // The colon test runs first, so a command containing exactly one colon and one comma takes
      // the ExecuteAndReturn path. A null Command throws here.
      if (Command.Split(':').Length == 2)
      {
        EntityService entityService = new EntityService(CurrentConnectionInfo.GetAccountingInfo());
        Hashtable returnedEntities = entityService.ExecuteAndReturn(Command, InputParams, new string[] { ReturnTableName });
        _table = (DataTable)returnedEntities[ReturnTableName];
      }
      else if (Command.Split(',').Length == 2)
      {
        IEntityService service = EntityServiceFactory.Create(GetSession());
        DataSet data = service.GetEntity(Command.Split(',')[0], Command.Split(',')[1], InputParams);

        _table = data.Tables[0];
      }
    }

    /// <summary>
    /// Returns null when no session is stored in the local working set; the factory then receives
    /// null.
    /// </summary>
    private static Sage.AOF.ISession GetSession()
    {
      Sage.AOF.WorkingSet ws = new Sage.AOF.WorkingSet();
      if (ws.Contains(Sage.AOF.Constants.Session, Sage.AOF.WorkingSetScope.Local))
        return ws.GetValue(Sage.AOF.Constants.Session, Sage.AOF.WorkingSetScope.Local) as Sage.AOF.ISession;
      else
        return null;
    }

    protected IDataField DataField(string fieldname)
    {
      IDataField f = null;
      // SourceTableName may list several comma-separated tables; they are searched in order and
      // the first table defining the field wins.
      string[] source = SourceTableName.Split(',');
      if (_metaDataLoader == null)
        _metaDataLoader = new MetaDataLoader();

      foreach (string src in source)
      {
        IMetaDataTable mt = _metaDataLoader.GetMetaData(src, MetaDataLoader.ConnectionType.Accounting);
        // A table without metadata stops the search, so later tables in the list are never
        // consulted.
        if (mt == null)
          break;

        f = mt[fieldname];
        if (f != null)
          break;
      }
      return f;
    }

    protected FormattingService Formatter
    {
      get
      {
        if (_formatter == null)
          _formatter = new FormattingService();
        return _formatter;
      }
    }

    /// <summary>
    /// returns the GridDataListSource but not the FilterDeleted one
    /// </summary>
    protected virtual DataTable UnfilteredGridDataSource
    {
      // Cached separately from GridDataSource, and Requery never refreshes it, so it keeps the
      // first fetched data for the life of the component.
      get
      {
        // If the initial cache is null then initialize it.
        if (_unfilteredDataTable == null)
        {
          _unfilteredDataTable = GetUnfilteredData();
        }

        return _unfilteredDataTable;
      }
    }

    /// <summary>
    /// This forces bypasses the cache on the grid data and forces a requery of the entityservice.  Use this
    /// rarely.  The first time the grid data is used is will execute the entityservice, and cache that data
    /// for any subsequent use.  So for instance, an Add or Edit dialog will cause the grid data to requery,
    /// no reason to do it twice - that is why the caching is enabled.
    /// </summary>
    public virtual void Requery()
    {
      // Only the filtered table is refetched; listeners are notified after the new table is in
      // place.
      GetData();

      if (DataSourceRequeried != null)
        DataSourceRequeried(this, EventArgs.Empty);
    }

    protected void SetInputParam(string paramName, object value)
    {
      // Overwrites an existing key instead of letting Hashtable.Add throw on a duplicate.
      if (InputParams.Contains(paramName))
        InputParams[paramName] = value;
      else
        InputParams.Add(paramName, value);
    }
    #endregion

    #region properties that can be overrridden by derived classes
    /// <summary>
    /// We use different commands etc for getting the IWisdat filtered data in cm
    /// </summary>
    protected virtual string UnfilteredDataCommand
    {
      get
      {
        return Command;
      }
      // The setter ignores assignments; derived classes override the getter to use a different
      // command.
      set { }
    }

    /// <summary>
    /// We use different input params in cm
    /// </summary>
    protected virtual Hashtable UnfilteredDataInputParams
    {
      get
      {
        return InputParams;
      }
    }
    #endregion

    #region member variables

    private System.Data.DataTable _table;

    // Grid data source without filtering retained on IWisdat.
    private System.Data.DataTable _unfilteredDataTable;

    // Source of column headings, a database table
    private string _sourceTableName = "";

    // command to issue to the entity service to retrieve data
    private string _Command = "";

    // Used to pull out a specific table from the Enititycall return
    private string _returnTableName = "";

    // optional column header information
    private StringCollection _columnHeadings;

    // columns suppressed from the drop grid
    private StringCollection _hiddenColumns;

    // default value/display information
    private string _defaultValueMember = "";
    private string _defaultDisplayMember = "";

    // to hold parameters
    Hashtable _inputParams = new Hashtable();

    private MetaDataLoader _metaDataLoader;

    private FormattingService _formatter;

    #endregion

    #region ComponentDesigner generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
    }
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      try
      {
        if (disposing)
        {
          if (components != null)
          {
            components.Dispose();
          }
        }
      }
      finally
      {
        base.Dispose(disposing);
      }
    }

    private System.ComponentModel.Container components = null;
  }
}
