using System;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.Controls;
using JallaNor.QueryBuilder;

namespace Sage.Windows.Forms.FilterAndSearchControls
{
    public class ManageFiltersDataManager : IDataManager, ISave, INewRow, IDeleteRow, ICopyRow
    {
        /// <summary>
        /// Data for the FilterReference and all associated Filter
        /// </summary>
        private FilterReferenceDataSet.FilterReferenceRow _filterReference;

        /// <summary>
        /// Holdes the last data change for the FilterReferenceDataSet
        /// </summary>
        private DataChange _lastDataChanged;

        private bool _bInternalUse;

        /// <summary>
        /// The application connection type
        /// </summary>
        private string _connectionType;

        internal event FilterUpdatedEventHandler FilterUpdated;
        internal event FilterDeletedEventHandler FilterDeleted;

        /// <summary>
        ///		Constructs ...
        /// </summary>
        /// <param name="fr">FitlerReaference</param>
        /// <param name="bInternalUse">Is this for internal bus obj reference editor.</param>
        public ManageFiltersDataManager(FilterReferenceDataSet.FilterReferenceRow fr, bool bInternalUse, string connectionType)
        {
            _filterReference = fr;
            _bInternalUse = bInternalUse;
            _connectionType = connectionType;
        }

        public DataView ListDataView
        {
            get
            {
                // only display filters for which all the fields referenced are available;
                //  don't try to import non-matching rows...  Also call .Clone() to clone
                //  the DateTable only (and not all the rows)...
                DataTable dt = ((FilterReferenceDataSet)_filterReference.Table.DataSet).Filter.Clone();
                // Filters referencing any unavailable field are left out, so the list can show
                // fewer filters than the reference holds.
                foreach (FilterReferenceDataSet.FilterRow f in _filterReference.GetFilterRows())
                {
                    if (f.AllFieldsAreAvailable)
                        dt.ImportRow(f);
                }
                // The copied table is detached from the data set, so edits made through this view
                // do not reach the original rows.
                dt.DefaultView.Sort = "DisplayName";
                return dt.DefaultView;
            }
        }


        /// <summary>
        /// IDataManager Members
        /// </summary>
        public DataChange LastDataChange
        {
            get { return _lastDataChanged; }
        }

        public void SaveChanges(object data)
        {
            FilterReferenceDataSet.FilterRow filter = data as FilterReferenceDataSet.FilterRow;
            // Anything that is not a FilterRow, including null, is ignored and nothing is saved.
            if (filter != null)
            {
                try
                {
                    // Commits the whole data set that owns this filter, so any other pending edits
                    // in it are written too, not only this row.
                    FilterReferenceDataSet.CommitToDatabase((FilterReferenceDataSet)filter.FilterReferenceRow.Table.DataSet, _connectionType);

                    // notify the subscriber
                    _lastDataChanged = new DataChange(DataChange.ChangeType.Update, filter);
                    // FilterUpdated fires only after a successful commit; on a failed save the
                    // user sees the message box, LastDataChange keeps its earlier value, and
                    // nothing is rethrown.
                    if (FilterUpdated != null) FilterUpdated(this, filter.FilterId);
                }
                catch (Business.AOF.DataUpdateException ex)
                {
                    // could not commit the data
                    // check for a constraint violation
                    string message;
                    // A name clash is recognized only by matching text in the exception message;
                    // any other wording falls through to the generic message.
                    if (ex.Message.Contains("duplicate key") && ex.Message.Contains("UIX_Filter_FilterReferenceId_DisplayName"))
                    {
                        // the filter name is not unique
                        message = String.Format(Strings.Error_DupKeyOnSave, filter.DisplayName);
                    }
                    else
                    {
                        // another error
                        message = Strings.Error_GenericErrorOnSave;
                    }

                    TaskMessageBox.Show(
                        Strings.Error_FilterCouldNotBeSaved,    // details
                        Strings.Caption_ManageFilters,          // title bar
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.None,
                        new TaskMessageBoxOptions(),
                        message                                 // instructions
                        );
                }
            }
        }

        public bool CanAddNewRow(out string reason)
        {
            reason = "";
            return true;
        }

        public void AddNewRow()
        {
            // Add new Filter
            var filter = _filterReference.AddFilterRow();

            // notify the subscriber
            _lastDataChanged = new DataChange(DataChange.ChangeType.New, filter);
        }


        public bool CanDeleteRow(DataRow row, out string reason)
        {
            // Assumes the row is a FilterRow; any other row type throws here instead of returning
            // false.
            if ((int)(row as FilterReferenceDataSet.FilterRow).FilterSource == (int)FilterReferenceDataSet.FilterSource.SageDelivered)
            {
                reason = "This filter was installed with the software and cannot be deleted.";
                return false;
            }

            // default to true...
            reason = string.Empty;
            return true;
        }

        


        public void DeleteRow(DataRow row)
        {
            var filter = GetFilterRow(row);
            // The id is captured first because the deleted row can no longer supply it for the
            // FilterDeleted event.
            string filterId = filter.FilterId;
            FilterReferenceDataSet referenceDS = (FilterReferenceDataSet)_filterReference.Table.DataSet;
            
            // notify the subscriber BEFORE the data is deleted...
            _lastDataChanged = new DataChange(DataChange.ChangeType.Delete, filter);
            
            
            // delete the row
            filter.Delete();

            // commit to database!
            FilterReferenceDataSet.CommitToDatabase(referenceDS, _connectionType);

            // notify the subscriber
            if (FilterDeleted != null) FilterDeleted(this, filterId);
        }

        public bool CanCopyRow(DataRow row, out string reason)
        {
            // default to true...
            reason = string.Empty;

            return true;
        }

        public void CopyRow(DataRow row)
        {
            FilterReferenceDataSet.FilterRow filter = GetFilterRow(row);

            // Like a new row, the copy stays uncommitted until SaveChanges.
            FilterReferenceDataSet.FilterRow copy = _filterReference.CopyFilterRow(filter);

            // notify the subscriber
            _lastDataChanged = new DataChange(DataChange.ChangeType.New, copy);
        }

        public FilterReferenceDataSet.FilterRow GetFilterRow(string filterId)
        {
            return _filterReference.GetFilterRowByID(filterId);
        }

        private FilterReferenceDataSet.FilterRow GetFilterRow(DataRow row)
        {
            FilterReferenceDataSet.FilterRow filterRow = row as FilterReferenceDataSet.FilterRow;
            // Looks the row up again by id so callers work on the row held by this filter
            // reference, not on a row from the detached list copy.
            return (_filterReference.GetFilterRowByID(filterRow.FilterId));
        }
    }
}
