/*
 * Builds and shows the modal dialog for editing a FilterSelector's filters. CreateForm wraps the
 * selector's filter reference in a ManageFiltersDataManager and subscribes the selector's update
 * and delete handlers to it, so that edits reach the selector. It then builds a DataSetupForm from
 * a list control over the manager's data view and a ManageFiltersControl for the detail pane. If a
 * real filter is selected, its row is preselected in the list.
 */
using Sage.Windows.Forms.CompositeControls;
using System.ComponentModel;
using Syncfusion.Windows.Forms.Tools;
using System.Collections.Specialized;
using Sage.Windows.Forms.FilterAndSearchControls;
using JallaNor.QueryBuilder;


namespace Sage.Windows.Forms.FilterAndSearchControls
{
  internal static class ManageFilters
  {
    /// <summary>
    /// Handles launching of ManageFilter dialog.
    /// </summary>
    /// <param name="fs">FilterSelector.</param>
    public static System.Windows.Forms.DialogResult ShowDialog(FilterSelector fs)
    {
      return CreateForm( fs ).ShowDialog();
    }

    /// <summary>
    /// Creates the form.
    /// </summary>
    /// <param name="fs">The filter selector</param>
    /// <returns>DataSetupForm.</returns>
    private static DataSetupForm CreateForm(FilterSelector fs)
    {
      bool FilterReferenceIsSystem = false; //FilterSelector currently does not have system vs user defined filters.
      // The same false system flag goes to both the data manager and the detail control, so they
      // agree.
      ManageFiltersDataManager fltr = new ManageFiltersDataManager( fs._FilterReference,FilterReferenceIsSystem , fs.ConnectionType );

      fltr.FilterUpdated += new FilterUpdatedEventHandler(fs.OnFilterUpdated);
      fltr.FilterDeleted += new FilterDeletedEventHandler(fs.OnFilterDeleted);

      // Create the form
      DataSetupForm form = new DataSetupForm();

      // Create the list control
      DataSetupListControl dscontrol = new DataSetupListControl();

      // The list shows a single DisplayName column.
      NameValueCollection attributeList = new NameValueCollection(1);
      attributeList.Add("DisplayName", string.Empty); 
      
      dscontrol.Initialize(attributeList, fltr.ListDataView);

      ManageFiltersControl mfc = new ManageFiltersControl( form );
      mfc.Initialize( fs._FilterReference , fs.TaskSession, fs.StringFormatter, fs.MetaDataLoader, FilterReferenceIsSystem );

      // Specify form settings
      form.WindowTitle = "Manage Filters";
      form.ListHeader = "Filters";
      form.DetailHeader = "Filter Definition";
      form.HelpFile = "filters.chm";
      form.HelpTopicPage = "Manage_Filters_window.htm";
      form.DefaultListWidth = 115;
      form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      form.MinimumSize = new System.Drawing.Size(740, 300);

      form.Initialize("Filter", dscontrol, mfc, fltr);
      
      // "-1" is the selector's unfiltered id and has no row. A lookup that returns null leaves the
      // list's default selection.
      if ( fs.SelectedFilter != "-1" ) {
        FilterReferenceDataSet.FilterRow filterRow = fltr.GetFilterRow( fs.SelectedFilter );
        if ( null != filterRow ) {
          dscontrol.SelectRow( filterRow );
        }
      }      
      return form;
    }
  }
}
