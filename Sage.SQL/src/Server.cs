using System;
using System.Data.SqlClient;
using Sage.PersistentStorage.Interfaces;

namespace Sage.SQL
{
	/// <summary>
	/// A SQL Server instance, reached with Windows authentication or with a SQL login.
	/// </summary>
	public partial class Server : IServer, IDisposable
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

		/// <summary>The instance, reached with Windows authentication or with the SQL login given.</summary>
		public Server(string instanceName, Authentication authenticationMode, string login, string password)
			: this(instanceName, authenticationMode == Authentication.SqlServer ? login : null, authenticationMode == Authentication.SqlServer ? password : null)
		{
		}

		public enum Authentication
		{
			Integrated,
			SqlServer,
		}

		public Authentication AuthenticationMode
		{
			get { return string.IsNullOrEmpty(_login) ? Authentication.Integrated : Authentication.SqlServer; }
		}

		/// <summary>The SQL login; null with Windows authentication.</summary>
		public string Login
		{
			get { return _login; }
		}

		/// <summary>The SQL login's password; null with Windows authentication.</summary>
		public string Password
		{
			get { return _password; }
		}

		public const string ConfigurationDatabaseName = "SageELNETIAGlobalConfiguration";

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

		/// <summary>The installation's configuration database on this instance.</summary>
		public Database GetConfigurationDatabase()
		{
			return GetDatabase(ConfigurationDatabaseName);
		}

		/// <summary>The Pervasive data folder that the configuration database names for a company database.</summary>
		public string GetPervasiveDataFolderForDatabaseName(string databaseName)
		{
			return (string)ExecuteScalar(ConfigurationDatabaseName,
				"SELECT [PervasiveDataFolder] FROM [Replicator].[Database_Setting] WHERE [DatabaseName] = @name;",
				new SqlParameter("@name", databaseName));
		}

		/// <summary>True for SQL Server Express (engine edition 4).</summary>
		public bool IsExpressEdition()
		{
			return Convert.ToInt32(ExecuteScalar("master", "SELECT SERVERPROPERTY('EngineEdition');")) == 4;
		}

		public System.Version GetVersion()
		{
			return new System.Version((string)ExecuteScalar("master", "SELECT CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128));"));
		}

		/// <summary>The login that connections of this server object run as.</summary>
		public string CurrentLogin()
		{
			return (string)ExecuteScalar("master", "SELECT SUSER_SNAME();");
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

		/// <summary>
		/// Tells whether a connection opens within the given number of seconds; a login that the
		/// server refuses is thrown as a LoginFailureException.
		/// </summary>
		public bool ConnectionPossible(int timeoutSeconds)
		{
			try
			{
				using (SqlConnection connection = Connect("master", timeoutSeconds))
				{
					return true;
				}
			}
			catch (SqlException x) when (x.Number == Exceptions.LoginFailureException.LoginFailedErrorNumber)
			{
				throw new Exceptions.LoginFailureException(x);
			}
			catch (SqlException)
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
		internal string GetConnectionString(string database, int timeoutSeconds)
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
