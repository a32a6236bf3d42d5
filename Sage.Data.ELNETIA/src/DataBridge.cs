/*
 * Builds SELECT, INSERT, UPDATE, DELETE and COUNT statements as text and runs them on the
 * connection given at construction, which the bridge does not open or close. Filter text goes
 * through Where, which replaces each identifier that is a key of the parameter table with a new
 * placeholder from AddParameter. Insert and update values get placeholders the same way, so the
 * numbers "@p0", "@p1", ... follow the order in which the statement is built. Results are loaded
 * into new DataTables named after the table.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// The data bridge over the company database: turns the stored procedures' scans and writes into
	/// SQL on an open ADO.NET connection (the Pervasive provider's, or any other). Parameter names in a
	/// filter text are sent as command parameters, never as literal values.
	/// </summary>
	public class DataBridge : IDataBridge
	{
		/// <summary>
		/// Matches whole identifiers, keywords included; only those that are keys of the parameter
		/// table are replaced, and the rest stay as written.
		/// </summary>
		private static readonly Regex Names = new Regex(@"\b[A-Za-z_][A-Za-z0-9_]*\b");

		// A procedure's where clause "_RNF_ = first,last" reads only the records of those numbers (from 0).
		private static readonly Regex RecordNumbers = new Regex(@"^\s*_RNF_\s*=\s*(\d+)\s*,\s*(\d+)\s*$");

		private readonly DbConnection _connection;

		public DataBridge(DbConnection connection)
		{
			_connection = connection;
		}

		public DbConnection Connection
		{
			get { return _connection; }
		}

		public DataTable ExecuteScan(string tableName, string filter, Hashtable parameters, Hashtable joinFields, StringCollection selectFields, Hashtable fieldAliases, LockAction lockAction, string sortOrder)
		{
			using (DbCommand command = _connection.CreateCommand())
			{
				StringBuilder sql = new StringBuilder("SELECT ");
				// With no select fields, every column is read.
				if (selectFields == null || selectFields.Count == 0)
				{
					sql.Append("*");
				}
				else
				{
					for (int i = 0; i < selectFields.Count; i++)
					{
						// An alias is looked up by field name; a missing or empty alias leaves the
						// plain field.
						string alias = fieldAliases == null ? null : fieldAliases[selectFields[i]] as string;
						sql.Append(i == 0 ? "" : ", ").Append(selectFields[i]);
						if (!string.IsNullOrEmpty(alias))
						{
							sql.Append(" AS ").Append(alias);
						}
					}
				}
				sql.Append(" FROM ").Append(tableName).Append(Where(command, filter, parameters, joinFields));
				if (!string.IsNullOrEmpty(sortOrder) && sortOrder.Trim().Length > 0)
				{
					sql.Append(" ORDER BY ").Append(sortOrder);
				}
				// The record range comes from the "__paramWhereClause" entry, not from the filter;
				// a missing entry converts to "" and does not match. Example: "_RNF_ = 10,19"
				// gives LIMIT 10 OFFSET 10.
				Match range = parameters == null ? Match.Empty : RecordNumbers.Match(Convert.ToString(parameters["__paramWhereClause"]));
				if (range.Success)
				{
					long first = long.Parse(range.Groups[1].Value);
					sql.Append(" LIMIT ").Append(long.Parse(range.Groups[2].Value) - first + 1).Append(" OFFSET ").Append(first);
				}
				command.CommandText = sql.ToString();

				// tableName may list several tables, as in "A, B"; the result table is named after
				// the first, "A".
				DataTable table = new DataTable(tableName.Split(',')[0].Trim());
				using (DbDataReader reader = command.ExecuteReader())
				{
					table.Load(reader);
				}
				return table;
			}
		}

		public void ExecuteNonQuery(string tableName, string filter, Hashtable parameters, Hashtable values, QueryType queryType, DataTable results, out int recordsAffected)
		{
			ExecuteNonQuery(tableName, filter, parameters, values, queryType, out recordsAffected);
		}

		public void ExecuteNonQuery(string tableName, string filter, Hashtable parameters, Hashtable values, QueryType queryType, out int recordsAffected)
		{
			using (DbCommand command = _connection.CreateCommand())
			{
				StringBuilder sql = new StringBuilder();
				switch (queryType)
				{
					case QueryType.Insert:
						StringBuilder names = new StringBuilder();
						StringBuilder placeholders = new StringBuilder();
						// Names and placeholders are appended in the same Hashtable enumeration,
						// so they stay paired, though not in insertion order.
						foreach (DictionaryEntry value in values)
						{
							names.Append(names.Length == 0 ? "" : ", ").Append(value.Key);
							placeholders.Append(placeholders.Length == 0 ? "" : ", ").Append(AddParameter(command, value.Value));
						}
						sql.Append("INSERT INTO ").Append(tableName).Append(" (").Append(names).Append(") VALUES (").Append(placeholders).Append(")");
						break;
					case QueryType.Update:
						sql.Append("UPDATE ").Append(tableName).Append(" SET ");
						bool first = true;
						foreach (DictionaryEntry value in values)
						{
							sql.Append(first ? "" : ", ").Append(value.Key).Append(" = ").Append(AddParameter(command, value.Value));
							first = false;
						}
						// The value placeholders come first, so the filter's placeholders continue
						// the numbering after them; an empty filter gives no WHERE, and every row
						// is updated.
						sql.Append(Where(command, filter, parameters, null));
						break;
					case QueryType.Delete:
						sql.Append("DELETE FROM ").Append(tableName).Append(Where(command, filter, parameters, null));
						break;
					default:
						// Any query type other than insert, update or delete throws.
						throw new StoredProcedureException("Unknown query type " + queryType);
				}
				command.CommandText = sql.ToString();
				recordsAffected = command.ExecuteNonQuery();
			}
		}

		public DataTable GetRecordCount(string tableName)
		{
			using (DbCommand command = _connection.CreateCommand())
			{
				// The result is one row with one column, COUNT_RESULTS.
				command.CommandText = "SELECT COUNT(*) AS COUNT_RESULTS FROM " + tableName;
				DataTable table = new DataTable(tableName);
				using (DbDataReader reader = command.ExecuteReader())
				{
					table.Load(reader);
				}
				return table;
			}
		}

		/// <summary>
		/// The WHERE clause of the filter text, with each name that is a key of the parameter table
		/// sent as a parameter, and each join field as "key = value".
		/// </summary>
		private static string Where(DbCommand command, string filter, Hashtable parameters, Hashtable joinFields)
		{
			StringBuilder where = new StringBuilder();
			if (filter != null && filter.Trim().Length > 0)
			{
				// Without a parameter table, the filter is used exactly as written. Example: "ID >
				// MinId AND T = Kind" with keys MinId and Kind becomes "(ID > @p0 AND T = @p1)" on
				// a fresh command.
				string text = parameters == null ? filter : Names.Replace(filter, delegate(Match name)
				{
					return parameters.ContainsKey(name.Value) ? AddParameter(command, parameters[name.Value]) : name.Value;
				});
				where.Append("(").Append(text.Trim()).Append(")");
			}
			if (joinFields != null)
			{
				// Each join field is written as "key = value" text, joined to the filter with AND.
				foreach (DictionaryEntry join in joinFields)
				{
					where.Append(where.Length == 0 ? "" : " AND ").Append(join.Key).Append(" = ").Append(join.Value);
				}
			}
			return where.Length == 0 ? "" : " WHERE " + where;
		}

		private static string AddParameter(DbCommand command, object value)
		{
			DbParameter parameter = command.CreateParameter();
			// The name comes from the parameter count so far, so it is unique within the command:
			// the first is "@p0".
			parameter.ParameterName = "@p" + command.Parameters.Count;
			parameter.Value = value ?? DBNull.Value;
			// A null value is sent as DBNull, with no DbType set.
			if (value != null)
			{
				parameter.DbType = ToDbType(value.GetType());
			}
			command.Parameters.Add(parameter);
			return parameter.ParameterName;
		}

		private static DbType ToDbType(Type type)
		{
			switch (Type.GetTypeCode(type))
			{
				case TypeCode.Boolean: return DbType.Boolean;
				case TypeCode.Byte: return DbType.Byte;
				case TypeCode.Int16: return DbType.Int16;
				case TypeCode.UInt16: return DbType.UInt16;
				case TypeCode.Int32: return DbType.Int32;
				case TypeCode.UInt32: return DbType.UInt32;
				case TypeCode.Int64: return DbType.Int64;
				case TypeCode.UInt64: return DbType.UInt64;
				case TypeCode.Single: return DbType.Single;
				case TypeCode.Double: return DbType.Double;
				case TypeCode.Decimal: return DbType.Decimal;
				case TypeCode.DateTime: return DbType.DateTime;
				// Any type not listed above, string, char or Guid among them, is sent as String.
				default: return DbType.String;
			}
		}
	}
}
