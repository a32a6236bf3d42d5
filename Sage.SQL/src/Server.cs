using System;
using System.Data.SqlClient;

namespace Sage.SQL
{
	/// <summary>
	/// A SQL Server instance, reached with Windows authentication or with a SQL login.
	/// </summary>
	public class Server : IDisposable
	{
		private readonly string _login;
		private readonly string _password;

		public Server(string instanceName) : this(instanceName, null, null)
		{
		}

		public Server(string instanceName, string login, string password)
		{
			InstanceName = instanceName;
			_login = login;
			_password = password;
		}

		public string InstanceName { get; private set; }

		/// <summary>The instance that connections go to.</summary>
		public string DataSource
		{
			get { return InstanceName; }
		}

		public Database GetDatabase(string name)
		{
			return new Database(this, name);
		}

		/// <summary>Tells whether a connection opens within the given number of seconds.</summary>
		public bool IsConnectionPossible(int timeoutSeconds)
		{
			try
			{
				using (SqlConnection connection = Connect("master", timeoutSeconds))
				{
					return true;
				}
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>Runs a statement in the given database and returns its first value.</summary>
		public object ExecuteScalar(string database, string sql, params SqlParameter[] parameters)
		{
			using (SqlConnection connection = Connect(database, 15))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				command.Parameters.AddRange(parameters);
				object value = command.ExecuteScalar();
				return value == DBNull.Value ? null : value;
			}
		}

		/// <summary>Builds the connection string for a database of this instance.</summary>
		private string GetConnectionString(string database, int timeoutSeconds)
		{
			SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
			builder.DataSource = InstanceName;
			builder.InitialCatalog = database;
			builder.ConnectTimeout = timeoutSeconds;
			if (string.IsNullOrEmpty(_login))
			{
				builder.IntegratedSecurity = true;
			}
			else
			{
				builder.UserID = _login;
				builder.Password = _password;
			}
			return builder.ConnectionString;
		}

		internal SqlConnection Connect(string database, int timeoutSeconds)
		{
			SqlConnection connection = new SqlConnection(GetConnectionString(database, timeoutSeconds));
			try
			{
				connection.Open();
				return connection;
			}
			catch
			{
				connection.Dispose();
				throw;
			}
		}

		/// <summary>Each call opens and closes its own connection, so nothing stays open.</summary>
		public void Dispose()
		{
		}
	}
}
