using System;
using System.Data;
using Sage.AOF;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.MINOVIO.CloudIntegration.Data
{
	/// <summary>
	/// The installation's security roles and the reports they are granted, kept in the core data (the
	/// application data folder): the roles of each user (SEC_USER_ROLES), the activities (SEC_ACTIVITIES;
	/// a report's carries its application's alternate id and its report task) and their grants to roles
	/// (SEC_ROLE_ACTIVITIES). A core without them gets them, empty.
	/// </summary>
	public static class DataHelpers
	{
		private static readonly string[] Schema =
		{
			"CREATE TABLE IF NOT EXISTS SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ACTIVITIES (ACTIVITY_ID TEXT PRIMARY KEY, ACTIVITY_NAME TEXT COLLATE NOCASE, DESCRIPTION TEXT, DISPLAY_NAME TEXT, ALTERNATE_ACTIVITY_ID TEXT, TASK TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ROLE_ACTIVITIES (ROLE_ID TEXT, ACTIVITY_ID TEXT)"
		};

		/// <summary>One row a role of the user (SecurityRoleId), each role once.</summary>
		public static DataTable GetVisibleRolesForSecurityUser(string userName)
		{
			DataAccessor core = new DataAccessor(ELNETIASessionFactory.GetELNETIASession().CoreConnection);
			foreach (string text in Schema)
			{
				core.ExecuteNonQueryCommand(text);
			}
			WorkingSet parameters = new WorkingSet();
			parameters.AddValue("@USER_ID", userName);
			return core.GetDataTable("SELECT DISTINCT ROLE_ID AS SecurityRoleId FROM SEC_USER_ROLES WHERE USER_ID = @USER_ID", parameters);
		}

		/// <summary>Whether the table of reports holds the activity (its SecurityActivityId).</summary>
		public static bool ActivityFound(DataTable reports, string securityActivityId)
		{
			foreach (DataRow row in reports.Rows)
			{
				if (string.Equals(Convert.ToString(row["SecurityActivityId"]), securityActivityId))
				{
					return true;
				}
			}
			return false;
		}
	}
}
