/*
 * Reads every job in the company's job cost master file, JCM_MASTER__JOB, through one stored
 * procedure that the data bridge calls by the call string in its attribute. The result is a
 * DataSet holding one table, and recordsaffected is that table's row count.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.CloudIntegration.Data
{
    /// <summary>
    /// The job cost lists that the cloud integration reads, as stored procedures over the company's
    /// job cost master file. Each throws StoredProcedureException when the connection is null.
    /// </summary>
    public class JCStoredProcedures
    {
        [StoredProcedureTableNameAttribute("JCM_MASTER__JOB")]
        [StoredProcedureCallAttribute("call tspath://shared/Sage.MINOVIO.CloudIntegration.Data.dll;Sage.MINOVIO.CloudIntegration.Data.JCStoredProcedures;spJCAllJobsSummary ")]
        [StoredProcedureOriginalQueryAttribute("CREATE PROCEDURE spJCAllJobsSummary () AS SELECT JOB, JDESC, JSTATUS, JADDR1, JADDR2, JCITY, JSTATE, JZIP, JSPHN, JFPHN, JPHN FROM JCM_MASTER__JOB")]
        public static DataSet spJCAllJobsSummary(IDataBridge dbconnection, out int recordsaffected)
        {
            // The bridge is checked before any scan, so a missing bridge fails with
            // StoredProcedureException rather than a null reference.
            if (dbconnection == null)
            {
                throw new StoredProcedureException("Bad Connection");
            }
            StringCollection columns = new StringCollection();
            columns.AddRange(new string[] { "JOB", "JDESC", "JSTATUS", "JADDR1", "JADDR2", "JCITY", "JSTATE", "JZIP", "JSPHN", "JFPHN", "JPHN" });
            // The filter is empty and no parameters, joins, aliases or sort order are given, so
            // every row comes back with the eleven listed columns under their own names.
            DataTable jobs = dbconnection.ExecuteScan("JCM_MASTER__JOB", "", new Hashtable(), new Hashtable(), columns, new Hashtable(), (LockAction)0, "");
            DataSet result = new DataSet();
            result.Tables.Add(jobs);
            recordsaffected = jobs.Rows.Count;
            return result;
        }
    }
}
