using System;
using System.Data;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Where the company keeps each data file (CTL_TS_FILE_LOCATIONS, by file abbreviation).
    /// </summary>
    public class FileLocationServices
    {
        private const string FileLocationsCall = "call tspath://shared/Sage.Business.ELNETIA.AppDataStoredProcedures.dll;Sage.Business.ELNETIA.AppDataStoredProcedures;CTLFileLocations";

        private AccountingConnectionInfo _connection;

        /// <summary>
        /// Uses the company of the current session.
        /// </summary>
        public FileLocationServices()
        {
            _connection = ELNETIASessionFactory.GetELNETIASession().CompanyDataFolderConnection;
        }

        public FileLocationServices(AccountingConnectionInfo connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// The folder of the data file with that extension; the company data folder when none is
        /// set for it.
        /// </summary>
        public string GetDataFileLocation(string fileExtension)
        {
            DataRow row = Find(fileExtension);
            string path = row == null ? null : Convert.ToString(row["DATAPTH"]).Trim();
            return string.IsNullOrEmpty(path) ? _connection.Database : path;
        }

        /// <summary>
        /// Whether the user is asked for the name of the data file with that extension.
        /// </summary>
        public bool IsFileNamed(string fileExtension)
        {
            DataRow row = Find(fileExtension);
            return row != null && Convert.ToBoolean(row["ASKNAME"]);
        }

        private DataRow Find(string fileExtension)
        {
            foreach (DataRow row in CompanyDataCommand.Execute(_connection, FileLocationsCall).Rows)
            {
                if (string.Equals(Convert.ToString(row["FILEABR"]).Trim(), fileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    return row;
                }
            }
            return null;
        }
    }
}
