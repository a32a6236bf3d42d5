using System;
using System.Data.Odbc;

namespace Sage.Pervasive
{
    /// <summary>
    /// The data files of a Pervasive data folder, as one database.
    /// </summary>
    public class Database : IDisposable
    {
        public Database(Server server)
        {
            Server = server;
        }

        public Server Server { get; private set; }

        /// <summary>Opens a new connection to the data folder.</summary>
        public Connection CreateConnection()
        {
            var connection = new OdbcConnection(Server.ConnectionString);
            connection.Open();
            return new Connection(this, connection);
        }

        public void Dispose()
        {
        }
    }
}
