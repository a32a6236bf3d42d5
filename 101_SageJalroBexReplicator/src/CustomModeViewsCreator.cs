/*
 * Builds and removes custom-mode views. For each table from GetTableNames, a view in the given
 * custom schema exposes the dbo table's columns under names from ModeNameConversion and narrows
 * datetime2 and time types. CreateViews and DropViews open the company database and loop over the
 * tables. CreateView ensures the schema, builds one view through CreateViewForTable and may add a
 * clustered index to it. Existing views are dropped and recreated rather than altered.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sage.Collections.Generic;
using Sage.Diagnostics;
using Sage.GeneratedORM.Replicator;
using Sage.SQL;

namespace Sage.JalroBex.Replicator
{
    internal class CustomModeViewsCreator : ViewsCreatorBase
    {
        #region Drop views
        /// <summary>
        /// Drops the view only when it exists, so calling this for a table that has no custom view
        /// does nothing.
        /// </summary>
        private static void DropViewForTable(
            Sage.SQL.Connection connection,
            string strCustomModeSchemaName,
            string strStandardModeTableName)
        {
            string strCustomModeViewName =
                ModeNameConversion.ConvertStandardToCustomTableName(
                    connection,
                    strStandardModeTableName);

            if (connection.ViewExists(
                strCustomModeSchemaName,
                strCustomModeViewName))
            {
                connection.DropView(
                    strCustomModeSchemaName,
                    strCustomModeViewName);
            }
        }

        /// <summary>
        /// Returns true when the schema is missing, since there is nothing to drop. Only
        /// ApplicationException is caught: it is logged and written to the event log, with event 21
        /// here against 24 in CreateViews, and the result is false. Other exception types
        /// propagate.
        /// </summary>
        public static bool DropViews(
            Sage.SQL.Server sqlServer,
            Database_Setting companyInfo,
            string strCustomModeSchemaName)
        {
            try
            {
                using (Sage.SQL.Database sqlDatabase
                    = sqlServer.GetDatabase(
                        companyInfo.DatabaseName))
                {
                    if (!sqlDatabase.SchemaExists(strCustomModeSchemaName))
                    {
                        return true;
                    }

                    using (Sage.SQL.Connection connection = sqlDatabase.CreateConnection())
                    {
                        foreach (var strTableName in GetTableNames(connection)) {

                            DropViewForTable(
                                connection,
                                strCustomModeSchemaName,
                                strTableName);
                        }
                    }
                }
            }
            catch (ApplicationException ex)
            {
                Log.Exception(ex);
                EventLog.WriteEntry(
                    "JalroBex",
                    ex.Message,
                    EventLogEntryType.Error,
                    21);
                return false;
            }

            return true;
        }
        #endregion

        #region Create views
        /// <summary>
        /// Returns false without creating anything when the table has no custom name or no dbo
        /// columns were found. Otherwise any existing view is dropped first so the new definition
        /// replaces it.
        /// </summary>
        private static bool CreateViewForTable(
            Sage.SQL.Server server,
            Sage.SQL.Connection connection,
            string strCustomModeSchemaName,
            string strStandardModeTableName)
        {
            string strCustomModeViewName =
                ModeNameConversion.ConvertStandardToCustomTableName(
                    connection,
                    strStandardModeTableName);

            if (strCustomModeViewName == null)
            {
                // This table has been ignored and not created.
                return false;
            }

            if (connection.ViewExists(strCustomModeSchemaName, strCustomModeViewName))
            {
                connection.DropView(strCustomModeSchemaName, strCustomModeViewName);
            }

            var columns = GetColumns(connection, "dbo", GetActualTableName(strStandardModeTableName));
            if (columns.Count > 0)
            {
                // Records names already used in this view so GetUniqueName can keep two columns
                // from ending up with the same name, which CREATE VIEW would reject.
                var existingCustomModeColumnNides = new HashSet<string>();
                var viewColumnList = new Sage.Collections.Generic.List<string>();
                foreach (var column in columns)
                {
                    var name = column.Item1;
                    string columnType = column.Item2.ToLower();
                    var nameFinal = ModeNameConversion.ConvertDefaultStandardToCustomColumnName(
                        connection,
                        strStandardModeTableName,
                        name);
                    // Columns with no custom mapping keep their standard name.
                    if (nameFinal == null)
                    {
                        nameFinal = name;
                    }
                    nameFinal = GetUniqueName(nameFinal, existingCustomModeColumnNides);

                    // The type name is lower-cased before comparison. datetime2 columns are cast
                    // to DATE, dropping the time part, and time columns to TIME(0), so 10:15:30.12
                    // is shown as 10:15:30.
                    if (columnType == "datetime2")
                    {
                        viewColumnList.Add($"    CAST([{name.EscapeBrackets()}] AS DATE) [{nameFinal.EscapeBrackets()}]");
                    }
                    else if (columnType == "time")
                    {
                        viewColumnList.Add($"    CAST([{name.EscapeBrackets()}] AS TIME(0)) [{nameFinal.EscapeBrackets()}]");
                    }
                    else
                    {
                        viewColumnList.Add($"    [{name.EscapeBrackets()}] [{nameFinal.EscapeBrackets()}]");
                    }
                }

                using (Command command = connection.CreateCommand())
                {
                    // WITH SCHEMABINDING is added when clustered indexes are used, because SQL
                    // Server only allows indexes on schema-bound views. Joining with newline-comma
                    // puts one column on each line, with a leading comma.
                    string strCommand = $@"
CREATE VIEW [{strCustomModeSchemaName.EscapeBrackets()}].[{strCustomModeViewName.EscapeBrackets()}]{(UseClusteredIndexes(server) ? $" WITH SCHEMABINDING" : "")} AS
SELECT
{String.Join("\n,", viewColumnList)}
FROM
    [dbo].[{GetActualTableName(strStandardModeTableName).EscapeBrackets()}];
";
                    command.ExecuteNonQuery(strCommand);
                    return true;
                }
            } else
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the schema if it is missing, then builds a view for every table. As in
        /// DropViews, only ApplicationException is turned into a false result.
        /// </summary>
        public static bool CreateViews(
            Sage.SQL.Server sqlServer,
            Database_Setting companyInfo,
            string strCustomModeSchemaName)
        {
            try
            {
                using (Sage.SQL.Database sqlDatabase
                    = sqlServer.GetDatabase(
                        companyInfo.DatabaseName))
                {
                    if (!sqlDatabase.SchemaExists(strCustomModeSchemaName))
                    {
                        sqlDatabase.CreateSchema(strCustomModeSchemaName);
                    }

                    using (Sage.SQL.Connection connection = sqlDatabase.CreateConnection())
                    {
                        foreach (var strTableName in GetTableNames(connection))
                        {
                            CreateView(
                                sqlServer,
                                connection,
                                companyInfo,
                                strCustomModeSchemaName,
                                strTableName);
                        }
                    }
                }
            }
            catch (ApplicationException ex)
            {
                Log.Exception(ex);
                EventLog.WriteEntry(
                    "JalroBex",
                    ex.Message,
                    EventLogEntryType.Error,
                    24);
                return false;
            }

            return true;
        }

        public static void CreateView(
            Sage.SQL.Server sqlServer,
            Sage.SQL.Connection sqlConnection,
            Database_Setting companyInfo,
            string strCustomModeSchemaName,
            string strTableName)
        {
            // Checked again here because CreateView can be called on its own, not only from
            // CreateViews.
            if (!sqlConnection.Database.SchemaExists(strCustomModeSchemaName))
            {
                sqlConnection.Database.CreateSchema(strCustomModeSchemaName);
            }

            if (CreateViewForTable(
                sqlServer,
                sqlConnection,
                strCustomModeSchemaName,
                strTableName)) {
                // A clustered index is added only when the view was created and clustered indexes
                // are in use. In addition, either row-level security must not be enforced or the
                // table must not be in the securable list.
                if (UseClusteredIndexes(
                        sqlServer) &&
                    (!RLSConfigurer.IsRLSEnforced ||
                        !RLSConfigurer.SecurableTableNames.Contains(
                            strTableName)))
                {
                    // The custom view name is computed again because CreateViewForTable does not
                    // return it.
                    string strCustomModeViewName = ModeNameConversion.ConvertStandardToCustomTableName(
                        sqlConnection,
                        strTableName);

                    CreateClusteredIndexForView(
                        sqlConnection,
                        "dbo", strTableName,
                        strCustomModeSchemaName,
                        strCustomModeViewName,
                        NamingMode.Custom);
                }
            }
        }
        #endregion



    }
}
