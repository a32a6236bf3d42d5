using System.IO;
using Sage.Configuration;
using Sage.SQL;

namespace Sage.BISQL
{
	/// <summary>
	/// The Sage 300 ELNETIA SQL Server instance of this installation and its configuration database.
	/// </summary>
	public static class Server_Extensions
	{
		public const string ConfigurationDatabaseName = Server.ConfigurationDatabaseName;

		/// <summary>The instance, reached with Windows authentication.</summary>
		public static Server GetServer(string instanceName)
		{
			return new Server(instanceName);
		}

		/// <summary>The instance, reached with a SQL login.</summary>
		public static Server GetServer(string instanceName, string login, string password)
		{
			return new Server(instanceName, login, password);
		}

		/// <summary>The instance, reached with Windows authentication or with the SQL login given.</summary>
		public static Server GetServer(string instanceName, Server.Authentication authenticationMode, string login, string password)
		{
			return new Server(instanceName, authenticationMode, login, password);
		}

		/// <summary>The file, in the shared configuration folder, that holds the instance name.</summary>
		public static string GetSage300ELNETIAInstanceFileName()
		{
			return Paths.ConfigSubFolder("Sage300ELNETIA.instance");
		}

		/// <summary>The instance name: the first line of the instance file.</summary>
		public static string GetSage300ELNETIAInstanceName()
		{
			string[] lines = File.ReadAllLines(GetSage300ELNETIAInstanceFileName());
			return lines.Length == 0 ? string.Empty : lines[0].Trim();
		}

		/// <summary>The company database schema version that this build of the product requires.</summary>
		public static Database.Version GetRequireDatabaseVersionForCompanyDatabase()
		{
			return Database.RequiredCompanyVersion;
		}

		/// <summary>Tells whether the configuration database exists and is online on the server.</summary>
		public static bool IsConfigurationDatabaseComplete(this Server server)
		{
			object state = server.ExecuteScalar("master",
				"SELECT state_desc FROM sys.databases WHERE name = @name",
				new System.Data.SqlClient.SqlParameter("@name", ConfigurationDatabaseName));
			return "ONLINE".Equals(state);
		}
	}
}
