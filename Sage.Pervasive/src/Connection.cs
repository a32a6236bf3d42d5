/*
 * Wraps an open ODBC connection together with the Pervasive Database that opened it, and hands out
 * Command wrappers over commands created on that same connection.
 */
using System;
using System.Data.Odbc;

namespace Sage.Pervasive
{
    /// <summary>
    /// An open ODBC connection to a Pervasive data folder.
    /// </summary>
    public class Connection : IDisposable
    {
        public Connection(Database database, OdbcConnection connection)
        {
            Database = database;
            OdbcConnection = connection;
        }

        public Database Database { get; private set; }

        public OdbcConnection OdbcConnection { get; private set; }

        public Command CreateCommand()
        {
            return new Command(OdbcConnection.CreateCommand());
        }

        public void Dispose()
        {
            // Closes the ODBC connection; commands made from it are disposed on their own.
            OdbcConnection.Dispose();
        }
    }
}
