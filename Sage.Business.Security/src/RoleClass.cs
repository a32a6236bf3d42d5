using System;
using System.Data;
using Sage.Business.AOF;

namespace Sage.Business.Security
{
	/// <summary>A role of the company's security data (a row of SEC_ROLES).</summary>
	public class RoleClass
	{
		/// <summary>The id of the role of that name; empty when there is none.</summary>
		public static string GetIdFromName(IEntityService entityService, string name)
		{
			DataTable roles = SecurityData.EntityTable(entityService, "Roles", "SelectByName", SecurityData.Parameters("@Name", name));
			return roles.Rows.Count == 0 ? "" : Convert.ToString(roles.Rows[0]["ROLE_ID"]);
		}
	}
}
