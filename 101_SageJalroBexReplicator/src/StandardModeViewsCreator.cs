using System;
using System.Collections.Generic;
using System.Linq;
using Sage.Diagnostics;
using Sage.GeneratedORM.Replicator;
using Sage.SQL;
using Sage.SQL.Exceptions;

namespace Sage.JalroBex.Replicator
{
	/// <summary>
	/// Builds the standard-mode schema's views over the replicated tables in dbo, one view per name
	/// listed in TS_MODE_TABLE_NAME.
	/// </summary>
	class StandardModeViewsCreator : ViewsCreatorBase
	{
		#region Methods
		/// <summary>
		/// Drops the “standard” table views.
		/// </summary>
		/// <param name="sqlServer">
		/// The SQL server object containing the standard database.
		/// </param>
		/// <param name="companyInfo">
		/// The company information for the standard company.
		/// </param>
		/// <param name="strStandardModeSchemaName">
		/// The standard mode schema name.
		/// </param>
		/// <returns>
		/// <c>true</c> if successful; <c>false</c> otherwise.
		/// </returns>
		public static bool DropViews(
			Sage.SQL.Server     sqlServer,
			Database_Setting    companyInfo,
			string              strStandardModeSchemaName
		)
		{
			// Only ApplicationException is caught and turned into a false result; any other
			// exception reaches the caller.
			try
			{
				using (SQL.Database database = sqlServer.GetDatabase(companyInfo.DatabaseName))
				{
					// Drop standard views.
					if (!database.SchemaExists(strStandardModeSchemaName))
						return true;

					using (SQL.Connection connection = database.CreateConnection())
					{
						// Views are dropped by their mapped table name, so a view named by the
						// unmapped standard name is left in place.
						foreach (string strStandardModeTableName in GetTableNames(connection))
							DropViewForTable(connection, strStandardModeSchemaName, strStandardModeTableName);
					}
				}
			}
			catch (ApplicationException e)
			{
				Log.Exception(e);
				System.Diagnostics.EventLog.WriteEntry("JalroBex", e.Message, System.Diagnostics.EventLogEntryType.Error, 19);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Drops the view for one table if it exists; the underlying dbo table is not checked.
		/// </summary>
		static void DropViewForTable(
			SQL.Connection  connection,
			string          strStandardModeSchemaName,
			string          strStandardModeTableName
		)
		{
			/// Save time when deleting views by not checking for the underlying table.
			string strActualTableName	= GetActualTableName(strStandardModeTableName);

			if (connection.ViewExists(strStandardModeSchemaName, strActualTableName))
				connection.DropView(strStandardModeSchemaName, strActualTableName);
		}
		/// <summary>
		/// Creates the “standard” view for a replicated table.
		/// </summary>
		/// <param name="server">
		/// The SQL server object containing the standard database.
		/// </param>
		/// <param name="connection">
		/// Connection to the replicated standard mode database.
		/// </param>
		/// <param name="strStandardModeSchemaName">
		/// The standard mode schema name.
		/// </param>
		/// <param name="strStandardModeTableName">
		/// The standard mode table name.
		/// </param>
		/// <returns>
		/// <c>true</c> if the view was created; <c>false</c> if the table has no columns.
		/// </returns>
		public static bool CreateViewForTable(
			SQL.Server		server,
            SQL.Connection  connection,
            string          strStandardModeSchemaName,
            string          strStandardModeTableName
        )
        {
            // The view takes the actual table's name, so CTL_TS__COMPANYINFORMATION gets a view
            // named CTL_TS__COMPANY_INFORMATION.
            string strActualTableName	= GetActualTableName(strStandardModeTableName);

            // An existing view is dropped first because CREATE VIEW fails when the name is already
            // taken.
            if (connection.ViewExists(strStandardModeSchemaName, strActualTableName))
				connection.DropView(strStandardModeSchemaName, strActualTableName);

			{
				// Columns come from the dbo table with _RowVersion left out; a missing or empty
				// table gives no columns and no view.
				List<Tuple<string, string>> lstColumns = GetColumns(connection, "dbo", strActualTableName);
				if (lstColumns.Count == 0)
					return false;

				// Tracks the names already used so that two source columns mapping to the same
				// standard name get distinct aliases, e.g. Name and Name2.
				HashSet<string>		hsStandardViewColumnNames	= new HashSet<string>();
				Sage.Collections.Generic.List<string>
									lstViewColumnNames			=
					new Sage.Collections.Generic.List<string>();
				foreach (Tuple<string, string> o in lstColumns)
				{
					string  strColumnName					= o.Item1;
					string  strStandardDefaultColumnName	= 
						ModeNameConversion.ConvertDefaultStandardToStandardColumnName(connection, strStandardModeTableName, strColumnName);
					// With no mapped standard name, the source column name is used as the alias.
					if (strStandardDefaultColumnName == null)
						strStandardDefaultColumnName = strColumnName;

					strStandardDefaultColumnName	= GetUniqueName(strStandardDefaultColumnName, hsStandardViewColumnNames);
					string strDataType				= o.Item2.ToLower();
					// datetime2 columns are shown as DATE and time columns as TIME(0), which drops
					// the time part and the fractional seconds.
					if (strDataType == "datetime2")
						lstViewColumnNames.Add(String.Format("    CAST([{0}] AS DATE) [{1}]", strColumnName.EscapeBrackets(), strStandardDefaultColumnName.EscapeBrackets()));
					else if (strDataType == "time")
						lstViewColumnNames.Add(String.Format("    CAST([{0}] AS TIME(0)) [{1}]", strColumnName.EscapeBrackets(), strStandardDefaultColumnName.EscapeBrackets()));
					else
						lstViewColumnNames.Add(String.Format("    [{0}] [{1}]", strColumnName.EscapeBrackets(), strStandardDefaultColumnName.EscapeBrackets()));
				}

				using (Command command = connection.CreateCommand())
				{
					// SCHEMABINDING is needed only when a clustered index is to be built on the
					// view, which requires a schema-bound view.
					command.ExecuteNonQuery(
						String.Format(
							"\r\nCREATE VIEW [{0}].[{1}]{2} AS\r\nSELECT\r\n{3}\r\nFROM\r\n    [dbo].[{4}];\r\n",
							strStandardModeSchemaName.EscapeBrackets(),
							strActualTableName.EscapeBrackets(),
							UseClusteredIndexes(server)
								? " WITH SCHEMABINDING"
								: "",
							String.Join("\n,", lstViewColumnNames),
							strActualTableName.EscapeBrackets()
						)
					);
				}
			}
			return true;
		}

		/// <summary>
		/// Makes the schema if needed, then builds a view, and possibly an index, for every listed
		/// table. Returns false only on an ApplicationException.
		/// </summary>
		public static bool CreateViews(
			SQL.Server			sqlServer,
			Database_Setting	companyInfo,
			string				strStandardModeSchemaName
		)
		{
			try
			{
				using (SQL.Database database = sqlServer.GetDatabase(companyInfo.DatabaseName))
				{
					// Create standard views.
					if (!database.SchemaExists(strStandardModeSchemaName))
						database.CreateSchema(strStandardModeSchemaName);

					using (SQL.Connection connection = database.CreateConnection())
					{
						foreach (string strStandardModeTableName in GetTableNames(connection))
							CreateView(sqlServer, connection, companyInfo, strStandardModeSchemaName, strStandardModeTableName);
					}
				}
			}
			catch (ApplicationException e)
			{
				Log.Exception(e);
				System.Diagnostics.EventLog.WriteEntry("JalroBex", e.Message, System.Diagnostics.EventLogEntryType.Error, 22);
				return false;		
			}
			return true;
		}

		/// <summary>
		/// Builds one table's view and, when clustered indexes are on, its unique clustered index.
		/// Does nothing more when the table has no columns.
		/// </summary>
		public static void CreateView(
			SQL.Server			sqlServer,
			Sage.SQL.Connection	sqlConnection,
			Database_Setting	companyInfo,
			string				strStandardModeSchemaName,
			string				strTableName
		)
		{
			if (!sqlConnection.Database.SchemaExists(strStandardModeSchemaName))
				sqlConnection.Database.CreateSchema(strStandardModeSchemaName);

			if (CreateViewForTable(sqlServer, sqlConnection, strStandardModeSchemaName, strTableName))
			{
				// This check must agree with the one in CreateViewForTable, since only a
				// schema-bound view can take the index.
				if (UseClusteredIndexes(sqlServer))
				{
					//	Do not create indexes on securable tables if RLS is enforced.
					if (!RLSConfigurer.IsRLSEnforced || !RLSConfigurer.SecurableTableNames.Contains(strTableName))
					{
						string strActualTableName = GetActualTableName(strTableName);
						CreateClusteredIndexForView(
							sqlConnection,
							"dbo",
							strActualTableName,
							strStandardModeSchemaName,
							strActualTableName,
							NamingMode.Standard
						);
					}
				}
			}
		}
		#endregion Methods
	}
}
