using System;
using System.Data;
using System.Windows.Forms;

using Sage.Windows.Forms.CompositeControls;
using Sage.Business.Reporting;
using Sage.Business.AOF;

namespace Sage.Presentation.Reporting {
    /// <summary>
    /// Holds one application's report rows. The table loads on first use and is reloaded after each
    /// save or delete, but not after a move.
    /// </summary>
    public class ReportManagerDataManager : IDataManager, ISave, INewRow, IDeleteRow {

        #region fields
        /// <summary>
        /// Filters the rows read from the database and is stamped on every new row.
        /// </summary>
        private string _app;
        /// <summary>
        /// Null until ListDataView or AddNewRow first runs. It is replaced after SaveChanges and
        /// DeleteRow, so views taken earlier still point at the old table.
        /// </summary>
        private DataTable _dataTable;
        private DataChange _change;
        private Sage.UI.AppShell.IAppShell _appshell;
        public event EventHandler DataSaved;
        #endregion
        
        /// <summary>
        /// Constructor. Takes corresponding
        /// parameters for constructing the data
        /// manager.
        /// </summary>
        /// <param name="app"> App passed as a string
        /// from the task's parameter that is the friendly
        /// name of the <c>ReportControlConfiguration</c>
        /// record in the database.</param>
        /// <param name="appShell">AppShell objetc</param>
        public ReportManagerDataManager(string app, Sage.UI.AppShell.IAppShell appShell) {
            this._app = app;
            this._appshell = appShell;
        }

        public Sage.UI.AppShell.IAppShell AppShell {
            get {
                return _appshell;
            }
        }


        #region IDataManager Members
        /// <summary>
        /// The last reported data change.
        /// </summary>
        public DataChange LastDataChange {
            get { return _change; }
        }
        
        /// <summary>
        /// Returns data view to be sent to 
        /// <c>Initialize</c> or <c>RefreshList</c>.
        /// </summary>
        public DataView ListDataView {
            get {
                if(this._dataTable == null) {
                    SQLReportInfoProvider reportInfoProvider = new SQLReportInfoProvider();
                    this._dataTable = reportInfoProvider.GetReportElementsInDataTable(this._app);
                }
                return this._dataTable.DefaultView;
            }
        }

        /// <summary>
        /// Saves changes to the database server. 
        /// </summary>
        public void SaveChanges(object data) {
            try {
                DataRow row = data as DataRow;
                // An id below zero means the row was never stored (AddAndSelectRow sets -2), so it
                // is inserted. Any other id is updated.
                if(ReportMenuDB.GetReportMenuId(row) < 0) {
                    //no entry. new insert
                    ReportDatabaseHelper.AddDeleteReportMenuRow(row, ReportDatabaseHelper.UpdateType.Add);
                }
                else {
                    ReportDatabaseHelper.UpdateReportMenuRow(row, ReportDatabaseHelper.UpdateType.Modify);
                }
                
                // The change is recorded before DataSaved, so handlers reading LastDataChange see
                // this row.
                this._change = new DataChange(DataChange.ChangeType.Updated, row);
                //If do not catch exception, than do not fire data saved event
                if(this.DataSaved != null) {
                    this.DataSaved(this, new System.EventArgs());
                }
                //because it is localized dataview, have to get the datatable from db again
                SQLReportInfoProvider _reportInfoProvider = new SQLReportInfoProvider();
                // The reload happens after DataSaved, so a handler reading ListDataView during the
                // event still gets the previous table.
                _dataTable = _reportInfoProvider.GetReportElementsInDataTable(this._app);
            }
            catch (Exception e) {
                // Any failure is shown and rethrown. DataSaved is not raised and the table is not
                // reloaded.
                MessageBox.Show(string.Format(System.Threading.Thread.CurrentThread.CurrentCulture,e.Message),
                    string.Format(System.Threading.Thread.CurrentThread.CurrentCulture, "Report Set up")
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw e;
            }
        }

        #endregion IDataManager Members

        
        #region INewRow Members

        /// <summary>
        /// Queries whether or not it is
        /// appropriate add to a new row.
        /// </summary>
        /// <seealso cref="IDataList"/>
        /// <param name="reason">
        /// Returns the reason for not being allowed
        /// to add a new row if the return value is false.
        /// </param>
        /// <returns>Whether or not it is appropriate to add
        /// a new row.</returns>
        public bool CanAddNewRow(out string reason) {
            reason = "";
            return true;
        }
        
        /// <summary>
        /// Adds a new row to the underlying data
        /// source if allowed.
        /// </summary>
        public void AddNewRow() {
            //have not been inited
            if(this._dataTable == null) {
                // Reading ListDataView loads the table as a side effect, which fills the field.
                this._dataTable = this.ListDataView.Table;
            } 
            DataRow newRow = this._dataTable.NewRow();
            //add row with default value
            ReportMenuDB.SetApplication(newRow, this._app);
            this._dataTable.Rows.Add(newRow);
            //tell report list tree view adding new row
            this._change = new DataChange(DataChange.ChangeType.Added, newRow);
        }
        #endregion INewRow Members

        #region IDeleteRow Members

        /// <summary>
        /// Deletes a row from the underlying data source
        /// if allowed.
        /// </summary>
        /// <param name="row"></param>
        public void DeleteRow(DataRow row) {
            // Only DataUpdateException is shown to the user. Other exceptions pass up without a
            // message, and the table is reloaded only on success.
            try {
                ReportDatabaseHelper.AddDeleteReportMenuRow(row, ReportDatabaseHelper.UpdateType.Delete);
                //there is no more change need to update
                this._change = new DataChange(DataChange.ChangeType.Deleted, row);
                //because it is localized dataview, have to get the datatable from db again
                SQLReportInfoProvider _reportInfoProvider = new SQLReportInfoProvider();
                _dataTable = _reportInfoProvider.GetReportElementsInDataTable(this._app);
            }
            catch(DataUpdateException e) {
                System.Windows.Forms.MessageBox.Show(string.Format(System.Threading.Thread.CurrentThread.CurrentCulture,e.Message),
                    string.Format(System.Threading.Thread.CurrentThread.CurrentCulture, "Report Set up")
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw e;
            }
        }

        /// <summary>
        /// Queries whether or not it is okay to delete a row.
        /// </summary>
        /// <param name="row">The row to be checked for
        /// deletion.</param>
        /// <param name="reason">The reason for not being allowed
        /// to delete the row if the return value is false.</param>
        /// <returns>Whether or not it is appropriate to delete
        /// a new row.</returns>
        public bool CanDeleteRow(DataRow row, out string reason) {
            // A null row is refused with a reason; any other row may be deleted.
            if(row == null) {
                reason = _string.DELETE_REPORT_ONLY;
                return false;
            }
            reason = string.Empty;
            return true;
        }

        #endregion 

        /// <summary>
        /// Save information to db without rebinding
        /// </summary>
        /// <param name="data">row to save</param>
        public void SaveOnMove(object data) {
            try {
                DataRow row = data as DataRow;
                // OrderUpdate stores the new group path and order. The table is not reloaded
                // because the tree order is already right.
                ReportDatabaseHelper.UpdateReportMenuRow(row, ReportDatabaseHelper.UpdateType.Move);
                this._change = new DataChange(DataChange.ChangeType.Updated, row);
                if(this.DataSaved != null) {
                    this.DataSaved(this, new System.EventArgs());
                }
               // the order in treeview is correct and there is no need rebinding
            }
            catch (DataUpdateException e) {
                MessageBox.Show(string.Format(System.Threading.Thread.CurrentThread.CurrentCulture, e.Message),
                    string.Format(System.Threading.Thread.CurrentThread.CurrentCulture, "Report Set up")
                    , MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw e;
            }
        }
    }
}
