using System.Data;
using System.Data.Common;
using Pervasive.Data.SqlClient;
using Sage.Data.MetaData;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// Gives the metadata of a company table, as the company database describes it: the schema of
	/// the table (columns, types, sizes, nulls and key) read through the Pervasive provider from the
	/// data folder of the accounting connection that the process works on now.
	/// </summary>
	public class MetaDataLoader : IMetaDataLoader
	{
		/// <summary>The database whose tables are described.</summary>
		public enum ConnectionType
		{
			Accounting
		}

		public MetaDataLoader()
		{
		}

		public IMetaDataTable GetMetaData(string tableName)
		{
			return GetMetaData(tableName, ConnectionType.Accounting);
		}

		/// <summary>
		/// The metadata of <paramref name="tableName"/>; null when the database holds no such table.
		/// </summary>
		public IMetaDataTable GetMetaData(string tableName, ConnectionType connectionType)
		{
			AccountingConnectionInfo connectionInfo = (AccountingConnectionInfo)CurrentConnectionInfo.GetAccountingInfo();
			using (PsqlConnection connection = new PsqlConnection("DBQ=" + connectionInfo.Database))
			{
				connection.Open();
				DbCommand command = connection.CreateCommand();
				// A table name can't be a parameter; it is quoted as an identifier instead.
				command.CommandText = "SELECT * FROM \"" + tableName.Replace("\"", "\"\"") + "\"";
				try
				{
					using (DbDataReader reader = command.ExecuteReader(CommandBehavior.SchemaOnly | CommandBehavior.KeyInfo))
					{
						return new MetaDataTable(reader.GetSchemaTable());
					}
				}
				catch (DbException)
				{
					return null;
				}
			}
		}

		/// <summary>The metadata of a field named "table.column"; null when there is none.</summary>
		public IDataField GetMetaDataField(string qualifiedFieldName)
		{
			int dot = qualifiedFieldName.LastIndexOf('.');
			IMetaDataTable table = GetMetaData(qualifiedFieldName.Substring(0, dot));
			return table == null ? null : table[qualifiedFieldName.Substring(dot + 1)];
		}
	}
}
