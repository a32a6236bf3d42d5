using System;
using JallaNor.QueryBuilder;
using Sage.Windows.Forms.CompositeControls;
using System.Windows.Forms;
using Syncfusion.Windows.Forms.Tools;
using Syncfusion.Windows.Tools.Controls;
using Sage.Data.MetaData;
using Sage.AOF;
using Sage.Formatting;
using System.Drawing.Design;
using Sage.Data.MetaData.ObjectFormat;
using Sage.Data;
using JallaNor.Core.Interface.MetaData;
using JallaNor.Core.Utility;

namespace Sage.Windows.Forms.FilterAndSearchControls
{
  /// <summary>
  /// Arguments provided to external parties when the FilterSelector "InitializeFilter" event is raised
  /// </summary>
  /// <seealso cref="FilterSelector"/>
  public class InitializeFilterEventArgs : EventArgs
  {
    /// <summary>
    /// Event args only carry values; nothing here validates them, so handlers must set what the
    /// receiver reads.
    /// </summary>
    private QueryBuilder _qb;
    private string _filterReferenceName;
    private TaskSession _taskSession;

    /// <summary>
    /// Initializes a new instance of the <see cref="InitializeFilterEventArgs"/> class.
    /// </summary>
    public InitializeFilterEventArgs()
    {
    }

    /// <summary>
    /// Gets or sets the filter referece name.
    /// </summary>
    /// <value>The filter referece name.</value>
    /// <example>Sales Inquiry Item</example>
    public string FilterReferenceName
    {
      // Names a filter reference, such as "Sales Inquiry Item", used to look up filters.
      get { return _filterReferenceName; }
      set { _filterReferenceName= value; }
    }

    /// <summary>
    /// Gets or sets the Query Builder reference
    /// </summary>
    /// <value>the Query Builder</value>
    public QueryBuilder QBReference
    {
      get { return _qb; }
      set { _qb= value; }
    }

    /// <summary>
    /// Gets or sets the task session.
    /// </summary>
    public TaskSession TaskSession
    {
      get { return _taskSession; }
      set { _taskSession = value; }
    }
  }

  /// <summary >
  /// Arguments provided to external parties when the GetControlInitializationAgentInformation 
  /// event is raised.
  /// </summary>
  /// <seealso cref="FilterSelector"/>
  public class ControlInitializationAgentInformationEventArgs : EventArgs
  {
    #region Fields

    /// <summary>
    /// All three fields start null; a handler of the event is expected to supply the session,
    /// loader and formatter the selector then uses.
    /// </summary>
    private TaskSession _taskSession;
    private IMetaDataLoader _metaDataLoader;
    private IStringFormatter _stringFormatter;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ControlInitializationAgentInformationEventArgs"/> class.
    /// </summary>
    public ControlInitializationAgentInformationEventArgs()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the task session.
    /// </summary>
    /// <value>The task session.</value>
    public TaskSession TaskSession
    {
      get { return _taskSession; }
      set { _taskSession = value; }
    }

    /// <summary>
    /// Gets or sets the meta data loader.
    /// </summary>
    /// <value>The meta data loader.</value>
    public IMetaDataLoader MetaDataLoader
    {
      get { return _metaDataLoader; }
      set { _metaDataLoader = value; }
    }

    /// <summary>
    /// Gets or sets the string formatter.
    /// </summary>
    /// <value>The string formatter.</value>
    public IStringFormatter StringFormatter
    {
      get { return _stringFormatter; }
      set { _stringFormatter = value; }
    }

    #endregion
  }
}
