/*
 * Installs SQL Server row-level security on a fixed set of tables. ConfigureRLS checks the server
 * version; on a new enough server it drops the policy and function that carry no table suffix,
 * then calls InstallRLS per table to replace a filter function and security policy keyed on that
 * table's Security_ID column. On an older server it throws, or only warns when an override setting
 * exists, if the database reports both security options on.
 */
using System;
using System.Collections.Generic;
using System.Management.Instrumentation;
using System.Windows.Forms;
using Sage.BISQL;
using Sage.GeneratedORM.Replicator;
using Sage.GlobalSettings;
using Sage.SQL;
using Sage.Threading.Tasks;

namespace Sage.JalroBex.Replicator
{
    class RLSConfigurer
    {
        /// <summary>
        /// Lists the same seven tables that ConfigureRLS passes to InstallRLS.
        /// </summary>
        public static IEnumerable<string> SecurableTableNames
        {
            get
            {
                // some tables don't allow insert/delete/truncate, so we can't secure them.
                // code paths that don't generert RLS work arounds for those tables so must
                // not be in this list.
                yield return "JCM_MASTER__JOB";
                yield return "PJM_MASTER__JOB";
                yield return "CMM_MASTER__BANK_ACCOUNT";
                yield return "PMP_PROPERTY__PROPERTY";
                yield return "GLM_MASTER__ACCOUNT_PREFIX_A";
                yield return "GLM_MASTER__ACCOUNT_PREFIX_AB";
                yield return "GLM_MASTER__ACCOUNT_PREFIX_ABC";
            }
        }

        /// <summary>
        /// Does nothing, without error, unless the table, its control table and the control column
        /// all exist. The policy is dropped before the function because a schema-bound policy
        /// blocks dropping the function it uses; dropping and recreating both lets repeated calls
        /// replace them.
        /// </summary>
        private static void InstallRLS(Database database, string tableName, string controlTable, string controlColumn)
        {
            if (database.ObjectExists("dbo", tableName) && database.ObjectExists("dbo", controlTable) && database.ColumnExists("dbo", controlTable, controlColumn))
            {
                using (var conn = database.CreateConnection())
                {
                    using (var c = conn.CreateCommand())
                    {
                        c.ExecuteNonQuery($"DROP SECURITY POLICY IF EXISTS [Security].[RLSSecurityPolicy_{tableName.EscapeBrackets()}];");

                        c.ExecuteNonQuery($"DROP FUNCTION IF EXISTS [Security].[IsRowAccessibleToCurrentUser_{tableName.EscapeBrackets()}];");

                        var currentLogin = database.Server.CurrentLogin();
                        // The function returns a row, making a table row visible, when any
                        // condition holds: sa, this code's own login or the local system account
                        // with an application name starting JalroBex¦, authentication or RLS off
                        // in the policy table, a blank Security_ID when blanks are allowed, the
                        // control column at 0, or a matching role for the user or for the user
                        // DelayedExecutionTask records. These are tested against rows of
                        // RLSPredicateInfoFromQXM, so no row comes back when it returns none.
                        c.ExecuteNonQuery($@"CREATE FUNCTION [Security].[IsRowAccessibleToCurrentUser_{tableName.EscapeBrackets()}](@Security_ID AS nvarchar(38)) RETURNS TABLE WITH SCHEMABINDING /*,ENCRYPTION*/ AS 
RETURN
(
    SELECT TOP 1 1 [Result]
    FROM
	    [Security].[RLSPredicateInfoFromQXM]
    WHERE
	    (SUSER_SNAME() = N'sa') -- sa always has access
	    OR (SUSER_SNAME(SUSER_SID()) IN (N'{currentLogin.EscapeQuotes()}', N'NT AUTHORITY\SYSTEM') AND APP_NAME() LIKE N'JalroBex¦%') -- Replicator always has access
        OR (EXISTS (SELECT [Authentication_Enabled] from [dbo].[QXM_MASTER__AUTHENTICATION_POLICY] WHERE [Authentication_Enabled] = 0)) -- MINOVIO Security is off
        OR (EXISTS (SELECT [RLS_Enabled_for_SQL] from [dbo].[QXM_MASTER__AUTHENTICATION_POLICY] WHERE [RLS_Enabled_for_SQL] = 0)) -- RLS is off
	    OR ((EXISTS (SELECT [RLS_Valid_Blank_Security] from [dbo].[QXM_MASTER__AUTHENTICATION_POLICY] WHERE [RLS_Valid_Blank_Security] = 1)) AND ((@Security_ID is null) OR (@Security_ID = N''))) -- blank security access is granted
        OR (EXISTS (SELECT [{controlColumn.EscapeBrackets()}] FROM [dbo].[{controlTable.EscapeBrackets()}] WHERE [{controlColumn.EscapeBrackets()}] = 0))
	    OR (
		    (LOWER([Security].[RLSPredicateInfoFromQXM].[User_Name]) = (SELECT LOWER(SUSER_SNAME(SUSER_SID())))) -- only those roles for which the user is a member
		    AND (([Security].[RLSPredicateInfoFromQXM].[RoleName] = N'Application Administrator') OR ([Security].[RLSPredicateInfoFromQXM].[RoleGUID] = @Security_ID)) -- the role is 'Application Administrator' or the RoldGUID is the Security_ID
	    )
	    OR (
		    (LOWER([Security].[RLSPredicateInfoFromQXM].[User_Name]) = (SELECT LOWER([User]) FROM [Security].[DelayedExecutionTask] WHERE [Login] = SUSER_SNAME(SUSER_SID()))) -- only those roles for which the user is a member
		    AND (([Security].[RLSPredicateInfoFromQXM].[RoleName] = N'Application Administrator') OR ([Security].[RLSPredicateInfoFromQXM].[RoleGUID] = @Security_ID)) -- the role is 'Application Administrator' or the RoldGUID is the Security_ID
	    )
)");

                        // STATE = ON enforces the filter as soon as the policy exists, passing
                        // each row's Security_ID to the function.
                        c.ExecuteNonQuery($"CREATE SECURITY POLICY [Security].[RLSSecurityPolicy_{tableName.EscapeBrackets()}] ADD FILTER PREDICATE [Security].[IsRowAccessibleToCurrentUser_{tableName.EscapeBrackets()}]([Security_ID]) ON [dbo].[{tableName.EscapeBrackets()}] WITH (STATE = ON, SCHEMABINDING = ON);");
                    }
                }
            }
        }

        public static bool IsRLSEnforced { get; set; }

        public static bool ConfigureRLS(Server server, Database_Setting companyInfo)
        {
            // Reset first so it stays false on the older-server path and if an install below
            // throws.
            IsRLSEnforced = false;
            // System.Version compares field by field: 13.0.5026.0 passes, 12.0.6024.0 takes the
            // else branch.
            Version minServerVersionForRLS = new Version("13.0.4001.0");
            if (server.GetVersion() >= minServerVersionForRLS)
            {
                using (var database = server.GetDatabase(companyInfo.DatabaseName))
                {
                    database.ExecuteNonQuery($"DROP SECURITY POLICY IF EXISTS [Security].[RLSSecurityPolicy];");
                    database.ExecuteNonQuery($"DROP FUNCTION IF EXISTS [Security].[IsRowAccessibleToCurrentUser];");

                    InstallRLS(database, "JCM_MASTER__JOB", "JCM_MASTER__JC_COST_CONTROLS", "Job_Cost_RLS_Enabled");
                    InstallRLS(database, "PJM_MASTER__JOB", "PJM_MASTER__SETTINGS", "Job_RS_Enabled");
                    InstallRLS(database, "CMM_MASTER__BANK_ACCOUNT", "CMM_MASTER__CM_SETTINGS", "Bank_Account_RS_Enabled");
                    InstallRLS(database, "GLM_MASTER__ACCOUNT_PREFIX_A", "GLM_MASTER__FISCAL_CONTROLS", "GL_RS_Enabled");
                    InstallRLS(database, "GLM_MASTER__ACCOUNT_PREFIX_AB", "GLM_MASTER__FISCAL_CONTROLS", "GL_RS_Enabled");
                    InstallRLS(database, "GLM_MASTER__ACCOUNT_PREFIX_ABC", "GLM_MASTER__FISCAL_CONTROLS", "GL_RS_Enabled");
                    InstallRLS(database, "PMP_PROPERTY__PROPERTY", "PMP_PROPERTY__SETTINGS", "Property_RS_Enabled");

                    // Set once all seven calls return, even if InstallRLS skipped a table whose
                    // objects were missing.
                    IsRLSEnforced = true;
                }
            }
            else
            {
                using (var database = server.GetDatabase(companyInfo.DatabaseName))
                {
                    if (database.IsSage300ELNETIASecurityEnabled() && database.IsSage300CRERLSSecurityEnabled())
                    {
                        string message = "SQL Server 2016 SP1 (v 13.0.4001.0) or greater is required for Row-Level security.\r\n\r\nSage 300 ELNETIA has been configured with row-level security.\r\nWithout SQL Server 2016 SP1 or greater, users may be able to view more data in SQL than allowed in Sage 300 ELNETIA.";
                        // Without the IgnoreRLSWarning setting the message is thrown as an
                        // ApplicationException; with it, only a warning line is written.
                        if (!Sage.GlobalSettings.Application.IsSet("IgnoreRLSWarning")) // i.e. if ignore is set, don't throw, just notify.
                        {
                            throw new ApplicationException(message);
                        }
                        else
                        {
                            Program.WriteWarningLine(message);
                        }
                    }
                }
            }
            // Every path that returns gives true; failures surface only as exceptions.
            return true;
        }
    }
}
