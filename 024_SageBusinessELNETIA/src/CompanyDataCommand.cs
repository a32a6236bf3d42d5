/*
 * Opens a new connection for each call, closed when the using block ends, attaches the alternating
 * name and value arguments as parameters and returns the first result table.
 */
using System.Data;
using Sage.Data.AOF;
using Sage.Data.ELNETIA;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Runs a stored-procedure call string of the data layer on a company's data and returns its
    /// first table.
    /// </summary>
    internal static class CompanyDataCommand
    {
        internal static DataTable Execute(IConnectionInfo connectionInfo, string callString, params object[] namesAndValues)
        {
            using (tsDbConnection connection = new tsDbConnection(connectionInfo.ConnectionString))
            {
                connection.Open();
                tsDbCommand command = (tsDbCommand)connection.CreateCommand();
                command.CommandText = callString;
                // An odd count of arguments throws, because the last name has no value at i + 1.
                for (int i = 0; i < namesAndValues.Length; i += 2)
                {
                    command.Parameters.Add(new tsDbDataParameter((string)namesAndValues[i], namesAndValues[i + 1]));
                }

                int recordsAffected;
                DataSet result = (DataSet)command.Execute(out recordsAffected);
                // When no table comes back an empty one is returned, so callers can test
                // Rows.Count without a null check.
                return result.Tables.Count > 0 ? result.Tables[0] : new DataTable();
            }
        }
    }
}
