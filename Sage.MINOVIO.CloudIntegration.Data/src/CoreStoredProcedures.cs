using System.Collections;
using System.Collections.Specialized;
using System.Data;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.CloudIntegration.Data
{
	/// <summary>
	/// The reports that the security roles of the installation are granted, as stored procedures over
	/// the core's security activities (SEC_ACTIVITIES) and their grants to roles (SEC_ROLE_ACTIVITIES).
	/// A report is an activity that carries a report task. Each throws StoredProcedureException when
	/// the connection is null.
	/// </summary>
	public class CoreStoredProcedures
	{
		private const string Tables = "SEC_ROLE_ACTIVITIES, SEC_ACTIVITIES";

		[StoredProcedureTableName("SEC_ACTIVITIES")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.CloudIntegration.Data.dll;Sage.MINOVIO.CloudIntegration.Data.CoreStoredProcedures;GetReportsForSecurityRole [!String:SecurityRoleId:Default:@SecurityRoleId]")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE GetReportsForSecurityRole ( @SecurityRoleId System.String ) AS SELECT DISTINCT a.ACTIVITY_ID AS SecurityActivityId, a.DESCRIPTION AS Description, a.ALTERNATE_ACTIVITY_ID AS AlternateActivityId, a.TASK AS Task FROM SEC_ROLE_ACTIVITIES r, SEC_ACTIVITIES a WHERE r.ACTIVITY_ID = a.ACTIVITY_ID AND r.ROLE_ID = @SecurityRoleId AND a.TASK <> ''")]
		public static DataSet GetReportsForSecurityRole(string __paramSecurityRoleId, IDataBridge dbconnection, out int recordsaffected)
		{
			Hashtable parameters = new Hashtable();
			parameters.Add("__paramSecurityRoleId", __paramSecurityRoleId);
			return Reports("SEC_ROLE_ACTIVITIES.ROLE_ID = __paramSecurityRoleId AND SEC_ACTIVITIES.TASK <> ''", parameters, dbconnection, out recordsaffected);
		}

		[StoredProcedureTableName("SEC_ACTIVITIES")]
		[StoredProcedureCall("call tspath://shared/Sage.MINOVIO.CloudIntegration.Data.dll;Sage.MINOVIO.CloudIntegration.Data.CoreStoredProcedures;GetReportsForSecurityRole_SchemaOnly ")]
		[StoredProcedureOriginalQuery("CREATE PROCEDURE GetReportsForSecurityRole_SchemaOnly () AS SELECT a.ACTIVITY_ID AS SecurityActivityId, a.DESCRIPTION AS Description, a.ALTERNATE_ACTIVITY_ID AS AlternateActivityId, a.TASK AS Task FROM SEC_ROLE_ACTIVITIES r, SEC_ACTIVITIES a WHERE r.ACTIVITY_ID = a.ACTIVITY_ID AND r.ROLE_ID = NULL")]
		public static DataSet GetReportsForSecurityRole_SchemaOnly(IDataBridge dbconnection, out int recordsaffected)
		{
			// "= NULL" matches no row: the result is the columns only.
			return Reports("SEC_ROLE_ACTIVITIES.ROLE_ID = NULL", new Hashtable(), dbconnection, out recordsaffected);
		}

		/// <summary>The granted reports that match the filter, each activity once.</summary>
		private static DataSet Reports(string filter, Hashtable parameters, IDataBridge dbconnection, out int recordsaffected)
		{
			if (dbconnection == null)
			{
				throw new StoredProcedureException("Bad Connection");
			}
			StringCollection columns = new StringCollection();
			columns.AddRange(new string[] { "SEC_ACTIVITIES.ACTIVITY_ID", "SEC_ACTIVITIES.DESCRIPTION", "SEC_ACTIVITIES.ALTERNATE_ACTIVITY_ID", "SEC_ACTIVITIES.TASK" });
			Hashtable aliases = new Hashtable();
			aliases.Add("SEC_ACTIVITIES.ACTIVITY_ID", "SecurityActivityId");
			aliases.Add("SEC_ACTIVITIES.DESCRIPTION", "Description");
			aliases.Add("SEC_ACTIVITIES.ALTERNATE_ACTIVITY_ID", "AlternateActivityId");
			aliases.Add("SEC_ACTIVITIES.TASK", "Task");
			Hashtable joins = new Hashtable();
			joins.Add("SEC_ROLE_ACTIVITIES.ACTIVITY_ID", "SEC_ACTIVITIES.ACTIVITY_ID");
			DataTable granted = dbconnection.ExecuteScan(Tables, filter, parameters, joins, columns, aliases, LockAction.None, "SEC_ACTIVITIES.ACTIVITY_ID");

			// An activity granted to the role more than once is one report.
			DataTable reports = granted.DefaultView.ToTable(true, "SecurityActivityId", "Description", "AlternateActivityId", "Task");
			DataSet result = new DataSet();
			result.Tables.Add(reports);
			recordsaffected = reports.Rows.Count;
			return result;
		}
	}
}
