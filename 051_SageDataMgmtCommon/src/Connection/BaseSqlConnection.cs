/*
 * Abstract base for SQL connections that adds a sensitive connection string and a connection
 * factory to ConnectionParams; its constructors pass their arguments straight to the matching
 * ConnectionParams constructors.
 */
using System.Data;
using Sage.Security.Cryptography;

namespace Sage.DataMgmtCommon.Connection
{
    public abstract class BaseSqlConnection : ConnectionParams
    {
        public abstract ISensitiveString ConnectionString { get; }

        public abstract IDbConnection CreateConnection();

        public BaseSqlConnection() { }

        public BaseSqlConnection(ConnectionParams copyConnection) : base(copyConnection) { }

        public BaseSqlConnection(string login, string password) : base(login, password) { }

        /// <summary>
        /// Passes both a source ConnectionParams and explicit credentials to the base constructor,
        /// which decides how they combine.
        /// </summary>
        public BaseSqlConnection(ConnectionParams copyConnection, string login, string password) : base(copyConnection, login, password) { }
    }
}
