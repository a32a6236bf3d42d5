/*
 * Adapts the generic data-access provider to the Pervasive PSQL client by creating PsqlConnection
 * and PsqlDataAdapter objects and writing changes back through them. FillSchema loads a metadata
 * loader by reflection and copies primary keys, nullability and string lengths onto the columns of
 * the first table. BuildUpdateCommands attaches a command builder and hooks RowUpdating. For
 * deletes, RowUpdating rewrites the generated statement so it matches on primary key values taken
 * from the command's parameters.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Reflection;
using Pervasive.Data.SqlClient;
using Sage.Data.MetaData;
using Sage.Data.AOF;

namespace Sage.Data.Pervasive
{
	public class PervasiveAccessProvider : DataAccessProvider
	{
		public PervasiveAccessProvider()
		{
		}

		/// <summary>
		/// Sets the primary key and whether or not each column in this data table allows null values.
		/// </summary>
		protected override void FillSchema( DataSet dataset, IDataAdapter adapter )
		{
			// The assembly and loader type are resolved by name at each call, and only the first
			// table of the dataset is described.
			Assembly metaAssembly = Assembly.Load("tsMetaData");

			IMetaDataLoader metaDataLoader = (IMetaDataLoader)metaAssembly.CreateInstance("Sage.Data.ELNETIA.MetaDataLoader");

			IMetaDataTable metaDataTable = metaDataLoader.GetMetaData(dataset.Tables[0].TableName);

			System.Collections.Specialized.StringCollection primaryKeyCollection = new System.Collections.Specialized.StringCollection();

			metaDataTable.GetPrimaryKeys(primaryKeyCollection);

			DataTable dataTable = dataset.Tables[0];

			List<DataColumn> primaryKeys = new List<DataColumn>();
		
			foreach(string primaryKeyField in primaryKeyCollection)
			{
				// A key name with no matching column leaves the table without a primary key.
				DataColumn keyColumn = dataTable.Columns[primaryKeyField];
				if (keyColumn == null) { primaryKeys.Clear(); break; }
				primaryKeys.Add(keyColumn);
			}

			dataTable.PrimaryKey = primaryKeys.ToArray();

			System.Collections.ArrayList allMetaDataFields = new System.Collections.ArrayList();
			
			metaDataTable.GetAllFields(allMetaDataFields);

			int allMetaDataFieldsCount = allMetaDataFields.Count;

			for(int i = 0; i < allMetaDataFieldsCount;++i)
			{
				IDataField metaDataField = allMetaDataFields[i] as IDataField;

				// Metadata fields are matched to result columns by name, and fields the query did
				// not return are skipped.
				if (!dataTable.Columns.Contains(metaDataField.ColumnName))
					continue;

				dataTable.Columns[metaDataField.ColumnName].AllowDBNull = metaDataField.AllowDBNull;

				// Only string columns get a length limit; a FieldLength of 30 caps values at 30
				// characters.
				if(metaDataField.DataType == typeof(string))
					dataTable.Columns[metaDataField.ColumnName].MaxLength = metaDataField.FieldLength;
			}
		}

		public override void Update(DataSet dataSet, DataViewRowState rowState, IDataAdapter adapter)
		{
			// The target table is found through the mapping named "Table", so the adapter must
			// carry that mapping.
			string			tableName = ((DataTableMapping)adapter.TableMappings["Table"]).DataSetTable;
			DataTable		table = dataSet.Tables[tableName];
			// Only rows in the requested state are sent, so passing DataViewRowState.Deleted
			// updates deleted rows alone.
			DataRow[]		rows = table.Select(null, null, rowState);

			PsqlDataAdapter dataAdapter = (PsqlDataAdapter)adapter;

			dataAdapter.Update(rows);
		}

		protected override IDbConnection CreateConnection(string connectionString)
		{
			return new PsqlConnection(connectionString);
		}

		protected override IDbDataAdapter CreateDataAdapter(IDbCommand selectCommand)
		{
			return new PsqlDataAdapter((PsqlCommand)selectCommand);
		}

		protected override void BuildUpdateCommands(IDbDataAdapter adapter)
		{
			PsqlDataAdapter a = (PsqlDataAdapter)adapter;

			PsqlCommandBuilder cb = new PsqlCommandBuilder(a);

			a.RowUpdating += new PsqlRowUpdatingEventHandler(this.RowUpdating);

			// Identifiers from the builder are wrapped in double quotes, the same quoting used for
			// the table name in the custom delete.
			cb.QuotePrefix = cb.QuoteSuffix = "\"";
		}

		private void RowUpdating(object sender, PsqlRowUpdatingEventArgs args )
		{
			if(args.StatementType == StatementType.Delete)
			{
				DataTable		table = args.Row.Table;
				DataColumn[]	keys;

				keys = table.PrimaryKey;

				// Without a key, a table name, or with a hidden first key column, the builder's
				// own delete command is left unchanged.
				if((keys.Length) > 0 && (table.TableName.Length > 0) && (keys[0].ColumnMapping != MappingType.Hidden))
				{
					string commandText;

					commandText = "Delete from \"" + table.TableName + "\" where ";

					// With keys Id and Name holding 5 and O'Neil, the text becomes Delete from "T"
					// where Id = '5' AND Name = 'O''Neil'.
					for(int i = 0; i < keys.Length; i++)
					{
						if(i>0)
							commandText += " AND ";

						// Each key is matched to its parameter by SourceColumn and compared as a
						// quoted literal, so embedded single quotes are doubled. Date keys arrive
						// as yyyy-MM-dd HH:mm:ss.fff text, which keeps the time part.
						commandText += keys[i] + " = '" + this._GetKeyValue(keys[i].ToString(), args.Command.Parameters).Replace("'", "''") + "'";
					}
						
					args.Command.CommandText = commandText;
				}
			}
		}

		private string _GetKeyValue(string keyColumn, PsqlParameterCollection parameters)
		{
			// The first parameter whose SourceColumn equals the key name supplies the value.
			for(int i=0; i< parameters.Count; i++)
			{
				if(parameters[i].SourceColumn == keyColumn)
				{
                    // DateTime values are written with their time of day, so rows that differ
                    // only by time get different key text.
                    if (parameters[i].DbType == DbType.DateTime)
                        return ((DateTime)Convert.ChangeType(parameters[i].Value, typeof(DateTime))).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                    else
                        return parameters[i].Value.ToString();
				}
			}

			// A key with no matching parameter aborts the row's update with an
			// ApplicationException.
			string error = "PervasiveAccessProvider::_GetKeyValue(): Could not find parameter value for "+keyColumn;
			throw new ApplicationException( error );
		}
	}
}
