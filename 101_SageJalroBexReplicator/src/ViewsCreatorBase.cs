/*
 * Shared helpers for building views over replicated tables in SQL Server. They read the list of
 * replicated tables from a mapping table, and each table's columns and primary key from catalog
 * views. They also de-duplicate view column names, map one table name to its real name, and decide
 * whether clustered indexes are wanted. Another helper creates a unique clustered index on a view,
 * keyed by the table's primary key columns renamed for the view's naming mode. Derived classes
 * such as StandardModeViewsCreator call these while dropping and recreating views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Diagnostics;
using Sage.SQL;
using Sage.SQL.Exceptions;
using Sage.GlobalSettings;


namespace Sage.JalroBex.Replicator
{
	class ViewsCreatorBase
	{
		#region Types

		/// <summary>
		/// Selects how CreateClusteredIndexForView renames primary key columns to match the view's
		/// columns.
		/// </summary>
		protected enum NamingMode
		{
			Standard,
			Dictionary,
			Custom,
		}

		#endregion Types

		#region Methods
		/// <summary>
		/// Gets the column names that are left out of the views.
		/// </summary>
		/// <value>
		/// The ignored column names.
		/// </value>
		protected static IEnumerable<string> IgnoredColumnNames
		{
			get
			{
				// GetColumns skips any column with this name, so it never appears in a view.
				yield return "_RowVersion";
			}
		}



		/// <summary>
		/// Gets the replicated standard mode tables.
		/// </summary>
		/// <param name="connection">
		/// Connection to the replicated standard mode database.
		/// </param>
		/// <returns>
		/// The replicated table names.
		/// </returns>
		protected static List<string>  GetTableNames(SQL.Connection connection)
		{
			List<string>    STR_STANDARD_MODE_TABLE_NAMES   = new List<string>();
            using (Command command = connection.CreateCommand())
            {
                // Yields one name per row of the mapping table, in reader order; duplicates are
                // kept.
                using (SQL.Reader reader = command.ExecuteQuery("SELECT [StandardTableName] FROM [dbo].[TS_MODE_TABLE_NAME];"))
                {
                    while (reader.Read())
                    {
                        string  strTableName    = reader.GetString(0);
                        STR_STANDARD_MODE_TABLE_NAMES.Add(strTableName);
                    }
                }
            }
			return STR_STANDARD_MODE_TABLE_NAMES;
		}

		protected static List<System.Tuple<string, string>> GetColumns(
			SQL.Connection	connection,
			string       	strSchemaName,
			string       	strTableName
		)
		{
			List<System.Tuple<string, string>>	lstColumns = new List<System.Tuple<string, string>>();
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("schemaName",	strSchemaName);
				command.SetParameter("tableName",	strTableName);
				// Schema and table are bound as parameters; a table that does not exist yields an
				// empty list, which CreateViewForTable treats as nothing to build.
				using (SQL.Reader reader = command.ExecuteQuery(@"SELECT [COLUMN_NAME], [DATA_TYPE] FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE TABLE_SCHEMA = @schemaName AND TABLE_NAME = @tableName;"))
				{
					while (reader.Read())
					{
						string	strColumnName   = reader.GetString(0);
                        if (IgnoredColumnNames.Contains(strColumnName))
                            continue;

						string	strDataType		= reader.GetString(1);
						lstColumns.Add(new System.Tuple<string, string>(strColumnName, strDataType));
					}
				}
			}
			return lstColumns;
		}

		protected static List<string> GetPrimaryKeyColumnNames(
			SQL.Connection	connection,
			string       	strSchemaName,
			string       	strTableName
        )
        {
            List<string>    PKColumnNames    = new List<string>();
            using (Command command = connection.CreateCommand())
            {
				command.SetParameter("strSchemaName",	    strSchemaName);
				command.SetParameter("strTableName",	    strTableName);
                // OBJECTPROPERTY IsPrimaryKey keeps only the primary key constraint's columns,
                // leaving out unique and foreign key columns listed in KEY_COLUMN_USAGE.
                using (SQL.Reader reader = command.ExecuteQuery(
					@"
SELECT
    [COLUMN_NAME]
FROM
    [INFORMATION_SCHEMA].[KEY_COLUMN_USAGE] 
WHERE
    (
        (OBJECTPROPERTY(OBJECT_ID(QUOTENAME(CONSTRAINT_SCHEMA) + N'.' + QUOTENAME(CONSTRAINT_NAME)), N'IsPrimaryKey') = 1) AND
        (TABLE_SCHEMA = @strSchemaName) AND 
        (TABLE_NAME = @strTableName)
    );
"
				))
                {
                    while (reader.Read())
                    {
                        string  strColumnName   = reader.GetString(0);
                        PKColumnNames.Add(strColumnName);
                    }
                }
            }
            return PKColumnNames;
        }

        protected static bool CreateClusteredIndexForView(
            SQL.Connection  connection,
			string			strTableSchemaName,
			string			strTableName,
            string          strViewSchemaName,
            string          strViewName,
            NamingMode      eViewColumnNamingMode
        )
		{
			try
			{
				// Get table’s primary key columns.
				List<string>	lstPrimaryKeyColumnNames	= GetPrimaryKeyColumnNames(connection, strTableSchemaName, strTableName);
				// A table without a primary key gets no index, yet the method still returns true.
				if (lstPrimaryKeyColumnNames.Count > 0)
				{
					// Convert to view’s column names.
					List<string> lstViewPrimaryKeyColumnNames = new List<string>();
					foreach (string primaryKeyColumnName in lstPrimaryKeyColumnNames)
					{
						string  viewPrimaryKeyColumnName;
						switch (eViewColumnNamingMode)
						{
							case NamingMode.Dictionary:	viewPrimaryKeyColumnName	= ModeNameConversion.ConvertStandardToDictionaryColumnName(connection, strTableName, primaryKeyColumnName);	break;
							case NamingMode.Standard:	viewPrimaryKeyColumnName	= primaryKeyColumnName;																		break;
							case NamingMode.Custom:	// fall thru ... 
							default:					viewPrimaryKeyColumnName	= ModeNameConversion.ConvertStandardToCustomColumnName(connection, strTableName, primaryKeyColumnName);		break;
						}
						// A null or empty mapped name falls back to the table's own column name.
						if (String.IsNullOrEmpty(viewPrimaryKeyColumnName))
							viewPrimaryKeyColumnName = primaryKeyColumnName;
						lstViewPrimaryKeyColumnNames.Add(String.Format("[{0}]", viewPrimaryKeyColumnName.EscapeBrackets()));
					}

					using (Command command = connection.CreateCommand())
					{
						string strIndexName	= String.Format("[UCIX:{0}.{1}]", strViewSchemaName.EscapeBrackets(), strViewName.EscapeBrackets());
						// Example: key columns Id and Line with view s.v give CREATE UNIQUE
						// CLUSTERED INDEX [UCIX:s.v] ON [s].[v]([Id], [Line]); SQL Server needs a
						// schema-bound view for this, which StandardModeViewsCreator adds only
						// when UseClusteredIndexes is true.
						command.ExecuteNonQuery(
							String.Format(
								"CREATE UNIQUE CLUSTERED INDEX {0} ON [{1}].[{2}]({3});",
								strIndexName,
								strViewSchemaName.EscapeBrackets(), 
								strViewName.EscapeBrackets(), 
								String.Join(", ", lstViewPrimaryKeyColumnNames)
							)
						);
					}
				}
			}
			catch (SQLException e)
			{
				// Only SQLException is caught and turned into false; other exceptions reach the
				// caller.
				Log.Exception(e);
				return false;
			}
			return true;
		}

		protected static string	GetUniqueName(string strName, HashSet<string> hsExistingNames)
		{
			int	nSuffix	= 2;
			string	strUpdatedName	= strName;
			// Example: with Name and Name2 taken, Name tries Name2, then returns Name3 and records
			// it, so later calls see it too.
			while (hsExistingNames.Contains(strUpdatedName))
			{
				strUpdatedName = strName + nSuffix.ToString();
				nSuffix++;
			}
			hsExistingNames.Add(strUpdatedName);
			return strUpdatedName;
		}

		/// <summary>
		/// Maps the one listed table name to its real table name; every other name passes through
		/// unchanged.
		/// </summary>
		protected static string GetActualTableName(string strStandardModeTableName)
        {
			/// Patch as a special case.
            if (strStandardModeTableName == "CTL_TS__COMPANYINFORMATION")
                return "CTL_TS__COMPANY_INFORMATION";

			return strStandardModeTableName;
		}

        /// <summary>
        /// True only when the UseClusteredIndexes application setting is present; every other path
        /// returns false.
        /// </summary>
        protected static bool UseClusteredIndexes(SQL.Server server)
		{
            if (Application.IsSet("UseClusteredIndexes"))
                return true;

			//	Pervasive express does not handle some of our clustered indexes.
			//	Fail faster now instead of 3-4 hours later.
			server.IsExpressEdition();

			return false;
		}
		#endregion Methods
	}
}
