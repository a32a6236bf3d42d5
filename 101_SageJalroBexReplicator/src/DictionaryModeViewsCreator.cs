/*
 * Builds and removes a schema of views that show each standard table under its dictionary-mode
 * table and column names. CreateViews and DropViews open the company database, walk the table
 * names supplied by the base class, and pass each one to CreateView or DropViewForTable.
 * CreateViewForTable drops any existing view, translates every column through ModeNameConversion,
 * and issues a CREATE VIEW over the dbo table. When UseClusteredIndexes is true for the server,
 * the view is schema-bound and then indexed, unless row-level security covers the table. All name
 * lookups go through ModeNameConversion's static caches, so they reflect whatever those caches
 * hold at call time.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sage.GeneratedORM.Replicator;
using Sage.Collections.Generic;
using Sage.SQL;
using Sage.Diagnostics;
using Sage.Environment;
using Sage.GlobalSettings;
using Sage.Threading.Tasks;

namespace Sage.JalroBex.Replicator
{

    internal class DictionaryModeViewsCreator : ViewsCreatorBase
    {
        /// <summary>
        /// Removes the dictionary-mode view for one standard table only if that view exists. The
        /// view name comes from the same translation CreateViewForTable uses, so both methods agree
        /// on the name.
        /// </summary>
        private static void DropViewForTable(Connection connection, string strDictionaryModeSchemaName, string strStandardModeTableName)
        {
            string strDictionaryModeTableName = ModeNameConversion.ConvertStandardToDictionaryTableName(connection, strStandardModeTableName);

            if (connection.ViewExists(strDictionaryModeSchemaName, strDictionaryModeTableName))
            {
                connection.DropView(strDictionaryModeSchemaName, strDictionaryModeTableName);
            }
        }

        /// <summary>
        /// Returns true both when every view was dropped and when the schema is absent, since then
        /// there is nothing to drop. Returns false only after an ApplicationException, which is
        /// logged and written to the event log with event id 20. Other exception types are not
        /// caught here and reach the caller.
        /// </summary>
        public static bool DropViews(Server sqlServer, Database_Setting companyInfo, string strDictionaryModeSchemaName)
        {
            try
            {
                using (var companyDB = sqlServer.GetDatabase(companyInfo.DatabaseName))
                {
                    if (companyDB.SchemaExists(strDictionaryModeSchemaName) == false)
                    {
                        return true;
                    }

                    using (var connection = companyDB.CreateConnection())
                    {
                        foreach (var strStandardModeTableName in GetTableNames(connection))
                        {
                            DropViewForTable(connection, strDictionaryModeSchemaName, strStandardModeTableName);
                        }
                    }
                }
            }
            catch (ApplicationException ex)
            {
                Log.Exception(ex);

                EventLog.WriteEntry("JalroBex", ex.Message, EventLogEntryType.Error, 20);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true only when a CREATE VIEW was issued. A null dictionary table name, or a
        /// table with no columns, yields false. In the zero-column case any earlier view has
        /// already been dropped, so no view remains for that table.
        /// </summary>
        private static bool CreateViewForTable(Server server, Connection connection, string strDictionaryModeSchemaName, string strStandardModeTableName)
        {
            string strDictionaryModeTableName = ModeNameConversion.ConvertStandardToDictionaryTableName(connection, strStandardModeTableName);
            if (strDictionaryModeTableName == null)
            {
                //DO NOTHING IF DICTIONARY MODE TABLE NAME DOES NOT EXIST.
                //THIS TABLE WAS REMOVED FROM SYSTEM AND (OR) TS_MODE_TABLE_NAME WAS CORRUPTED
                return false;
            }

            // Dropping first lets this run repeatedly, because CREATE VIEW fails while a view of
            // that name still exists.
            if (connection.ViewExists(strDictionaryModeSchemaName, strDictionaryModeTableName))
            {
                connection.DropView(strDictionaryModeSchemaName, strDictionaryModeTableName);
            }

            // Columns are read from the physical dbo table. Item1 holds the column name and Item2
            // its type name, which is lowercased below so the type tests ignore case.
            var columns = GetColumns(connection, "dbo", GetActualTableName(strStandardModeTableName));

            if (columns.Count > 0)
            {
                Sage.Collections.Generic.List<string> strListOfDictionaryModeColumns = new Sage.Collections.Generic.List<string>();
                foreach (var column in columns)
                {
                    string strStandardModeColumnName = column.Item1;
                    string strStandardModeDefaultColumnName = column.Item2.ToLower();

                    string strDictionaryModeColumnName = ModeNameConversion.ConvertDefaultStandardToDictionaryColumnName(connection, strStandardModeTableName, strStandardModeColumnName);
                    // A column with no dictionary-mode name keeps its standard name as its alias
                    // in the view.
                    if (strDictionaryModeColumnName == null)
                    {
                        strDictionaryModeColumnName = strStandardModeColumnName;
                    }

                    // datetime2 values are exposed as DATE, which drops the time part, and time
                    // values as TIME(0), which drops fractional seconds. For example, a datetime2
                    // column OrderDate whose dictionary name is ORDDATE becomes the select item
                    // CAST([OrderDate] AS DATE) [ORDDATE].
                    if (strStandardModeDefaultColumnName == "datetime2")
                    {
                        strListOfDictionaryModeColumns.Add(string.Format("    CAST([{0}] AS DATE) [{1}]", strStandardModeColumnName.EscapeBrackets(), strDictionaryModeColumnName.EscapeBrackets()));
                    }
                    else if (strStandardModeDefaultColumnName == "time")
                    {
                        strListOfDictionaryModeColumns.Add(string.Format("    CAST([{0}] AS TIME(0)) [{1}]", strStandardModeColumnName.EscapeBrackets(), strDictionaryModeColumnName.EscapeBrackets()));
                    }
                    else
                    {
                        strListOfDictionaryModeColumns.Add(string.Format("    [{0}] [{1}]", strStandardModeColumnName.EscapeBrackets(), strDictionaryModeColumnName.EscapeBrackets()));
                    }
                }

                using (var command = connection.CreateCommand())
                {
                    // Select items are joined by a newline followed by a comma. WITH SCHEMABINDING
                    // is added only when clustered indexes are used, because SQL Server can index
                    // a view only if it is schema-bound.
                    command.ExecuteNonQuery(string.Format(@"
CREATE VIEW [{0}].[{1}]{4} AS
SELECT
{2}
FROM
    [dbo].[{3}];
", strDictionaryModeSchemaName.EscapeBrackets()
, strDictionaryModeTableName.EscapeBrackets()
, string.Join("\n,", strListOfDictionaryModeColumns)
, GetActualTableName(strStandardModeTableName).EscapeBrackets()
, UseClusteredIndexes(server) ? " WITH SCHEMABINDING" : ""
));

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirrors DropViews but creates the schema when it is missing. An ApplicationException
        /// stops the loop, is logged with event id 23, and returns false; views created before the
        /// failure stay in place.
        /// </summary>
        public static bool CreateViews(Server sqlServer, Database_Setting companyInfo, string strDictionaryModeSchemaName)
        {
            try
            {
                using (var companyDB = sqlServer.GetDatabase(companyInfo.DatabaseName))
                {
                    if (companyDB.SchemaExists(strDictionaryModeSchemaName) == false)
                    {
                        companyDB.CreateSchema(strDictionaryModeSchemaName);
                    }

                    using (var connection = companyDB.CreateConnection())
                    {
                        foreach (var strStandardModeTableName in GetTableNames(connection))
                        {
                            DictionaryModeViewsCreator.CreateView(sqlServer, connection, companyInfo, strDictionaryModeSchemaName, strStandardModeTableName);
                        }
                    }
                }
            }
            catch (ApplicationException ex)
            {
                Log.Exception(ex);

                EventLog.WriteEntry("JalroBex", ex.Message, EventLogEntryType.Error, 23);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Entry point for a single table. It checks for the schema itself so it can also be called
        /// outside CreateViews.
        /// </summary>
        public static void CreateView(Server sqlServer, Connection sqlConnection, Database_Setting companyInfo, string strDictionaryModeSchemaName, string strTableName)
        {
            //create the dictionary mode schema which contains the dictionary mode version of the tables and columns
            if (sqlConnection.Database.SchemaExists(strDictionaryModeSchemaName) == false)
            {
                sqlConnection.Database.CreateSchema(strDictionaryModeSchemaName);
            }

            // An index is attempted only on a view that was just created as schema-bound, since
            // both depend on UseClusteredIndexes. The index is then skipped only when row-level
            // security is enforced and this table is one of the securable tables.
            if (DictionaryModeViewsCreator.CreateViewForTable(sqlServer, sqlConnection, strDictionaryModeSchemaName, strTableName) && UseClusteredIndexes(sqlServer))
            {
                //do not take indexes for secured tables
                if (!RLSConfigurer.IsRLSEnforced || !RLSConfigurer.SecurableTableNames.Contains(strTableName))
                {
                    // The view name is looked up again through the same cache CreateViewForTable
                    // used, so the index targets the view that was just created.
                    string strDictionaryModeTableName = ModeNameConversion.ConvertStandardToDictionaryTableName(sqlConnection, strTableName);
                    CreateClusteredIndexForView(sqlConnection, "dbo", strTableName, strDictionaryModeSchemaName, strDictionaryModeTableName, NamingMode.Dictionary);
                }
            }
        }
    }
}
