/*
 * Translates table and column names from the standard naming into the dictionary, custom and
 * current standard namings, using TS_MODE_TABLE_NAME and TS_MODE_COLUMN_NAME in dbo. Each Convert
 * method registers a loader on its own static cache and then answers with a single Get. The loader
 * reads the whole mapping table through the connection passed to that call. Column keys have the
 * form table¦column with the column part lowercased, so column matching ignores case while table
 * names must match exactly. The caches are static and shared by every caller in the process.
 */
using System;
using System.Text;
using Sage.GeneratedORM.Replicator;
using Sage.Cache;
using Sage.SQL;
using Sage.Collections.Generic;

namespace Sage.JalroBex.Replicator
{
    public static class ModeNameConversion
    {
        /// <summary>
        /// One cache per translation. Table caches are keyed by the standard table name; column
        /// caches are keyed by table¦lowercased column.
        /// </summary>
        static PreLoad<string, string> DefaultStandardToStandardColumnNameCache = new PreLoad<string, string>();
        static PreLoad<string, string> StandardToDictionaryTableNameCache = new PreLoad<string, string>();
        static PreLoad<string, string> DefaultStandardToDictionaryColumnNameCache = new PreLoad<string, string>();
        static PreLoad<string, string> StandardToDictionaryColumnNameCache = new PreLoad<string, string>();
        static PreLoad<string, string> StandardToCustomTableNameCache = new PreLoad<string, string>();
        static PreLoad<string, string> DefaultStandardToCustomColumnCache = new PreLoad<string, string>();
        static PreLoad<string, string> StandardToCustomColumnCache = new PreLoad<string, string>();

        /// <summary>
        /// Maps a table's default standard column name to its current standard column name.
        /// </summary>
        public static string ConvertDefaultStandardToStandardColumnName(Connection connection, string strStandardModeTableName, string strDefaultStandardModeColumnName)
        {
            // The loader captures this call's connection and reads every row of
            // TS_MODE_COLUMN_NAME, not just the rows for the requested table.
            DefaultStandardToStandardColumnNameCache.SetPreLoadAction
            (
                (cache) =>
                {
                    using (Command command = connection.CreateCommand())
                    {
                        using (Reader reader = command.ExecuteQuery("SELECT [StandardTableName], [DefaultStandardColumnName], [StandardColumnName] FROM [dbo].[TS_MODE_COLUMN_NAME];"))
                        {
                            if (reader.HasRows == true)
                            {
                                while (reader.Read())
                                {
                                    string strStandardTableName           = reader.GetString(0);
                                    string strDefaultStandardColumnName   = reader.GetString(1).ToLowerInvariant();
                                    string strStandardColumnName          = reader.GetString(2);
                                    // Example: table CTL_TS__COMPANYINFORMATION with default
                                    // column Company_Zip_Code becomes the key
                                    // CTL_TS__COMPANYINFORMATION¦company_zip_code.
                                    string strStandardTableColumnName     = string.Format("{0}¦{1}", strStandardTableName, strDefaultStandardColumnName);

                                    // When several rows share one key, the first row read wins and
                                    // later rows are ignored, which also keeps Add from failing on
                                    // a duplicate key.
                                    if (cache.ContainsKey(strStandardTableColumnName) == false)
                                        cache.Add(strStandardTableColumnName, strStandardColumnName);
                                }
                            }
                        }
                    }
                }
            );

            // For this one table, the exact-case name Company_Zip_Code is looked up as company_zip
            // instead. Other casings of the same name do not match this test and are looked up as
            // given.
            if (strStandardModeTableName == "CTL_TS__COMPANYINFORMATION" && strDefaultStandardModeColumnName == "Company_Zip_Code") //USA address data index fix
            {
                strDefaultStandardModeColumnName = "company_zip";
            }

            // Lowercasing the column here matches the lowercasing done when the cache was filled.
            // The table name is used unchanged in both places, so it must match exactly.
            string strStandardTableColumnNameKey = string.Format("{0}¦{1}", strStandardModeTableName, strDefaultStandardModeColumnName.ToLowerInvariant());
            var result = DefaultStandardToStandardColumnNameCache.Get(strStandardTableColumnNameKey);
            return result;
        }

        /// <summary>
        /// Maps a standard table name to its dictionary table name. DictionaryModeViewsCreator uses
        /// this lookup to name each view.
        /// </summary>
        public static string ConvertStandardToDictionaryTableName(Connection connection, string strStandardModeTableName)
        {
            StandardToDictionaryTableNameCache.SetPreLoadAction
            (
                (cache) =>
                {
                    using (Command command = connection.CreateCommand())
                    {
                        using (Reader reader = command.ExecuteQuery("SELECT [DictionaryTableName], [StandardTableName] FROM [dbo].[TS_MODE_TABLE_NAME];"))
                        {
                            if (reader.HasRows == true)
                            {
                                while (reader.Read())
                                {
                                    string strDictionaryTableName = reader.GetString(0);
                                    string strStandardTableName = reader.GetString(1);

                                    // Duplicate standard table names keep the first dictionary
                                    // name read.
                                    if (cache.ContainsKey(strStandardTableName) == false)
                                        cache.Add(strStandardTableName, strDictionaryTableName);
                                }
                            }
                        }
                    }
                }
            );

            return StandardToDictionaryTableNameCache.Get(strStandardModeTableName);
        }

        /// <summary>
        /// Uses the same key scheme as ConvertDefaultStandardToStandardColumnName, but returns the
        /// dictionary column name.
        /// </summary>
        public static string ConvertDefaultStandardToDictionaryColumnName(Connection connection, string strStandardModeTableName, string strDefaultStandardModeColumnName)
        {
            DefaultStandardToDictionaryColumnNameCache.SetPreLoadAction
            (
                (cache) =>
                {
                    using (Command command = connection.CreateCommand())
                    {
                        using (Reader reader = command.ExecuteQuery("SELECT [StandardTableName], [DefaultStandardColumnName], [DictionaryColumnName] FROM [dbo].[TS_MODE_COLUMN_NAME];"))
                        {
                            if (reader.HasRows == true)
                            {
                                while (reader.Read())
                                {
                                    string strStandardTableName           = reader.GetString(0);
                                    string strDefaultStandardColumnName   = reader.GetString(1).ToLowerInvariant();
                                    string strDictionaryColumnName        = reader.GetString(2);
                                    string strStandardTableColumnName     = string.Format("{0}¦{1}", strStandardTableName, strDefaultStandardColumnName);

                                    if (cache.ContainsKey(strStandardTableColumnName) == false)
                                        cache.Add(strStandardTableColumnName, strDictionaryColumnName);
                                }
                            }
                        }
                    }
                }
            );

            // For the company zip column this returns the fixed name CMPZIP without consulting the
            // cache, whereas the standard and custom versions redirect the lookup to company_zip.
            if (strStandardModeTableName == "CTL_TS__COMPANYINFORMATION" && strDefaultStandardModeColumnName == "Company_Zip_Code") //USA address data index fix
            {
                return "CMPZIP";
            }

            string strStandardTableColumnNameKey = string.Format("{0}¦{1}", strStandardModeTableName, strDefaultStandardModeColumnName.ToLowerInvariant());
            var result = DefaultStandardToDictionaryColumnNameCache.Get(strStandardTableColumnNameKey);

            return result;
        }

        /// <summary>
        /// Keyed by the current standard column name instead of the default one, and has no
        /// zip-code special case.
        /// </summary>
        public static string ConvertStandardToDictionaryColumnName(Connection connection, string strStandardModeTableName, string strStandardModeColumnName)
        {
            StandardToDictionaryColumnNameCache.SetPreLoadAction
            (
                (cache) =>
                {
                    using (Command command = connection.CreateCommand())
                    {
                        using (Reader reader = command.ExecuteQuery("SELECT [StandardTableName], [StandardColumnName], [DictionaryColumnName] FROM [dbo].[TS_MODE_COLUMN_NAME];"))
                        {
                            if (reader.HasRows == true)
                            {
                                while (reader.Read())
                                {
                                    string strStandardTableName       = reader.GetString(0);
                                    // The standard column name is lowercased both on load and on
                                    // lookup, so a table's columns match regardless of case.
                                    string strStandardColumnName      = reader.GetString(1).ToLowerInvariant();
                                    string strDictionaryColumnName    = reader.GetString(2);
                                    string strStandardTableColumnName = string.Format("{0}¦{1}", strStandardTableName, strStandardColumnName);

                                    if (cache.ContainsKey(strStandardTableColumnName) == false)
                                        cache.Add(strStandardTableColumnName, strDictionaryColumnName);
                                }
                            }
                        }
                    }
                }
            );

            string strStandardTableColumnNameKey = string.Format("{0}¦{1}", strStandardModeTableName, strStandardModeColumnName.ToLowerInvariant());
            return StandardToDictionaryColumnNameCache.Get(strStandardTableColumnNameKey);
        }

        /// <summary>
        /// Maps a standard table name to its custom name, then reshapes the result.
        /// </summary>
        public static string ConvertStandardToCustomTableName(Connection connection, string strStandardModeTableName)
        {
            StandardToCustomTableNameCache.SetPreLoadAction
            (
                (cache) =>
                {
                    using (Command command = connection.CreateCommand())
                    {
                        using (Reader reader = command.ExecuteQuery("SELECT [CustomTableName], [StandardTableName] FROM [dbo].[TS_MODE_TABLE_NAME];"))
                        {
                            if (reader.HasRows == true)
                            {
                                while (reader.Read())
                                {
                                    string strCustomTableName   = reader.GetString(0);
                                    string strStandardTableName = reader.GetString(1);

                                    if (cache.ContainsKey(strStandardTableName) == false)
                                        cache.Add(strStandardTableName, strCustomTableName);
                                }
                            }
                        }
                    }
                }
            );

            string strCustomTableName = StandardToCustomTableNameCache.Get(strStandardModeTableName);

            // A null result is returned as is, before the reshaping steps that would call methods
            // on it.
            if(strCustomTableName == null)
            {
                return null;
            }

            // Example: TS_CTL_COMPANYINFORMATION loses its prefix and becomes COMPANYINFORMATION,
            // which the next step renames to COMPANY_INFORMATION. The prefix test is
            // case-sensitive.
            if(strCustomTableName.StartsWith("TS_CTL_"))
            {
                strCustomTableName = strCustomTableName.Substring("TS_CTL_".Length);
            }

            if(strCustomTableName == "COMPANYINFORMATION")
            {
                strCustomTableName = "COMPANY_INFORMATION";
            }

            return strCustomTableName;
        }

        /// <summary>
        /// Same pattern as the dictionary column lookup but returns the custom column name,
        /// including the redirect of Company_Zip_Code to company_zip.
        /// </summary>
        public static string ConvertDefaultStandardToCustomColumnName(Connection connection, string strStandardModeTableName, string strDefaultStandardModeColumnName)
        {
            DefaultStandardToCustomColumnCache.SetPreLoadAction
            (
                (cache) =>
                {
                    using (Command command = connection.CreateCommand())
                    {
                        using (Reader reader = command.ExecuteQuery("SELECT [StandardTableName], [DefaultStandardColumnName], [CustomColumnName] FROM [dbo].[TS_MODE_COLUMN_NAME];"))
                        {
                            if (reader.HasRows == true)
                            {
                                while (reader.Read())
                                {
                                    string strStandardTableName           = reader.GetString(0);
                                    string strDefaultStandardColumnName   = reader.GetString(1).ToLowerInvariant();
                                    string strCustomColumnName            = reader.GetString(2);
                                    string strStandardTableColumnName     = string.Format("{0}¦{1}", strStandardTableName, strDefaultStandardColumnName);

                                    if (cache.ContainsKey(strStandardTableColumnName) == false)
                                        cache.Add(strStandardTableColumnName, strCustomColumnName);
                                }
                            }
                        }
                    }
                }
            );

            if (strStandardModeTableName == "CTL_TS__COMPANYINFORMATION" && strDefaultStandardModeColumnName == "Company_Zip_Code") //USA address data index fix
            {
                strDefaultStandardModeColumnName = "company_zip";
            }

            string strStandardTableColumnNameKey = string.Format("{0}¦{1}", strStandardModeTableName, strDefaultStandardModeColumnName.ToLowerInvariant());
            var result = DefaultStandardToCustomColumnCache.Get(strStandardTableColumnNameKey);

            return result;
        }

        /// <summary>
        /// Custom-name counterpart of ConvertStandardToDictionaryColumnName, keyed by the current
        /// standard column name.
        /// </summary>
        public static string ConvertStandardToCustomColumnName(Connection connection, string strStandardModeTableName, string strStandardModeColumnName)
        {
            StandardToCustomColumnCache.SetPreLoadAction
            (
                (cache) =>
                {
                    using (Command command = connection.CreateCommand())
                    {
                        using (Reader reader = command.ExecuteQuery("SELECT [StandardTableName], [StandardColumnName], [CustomColumnName] FROM [dbo].[TS_MODE_COLUMN_NAME];"))
                        {
                            if (reader.HasRows == true)
                            {
                                while (reader.Read())
                                {
                                    string strStandardTableName       = reader.GetString(0);
                                    string strStandardColumnName      = reader.GetString(1).ToLowerInvariant();
                                    string strCustomColumnName        = reader.GetString(2);
                                    string strStandardTableColumnName = string.Format("{0}¦{1}", strStandardTableName, strStandardColumnName);

                                    if (cache.ContainsKey(strStandardTableColumnName) == false)
                                        cache.Add(strStandardTableColumnName, strCustomColumnName);
                                }
                            }
                        }
                    }
                }
            );

            string strStandardTableColumnNameKey = string.Format("{0}¦{1}", strStandardModeTableName, strStandardModeColumnName.ToLowerInvariant());
            return StandardToCustomColumnCache.Get(strStandardTableColumnNameKey);
        }

        /// <summary>
        /// Calls Clear on all seven caches, both column and table caches. How later lookups refill
        /// them depends on the PreLoad cache and on the loader registered by the next Convert call.
        /// </summary>
        public static void FlushAllCaches()
        {
            DefaultStandardToStandardColumnNameCache.Clear();
            DefaultStandardToDictionaryColumnNameCache.Clear();
            StandardToDictionaryColumnNameCache.Clear();
            DefaultStandardToCustomColumnCache.Clear();
            StandardToCustomColumnCache.Clear();
            StandardToDictionaryTableNameCache.Clear();
            StandardToCustomTableNameCache.Clear();
        }
    }
}
