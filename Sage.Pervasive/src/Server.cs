using System;
using System.Data.Odbc;

namespace Sage.Pervasive
{
    /// <summary>
    /// A Pervasive (PSQL) data folder reached through an ODBC driver, such as the product's own
    /// "SOLVINOR DATA" driver.
    /// </summary>
    public class Server : IDisposable
    {
        public const string SolvinorDataDriver = "SOLVINOR DATA";

        public Server(string dataFolder, string driver, string userName, string password)
        {
            DataFolder = dataFolder;
            Driver = driver;
            var builder = new OdbcConnectionStringBuilder { Driver = driver };
            builder["DBQ"] = dataFolder;
            builder["UID"] = userName;
            builder["PWD"] = password;
            ConnectionString = builder.ConnectionString;
        }

        public string DataFolder { get; private set; }

        public string Driver { get; private set; }

        public string ConnectionString { get; private set; }

        /// <summary>True when the folder is read through the product's own driver, which returns Row_ID and Row_Version.</summary>
        public bool UsesSolvinorDataDriver
        {
            get { return string.Equals(Driver, SolvinorDataDriver, StringComparison.OrdinalIgnoreCase); }
        }

        public Database GetDatabase()
        {
            return new Database(this);
        }

        /// <summary>Holds no open resource: each connection is disposed by its own user.</summary>
        public void Dispose()
        {
        }
    }
}
