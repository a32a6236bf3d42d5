using System;

namespace Sage.SQL
{
	/// <summary>
	/// A database of a SQL Server instance.
	/// </summary>
	public class Database : IDisposable
	{
		private readonly Server _server;

		public Database(Server server, string name)
		{
			_server = server;
			Name = name;
		}

		public string Name { get; private set; }

		/// <summary>Opens a new connection to this database.</summary>
		public Connection CreateConnection()
		{
			return new Connection(_server.Connect(Name, 15));
		}

		/// <summary>Holds no open resource: each connection is disposed by its own user.</summary>
		public void Dispose()
		{
		}
	}
}
