using System;
using System.Data;
using System.Globalization;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;
using Sage.MINOVIO.CloudIntegration.Common;
using Sage.MINOVIO.CloudIntegration.Data;
using DataAccessor = Sage.Data.AOF.DataAccessor;

namespace Sage.MINOVIO.ReportAccessor
{
    /// <summary>
    /// This class returns the reports for security roles and security users.
    /// </summary>
    public static class ReportDataHelpers
    {
        public static System.Data.DataTable GetReportsForSecurityRole(string roleID)
        {
            DataAccessor da = new DataAccessor(ELNETIASessionFactory.GetELNETIASession().CoreConnection);
            CoreCommandProvider cp = new CoreCommandProvider();
            Sage.AOF.WorkingSet ws = new Sage.AOF.WorkingSet();
            ws.AddValue("@SecurityRoleId", roleID);
            // The role ID is passed as a named parameter of the stored command, not written into
            // the command text.
            System.Data.DataTable retVal = da.GetDataTable(cp.Command("GetReportsForSecurityRole [!String:SecurityRoleId:Default:@SecurityRoleId]"), ws);
            ws.Dispose();
            return retVal;
        }

        public static System.Data.DataTable GetReportsForSecurityRole_SchemaOnly()
        {
            DataAccessor da = new DataAccessor(ELNETIASessionFactory.GetELNETIASession().CoreConnection);
            CoreCommandProvider cp = new CoreCommandProvider();
            return da.GetDataTable(cp.Command("GetReportsForSecurityRole_SchemaOnly"));
        }

        /// <summary>
        /// This method returns accessible reports for a security user.
        /// If there are duplicates, they will be filtered from the table.
        /// If any duplicates are found, they are returned in the XML string.
        /// If no reports are found, the XML string return value will indicate this.
        /// This string value indicates whether duplicates were found, while accessible reports are also indicated.
        /// </summary>
        /// <param name="username">The security user whose reports are returned.</param>
        /// <param name="strXML">Receives a text summary of the reports found, including any duplicates, as XML.</param>
        /// <returns>A table of the reports accessible to the user, without duplicates.</returns>
        public static System.Data.DataTable GetReportsForSecurityUser_WithoutDuplicates(string username, out string strXML)
        {
            System.Data.DataTable retVal = null;
            string returnXML = string.Empty;
            string returnXMLFurtherClassify = string.Empty;
            string reportNames = string.Empty;
            if(SecurityUtility.IsSecurityEnabled())
            {
                System.Data.DataTable distinctRoles = DataHelpers.GetVisibleRolesForSecurityUser(username);
                if( distinctRoles != null && distinctRoles.Rows != null )
                {
                    // Two separate empty tables with the same columns are used. The first keeps
                    // first-seen reports; the second collects repeats.
                    retVal = GetReportsForSecurityRole_SchemaOnly();
                    System.Data.DataTable tempSchema = GetReportsForSecurityRole_SchemaOnly();
                    foreach( System.Data.DataRow nextRole in distinctRoles.Rows)
                    {
                        System.Data.DataTable tempTable = GetReportsForSecurityRole(nextRole["SecurityRoleId"].ToString());
                        if(tempTable != null && tempTable.Rows != null)
                        {
                            // While the result table is still empty, a role's rows are merged
                            // whole with their key schema. Duplicates inside that one role are not
                            // checked. A role that returns no rows leaves the table empty, so the
                            // next role is merged the same way.
                            if(retVal != null && retVal.Rows != null && retVal.Rows.Count == 0)
                            {                                
                                // load it for the first time
                                retVal.Merge(tempTable, false, System.Data.MissingSchemaAction.AddWithKey);
                            }
                            else
                            {
                                if(retVal.Rows != null)
                                {
                                    foreach( System.Data.DataRow nextRow in tempTable.Rows)
                                    {
                                        // A row counts as a duplicate only when its
                                        // SecurityActivityId is already in the result. Values are
                                        // copied by the result table's column names, so each role
                                        // table must contain every one of those columns.
                                        if(!DataHelpers.ActivityFound(retVal, nextRow["SecurityActivityId"].ToString()))
                                        {                                            
                                            DataRow newRow = retVal.NewRow();
                                            foreach(DataColumn nextColumn in retVal.Columns)
                                            {
                                                newRow[nextColumn.ColumnName] = nextRow[nextColumn.ColumnName];
                                            }
                                            retVal.Rows.Add(newRow);
                                        }
                                        else
                                        {                                            
                                            // Repeats go into a separate copy of the schema, so
                                            // they can be reported without being kept in the
                                            // result.
                                            DataRow newRow = tempSchema.NewRow();
                                            foreach(DataColumn nextColumn in tempSchema.Columns)
                                            {
                                                newRow[nextColumn.ColumnName] = nextRow[nextColumn.ColumnName];
                                            }
                                            tempSchema.Rows.Add(newRow);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                    if (retVal == null || retVal.Rows == null || retVal.Rows.Count == 0)
                    {
                        returnXML = string.Format(CultureInfo.CurrentCulture, "Reports for user '{0}' were not found!", username);
                    }
                    else
                    {
                        returnXML = string.Format("{0} reports were found. See below...\r\n\r\n", retVal.Rows.Count);
                        
                        // This requires the result table to belong to a DataSet; otherwise DataSet
                        // is null here.
                        retVal.DataSet.DataSetName = "ReportsForCurrentUserDataSet";
                        retVal.TableName = "ReportsForCurrentUser";
                        returnXML += CloudUtility.ToStringAsXml(retVal);

                        if(retVal.Rows.Count > 0)
                        {
                            // build the string representation of accessible reports for those reports that may need further classification
                            reportNames = "\r\n\r\nReport Names follow...\r\n";
                            foreach(System.Data.DataRow nextRow in retVal.Rows)
                            {                                
                                // For example, Description "Aging", an AlternateActivityId
                                // starting "AP" and Task "RN" give the line "Description: Aging,
                                // Application:AP, Task,RN". Each AlternateActivityId must have at
                                // least two characters, or Substring throws.
                                reportNames += string.Format("\r\n{0}: {1}, {2}:{3}, {4},{5}", "Description", nextRow["Description"].ToString(),
                                    "Application", nextRow["AlternateActivityId"].ToString().Substring(0,2),
                                    "Task", nextRow["Task"].ToString());
                            }
                        }
                        if(tempSchema.Rows.Count > 0)
                        {
                            // rows collected here are duplicates.
                            returnXMLFurtherClassify = string.Format("\r\n\r\n{0} duplicate reports were found. See below...\r\n\r\n", tempSchema.Rows.Count);
                            
                            // Put it in a dataset for serialization
                            tempSchema.DataSet.DataSetName = "ReportsForCurrentUserDataSet";
                            tempSchema.TableName = "ReportsForCurrentUser";

                            // serialize the data table
                            returnXMLFurtherClassify += CloudUtility.ToStringAsXml(tempSchema);
                            returnXML += returnXMLFurtherClassify;
                        }
                        returnXML += reportNames;
                    }
                }
            }
            // When security is disabled or no role table is returned, strXML is empty and the
            // returned table is null.
            strXML = returnXML;
            return retVal;       
        }

        /// <summary>
        /// This method determines whether a report is accessible to the user who owns the incoming table of reports.
        /// </summary>
        /// <param name="dtReportsForUser">A data table containing reports in the format returned from GetReportsForSecurityUser_WithoutDuplicates</param>
        /// <param name="applAbbr">A two-character code specifying a Sage 100 or Sage 300 application</param>
        /// <param name="task">A legacy two-character code specifying the type of report such as RN, LN, LC, BL</param>
        /// <returns>True if the report is accesible to the playing user.</returns>
        public static bool IsReportAccessibleToUser(System.Data.DataTable dtReportsForUser, string applAbbr, string task)
        {
            bool bReportAccessibleToUser = false;

            // With security disabled, every report is allowed whatever the table holds. With
            // security enabled, a null or empty table allows nothing.
            if(!SecurityUtility.IsSecurityEnabled())
            {
                bReportAccessibleToUser = true;// allow it to run
            }
            else if(dtReportsForUser != null && dtReportsForUser.Rows != null && dtReportsForUser.Rows.Count > 0)
            {
                // step through and compare both items
                foreach(System.Data.DataRow dr in dtReportsForUser.Rows)
                {
                    // Matches on the first two characters of AlternateActivityId and on Task, both
                    // ignoring case. AlternateActivityId values shorter than two characters make
                    // Substring throw.
                    if(dr["AlternateActivityId"].ToString().Substring(0,2).Equals(applAbbr, StringComparison.CurrentCultureIgnoreCase) &&
                        dr["Task"].ToString().Equals(task, StringComparison.CurrentCultureIgnoreCase))
                    {
                        bReportAccessibleToUser = true;
                        break;
                    }
                }
            }
            return bReportAccessibleToUser;
        }
    }
}
