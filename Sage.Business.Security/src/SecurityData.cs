using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using Sage.Data.ELNETIA;

namespace Sage.Business.Security
{
	/// <summary>
	/// The company's security data, read and written through the data layer: users (SEC_USERS), roles
	/// (SEC_ROLES) and the users holding them (SEC_USER_ROLES), activities (SEC_ACTIVITIES) and the roles
	/// granted them (SEC_ROLE_ACTIVITIES). A company without them gets them, empty.
	/// </summary>
	internal sealed class SecurityData : IDisposable
	{
		private static readonly string[] Schema =
		{
			"CREATE TABLE IF NOT EXISTS SEC_USERS (USER_ID TEXT PRIMARY KEY COLLATE NOCASE, PASSWORD_HASH TEXT, DISABLED INTEGER NOT NULL DEFAULT 0, PASSWORD_EXPIRES TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ROLES (ROLE_ID TEXT PRIMARY KEY, ROLE_NAME TEXT COLLATE NOCASE)",
			"CREATE TABLE IF NOT EXISTS SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ACTIVITIES (ACTIVITY_ID TEXT PRIMARY KEY, ACTIVITY_NAME TEXT COLLATE NOCASE, DESCRIPTION TEXT, DISPLAY_NAME TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ROLE_ACTIVITIES (ROLE_ID TEXT, ACTIVITY_ID TEXT)"
		};

		private readonly tsDbConnection _connection;

		public SecurityData(ELNETIASession session)
		{
			if (session.CompanyDataFolderConnection == null)
			{
				ConnectionProvider.EstablishCompanyConnections(session);
			}
			_connection = new tsDbConnection(session.CompanyDataFolderConnection.ConnectionString);
			_connection.Open();
			foreach (string text in Schema)
			{
				using (DbCommand command = _connection.CreateCommand())
				{
					command.CommandText = text;
					command.ExecuteNonQuery();
				}
			}
		}

		public DataTable Scan(string tables, string filter, Hashtable parameters, Hashtable joins)
		{
			return _connection.Transactional.ExecuteScan(tables, filter, parameters, joins, new StringCollection(), null, LockAction.None, "");
		}

		public int Write(string table, string filter, Hashtable parameters, Hashtable values, QueryType queryType)
		{
			int affected;
			_connection.Transactional.ExecuteNonQuery(table, filter, parameters, values, queryType, out affected);
			return affected;
		}

		public static Hashtable Parameters(params object[] namesAndValues)
		{
			Hashtable parameters = new Hashtable();
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				parameters[namesAndValues[i]] = namesAndValues[i + 1];
			}
			return parameters;
		}

		public void Dispose()
		{
			_connection.Dispose();
		}
	}
}
