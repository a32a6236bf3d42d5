using System.Collections.Generic;
using System.Data;

namespace Sage.Data.ELNETIA.Connect
{
	/// <summary>The company data connections that ELNETIAAccessProvider has made and not released.</summary>
	public class ConnectionPool
	{
		private static readonly List<IDbConnection> _connections = new List<IDbConnection>();

		public static IDbConnection[] GetConnections()
		{
			lock (_connections)
			{
				return _connections.ToArray();
			}
		}

		internal static void Add(IDbConnection connection)
		{
			lock (_connections)
			{
				_connections.Add(connection);
			}
		}

		/// <summary>Closes the connection and takes it out of the pool.</summary>
		public void ReleaseConnection(IDbConnection connection)
		{
			lock (_connections)
			{
				_connections.Remove(connection);
			}
			connection.Close();
		}
	}
}
