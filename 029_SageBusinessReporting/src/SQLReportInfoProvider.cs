/*
 * Builds the report menu list for an application from the ReportMenu entity's SelectByApplication
 * query, turning each returned row into an SQLReportInfo.
 */
using System;
using System.Data;
using Sage.Business.AOF;
using System.Collections;
using System.Globalization;


namespace Sage.Business.Reporting
{
	public class SQLReportInfoProvider : IReportInfoProvider
	{
        public IReportElementInfoCollection GetReportElements(string app)
        {
            IReportElementInfoCollection col = new SQLReportInfoCollection();
            // Any exception is logged with its stack trace and swallowed, so the caller gets the
            // entries added so far, possibly none, and never an exception.
            try
            {
                DataTable table = this.GetReportElementsInDataTable(app);

                IReportElementInfo info = null;


                foreach (DataRow row in table.Rows)
                {
                    string path = ReportMenuDB.GetFilePath(row);
                    string groupPath = ReportMenuDB.GetGroupPath(row);
                    string title = ReportMenuDB.GetName(row);
                    string activityId = ReportMenuDB.GetActivityId(row);

                    // The numeric ReportMenuId becomes the string ID, and the group path becomes
                    // the SubMenu that GetElementsByCategory filters on.
                    info = new SQLReportInfo(ReportMenuDB.GetReportMenuId(row).ToString(), path, groupPath, title, activityId);

                    col.Add(info);
                }

            } 
            catch (Exception ex)
            {
                string msg = String.Format(CultureInfo.CurrentCulture, "Failed to build the report menu list due to exception:{0}", ex.StackTrace);
                Sage.Diagnostics.EventLogger.WriteMessage("SQLReportInfoProvider", msg,Sage.Diagnostics.MessageType.Error);
            }
            return col;
        }
        public DataTable GetReportElementsInDataTable(string app)
        {

            // set up the business login layer
            IEntityService businessEntityService = EntityServiceFactory.Create(ReportDatabaseHelper.GetSession());

            // get the report menu table with the Application column=application
            Hashtable parameters = new Hashtable();
            parameters.Add("@Application", app);
            // The session comes from ReportDatabaseHelper.GetSession, and only the first table of
            // the returned DataSet is used.
            DataSet set = businessEntityService.GetEntity("ReportMenu", "SelectByApplication", parameters);
            return set.Tables[0];

        }


		public bool HasReportElements(string app)
		{
            // Returns true for every app without querying, so callers cannot rely on it to detect
            // an empty menu.
            return true;
        }
	}
}
