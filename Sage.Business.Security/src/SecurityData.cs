using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.Data.Common;
using Sage.Business.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.Security
{
	/// <summary>
	/// The company's security data, read and written through the data layer: users (SEC_USERS), roles
	/// (SEC_ROLES) and the users holding them (SEC_USER_ROLES), activities (SEC_ACTIVITIES) and the roles
	/// granted them (SEC_ROLE_ACTIVITIES), the activity categories (SEC_ACTIVITY_CATEGORIES, a tree kept
	/// by parent and by left/right numbers), the activities in each (SEC_CATEGORY_ACTIVITIES) and the
	/// roles granted them (SEC_ROLE_CATEGORIES). A company without them gets them, empty.
	/// </summary>
	internal sealed class SecurityData : IDisposable
	{
		private static readonly string[] Schema =
		{
			"CREATE TABLE IF NOT EXISTS SEC_USERS (USER_ID TEXT PRIMARY KEY COLLATE NOCASE, PASSWORD_HASH TEXT, DISABLED INTEGER NOT NULL DEFAULT 0, PASSWORD_EXPIRES TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ROLES (ROLE_ID TEXT PRIMARY KEY, ROLE_NAME TEXT COLLATE NOCASE)",
			"CREATE TABLE IF NOT EXISTS SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ACTIVITIES (ACTIVITY_ID TEXT PRIMARY KEY, ACTIVITY_NAME TEXT COLLATE NOCASE, DESCRIPTION TEXT, DISPLAY_NAME TEXT, ALTERNATE_ACTIVITY_ID TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ROLE_ACTIVITIES (ROLE_ID TEXT, ACTIVITY_ID TEXT)",
			"CREATE TABLE IF NOT EXISTS SEC_ACTIVITY_CATEGORIES (SASACCI TEXT PRIMARY KEY, ACTIVITY_CATEGORY_NAME TEXT COLLATE NOCASE, PARENT_SASACCI TEXT, DESCRIPTION TEXT, DISPLAY_NAME TEXT, DISPLAYED INTEGER NOT NULL DEFAULT 1, TRACKED INTEGER NOT NULL DEFAULT 0, RELATIVE_ORDERING INTEGER NOT NULL DEFAULT 0, LEFT_NUMBER INTEGER, RIGHT_NUMBER INTEGER)",
			"CREATE TABLE IF NOT EXISTS SEC_CATEGORY_ACTIVITIES (SASACCI TEXT, ACTIVITY_ID TEXT, PRIMARY KEY (SASACCI, ACTIVITY_ID))",
			"CREATE TABLE IF NOT EXISTS SEC_ROLE_CATEGORIES (ROLE_ID TEXT, SASACCI TEXT, PRIMARY KEY (ROLE_ID, SASACCI))"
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

		/// <summary>
		/// The one table of an operation set of a security entity, read through the caller's entity
		/// service (whose metadata, EntityOperations, gives the command) once the company has its
		/// security tables; its DataSet is the entity, for IEntityService.UpdateEntity.
		/// </summary>
		public static DataTable EntityTable(IEntityService entityService, string entity, string operationSet, Hashtable parameters)
		{
			new SecurityData(SecuritySetup.RetrieveSession()).Dispose();
			return entityService.GetEntity(entity, operationSet, parameters).Tables[0];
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
