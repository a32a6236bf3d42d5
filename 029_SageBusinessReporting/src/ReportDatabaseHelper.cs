using System;
using System.Data;
using System.Collections;
using System.Globalization;

using Sage.Data.ELNETIA;

using Sage.AOF;

using Sage.Business.AOF;
using Sage.Business.Security;

namespace Sage.Business.Reporting
{
    public class ReportDatabaseHelper
    {
        #region Public Types
        public enum UpdateType
        {
            Add = 0,    // add into DB
            Modify = 1, // modification
            Move = 2,   // move the report leaf
            Delete = 3, // delete from DB
        };
        #endregion

        #region Static methods

        /// <summary>
        /// Reuses the session held in the working set when there is one; otherwise opens a new
        /// session and its company connections.
        /// </summary>
        public static ELNETIASession GetSession()
        {
            ELNETIASession session = null;
            WorkingSet workingSet = new WorkingSet();
            if (workingSet.Contains(Constants.Session))
            {
                session = workingSet.GetValue(Constants.Session, WorkingSetScope.Management) as ELNETIASession;
            }
            else
            {
                session = new ELNETIASession();
                session.Company = "MyCompany";
                ConnectionProvider.EstablishCompanyConnections(session);
            }
            return session;
        }

        /// <summary>
        /// Only Add and Delete do anything here; Modify and Move fall through the switch and just
        /// commit an empty transaction.
        /// </summary>
        public static void AddDeleteReportMenuRow(DataRow row, ReportDatabaseHelper.UpdateType type)
        {
            // set up the business login layer
            IEntityService businessEntityService = EntityServiceFactory.Create(ReportDatabaseHelper.GetSession());

            // get the report menu table with the Application column=application
            Hashtable parameters = new Hashtable();
            string application = ReportMenuDB.GetApplication(row);
            string groupPath = ReportMenuDB.GetGroupPath(row);
            parameters["@Application"] = application;
            parameters["@GroupPath"] = groupPath;
            // The rows are read before the transaction begins, so the whole Add or Delete works on
            // this group-only snapshot.
            DataSet set = businessEntityService.GetEntity("ReportMenu",
                "SelectByApplicationGroupPath", parameters);

            try
            {
                businessEntityService.BeginTransaction();
                switch (type)
                {
                    case UpdateType.Add:
				        AddRowToTable(set, row, businessEntityService);
                        break;
                    case UpdateType.Delete:
                        DeleteRowFromTable(set, row, businessEntityService);
                        break;
                    default:
                        break;
                }
                businessEntityService.CommitTransaction();
            }
            catch (Exception e)
            {
                if (businessEntityService.IsInTransaction)
                {
                    businessEntityService.RollbackTransaction();
                }
                throw e;
            }
        }

        /// <summary>
        /// Loads every row of the application rather than one group, because a move or rename may
        /// change order in two groups.
        /// </summary>
        public static void UpdateReportMenuRow(DataRow row, ReportDatabaseHelper.UpdateType type)
        {

            // set up the business login layer
            IEntityService businessEntityService = EntityServiceFactory.Create(ReportDatabaseHelper.GetSession());

            // get the report menu table with the Application column=application
            Hashtable parameters = new Hashtable();
            string application = ReportMenuDB.GetApplication(row);
            parameters["@Application"] = application;
            DataSet set = businessEntityService.GetEntity("ReportMenu",
                "SelectByApplication", parameters);

            try
            {
                businessEntityService.BeginTransaction();

                // Only the in-memory rows change here; nothing reaches the database until
                // UpdateEntity and the commit below.
                UpdateRowInTable(set, row, businessEntityService, type);
                // save the entity

                businessEntityService.UpdateEntity(set);
                businessEntityService.CommitTransaction();

            }
            catch (Exception e)
            {
                if (businessEntityService.IsInTransaction)
                {
                    businessEntityService.RollbackTransaction();
                }
                throw e;
            }          
        }




        #endregion

        #region Private Static Methods

        /// <summary>
        /// The new report gets its own security activity, named by a fresh GUID, and is placed last
        /// in its group.
        /// </summary>
        private static void AddRowToTable(DataSet set, DataRow row, IEntityService service)
        {
            // first get the datatable from the dataset
            DataTable reportTable = set.Tables[0];


            // determine the description for the activity
            string description = String.Format(CultureInfo.CurrentCulture,"Report {0}\\{1}", ReportMenuDB.GetGroupPath(row), ReportMenuDB.GetName(row));
            // create the activity and set relevant fields
            ActivityServices actServices = new ActivityServices();
			string activityId = Guid.NewGuid().ToString();
            actServices.EntityService = service;
            actServices.NewActivity();
            // The menu row keeps the activity's ID, which DeleteRowFromTable finds it by.
            actServices.CachedActivity.ActivityId = activityId;
            actServices.CachedActivity.ActivityName = activityId;
            actServices.CachedActivity.Description = description;
            // The activity is saved first, inside the caller's transaction, so a later failure
            // rolls back both.
            actServices.SaveActivity();

            // determine the group order
            int order = reportTable.Rows.Count;

            // create a new DataRow
            DataRow newReportRow = reportTable.NewRow();

            // set all the informaiton for the new data row by copying the passed in datarow
            CopyDataRow(row, newReportRow);
            ReportMenuDB.SetActivityId(newReportRow, activityId);
            ReportMenuDB.SetGroupOrder(newReportRow, order);

            // add the new DataRow
            reportTable.Rows.Add(newReportRow);

            // save the entity
            service.UpdateEntity(set);
        }


        /// <summary>
        /// Closes the gap the stored row's old position leaves in the original group, then applies
        /// a Modify or Move to the stored row.
        /// </summary>
        private static void UpdateRowInTable(DataSet set, DataRow row, IEntityService service, ReportDatabaseHelper.UpdateType type)
        {

            // first get the datatable from the dataset
            DataTable reportTable = set.Tables[0];

            // now find out if in our group, is there any row that has the exact same id as the updated row
            DataRow[] changingRow = reportTable.Select(String.Format(CultureInfo.CurrentCulture, "ReportMenuId='{0}'",
                ReportMenuDB.GetReportMenuId(row)));

            // if not found we throw exception
            if (changingRow.Length == 0)
            {
                // The row was removed since the menu was loaded; throwing here makes the caller
                // roll back.
                throw new DataException(String.Format(CultureInfo.CurrentCulture, "Report {0} in with group path {1} is no longer in the database.",
                    ReportMenuDB.GetName(row), 
                    ReportMenuDB.GetGroupPath(row)));
            }

            // get the info for changing row in database
            DataRow changingRowInDb = changingRow[0];
            string originalGroupPath = ReportMenuDB.GetGroupPath(changingRowInDb);
            int originalGroupOrder = ReportMenuDB.GetGroupOrder(changingRowInDb);
            string newGroupPath = ReportMenuDB.GetGroupPath(row);

            // The old group is closed up before the new slot opens and the copy, while the moved
            // row still holds its old order, so only the rows after it shift down.
            if (type == UpdateType.Move ||
                originalGroupPath != newGroupPath)
            {
                // re-adjust orginal group order
                AdjustGroupOrder(reportTable, originalGroupPath, originalGroupOrder+1, -1);
            }

            // determine the group order based on user action
            switch (type)
            {
                    // if user modifies drawer name, we put this item to the end
                case UpdateType.Modify:
					// if the groupPath doesn't change, then we don't need to change the group order
					if (originalGroupPath != newGroupPath)
			        {
						// Taken before the row is copied, so the count excludes the row itself and
						// it lands last, e.g. a target group of 4 gives order 4.
						int order = GetRowCountOnGroupPath(reportTable, newGroupPath);
						ReportMenuDB.SetGroupOrder(row, order);
			        }
                    break;
                    // if user moves a leaf, we calculate the actual group order
                case UpdateType.Move:
                    // Opens a slot at the requested order by shifting that row and later ones up
                    // one, before the moved row takes that order.
                    AdjustGroupOrder(reportTable, newGroupPath, ReportMenuDB.GetGroupOrder(row), 1);
                    break;
                default:
                    break;
            }

            
            // set all the informaiton for the new data row by copying the passed in datarow
            CopyDataRow(row, changingRowInDb);
        }

        /// <summary>
        /// Counts the rows in the loaded table; with SelectByApplication this is all rows of the
        /// application in that group.
        /// </summary>
        private static int GetRowCountOnGroupPath(DataTable table, string groupPath)
        {
            DataRow[] rows = table.Select(String.Format(CultureInfo.CurrentCulture, "GroupPath='{0}'", EscapeFilterValue(groupPath)));
            return rows.Length;
        }

        private static void DeleteRowFromTable(DataSet set, DataRow row, IEntityService service)
        {
            // first get the datatable from the dataset
            DataTable reportTable = set.Tables[0];

            // search for the row that we needs to be deleted
            DataRow[] deletingRow = reportTable.Select(String.Format(CultureInfo.CurrentCulture, "ReportMenuId='{0}'",
                ReportMenuDB.GetReportMenuId(row)));

            // if not found we throw exception
            string groupPath = ReportMenuDB.GetGroupPath(row);
            // Missing rows throw before anything changes, so the transaction is rolled back with
            // no partial delete.
            if (deletingRow.Length == 0)
            {
                throw new DataException(String.Format(CultureInfo.CurrentCulture, "Report {0} in with group path {1} is no longer in the database.",
                                                       ReportMenuDB.GetName(row),
                                                       groupPath));
            }

            // save the deleting row
            DataRow realRow = deletingRow[0];
            // Read before Delete, since a deleted row's current values can no longer be read.
            string activityId = ReportMenuDB.GetActivityId(realRow);
            int groupOrder = ReportMenuDB.GetGroupOrder(realRow);

            // delete the row
            realRow.Delete();

            // readjust the group order
            AdjustGroupOrder(reportTable, groupPath, groupOrder, -1);
            service.UpdateEntity(set);

            // delete from activity
            ActivityServices actServices  = new ActivityServices();
            actServices.EntityService = service;
            // The activity is removed after the menu rows are saved, still inside the same
            // transaction.
            actServices.GetActivityById(activityId);
            actServices.DeleteActivity();
            


        }

        /// <summary>
        /// the method adjusts the group order in the table with specified order distance (plus or minus).
        /// </summary>
        private static void AdjustGroupOrder(DataTable table, string groupPath, int startOrder, int changeValue)
        {
            // Quotes are doubled so a group path with an apostrophe still filters correctly.
            string selectExpression = String.Format(CultureInfo.CurrentCulture, "GroupPath='{0}'", EscapeFilterValue(groupPath));

            DataRow[] rows = table.Select(selectExpression);

            foreach (DataRow row in rows)
            {
                int order = ReportMenuDB.GetGroupOrder(row);
                // Only rows at or after startOrder move, e.g. start 2 with -1 turns 2,3,4 into
                // 1,2,3.
                if (order >= startOrder)
                {
                    ReportMenuDB.SetGroupOrder(row, order + changeValue);
                }
            }
        }

        /// <summary>
        /// escapes a value for use inside a quoted DataTable filter expression
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            if (value == null)
            {
                return null;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// help function, copies a source DataRow to a target DataRow
        /// Note: owner puts its ReportMenuID private(dangerous, will merge to value: -1), so cannot use loop to copy.....
        /// </summary>
        public static void CopyDataRow(DataRow row, DataRow newRow)
        {
            // A missing source row or one with no Name copies nothing and leaves the target
            // unchanged.
            if (row == null || row["Name"] is DBNull)
            {
                return;
            }
            newRow["Application"] = row["Application"];
            newRow["ActivityId"] = row["ActivityId"];
            newRow["Name"] = row["Name"];
            newRow["GroupPath"] = row["GroupPath"];
            newRow["FilePath"] = row["FilePath"];
            newRow["GroupOrder"] = row["GroupOrder"];
        }

        #endregion

    }
}
