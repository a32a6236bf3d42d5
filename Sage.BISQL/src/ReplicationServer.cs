using System.IO;
using Sage.SQL;

namespace Sage.BISQL
{
	/// <summary>
	/// The SQL Server instance that the installation replicates into, as the System Administrator
	/// last connected to it: its name is kept in the application data folder.
	/// </summary>
	public class ReplicationServer
	{
		private readonly string _file;

		public ReplicationServer(string applicationDataFolder)
		{
			_file = Path.Combine(applicationDataFolder, "ReplicationServer.instance");
		}

		/// <summary>The instance name; empty when none was chosen.</summary>
		public string GetReplicationServerName()
		{
			return File.Exists(_file) ? File.ReadAllText(_file).Trim() : string.Empty;
		}

		public void SetReplicationServerName(string instanceName)
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_file));
			File.WriteAllText(_file, instanceName);
		}

		/// <summary>The instance, reached as the current Windows user; null when none was chosen.</summary>
		public Server GetReplicationServer()
		{
			string name = GetReplicationServerName();
			return string.IsNullOrEmpty(name) ? null : Server_Extensions.GetServer(name);
		}
	}
}
