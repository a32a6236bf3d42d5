using System.Collections;
using System.Collections.Specialized;
using System.Data;

namespace Sage.Data.ELNETIA
{
	/// <summary>
	/// What a stored procedure of the ELNETIA data layer reads and writes the company data through.
	/// Filter texts name their parameters by the keys of the parameter table (e.g. "FILEABR = __paramX").
	/// </summary>
	public interface IDataBridge
	{
		/// <summary>
		/// Reads the rows of the table (or the comma-separated tables) that match the filter. The join
		/// fields pair a column with the column it must equal; select fields name the columns read
		/// (none reads all) and aliases rename a select field in the result.
		/// </summary>
		DataTable ExecuteScan(string tableName, string filter, Hashtable parameters, Hashtable joinFields, StringCollection selectFields, Hashtable fieldAliases, LockAction lockAction, string sortOrder);

		/// <summary>Inserts the values, or updates or deletes the rows that match the filter.</summary>
		void ExecuteNonQuery(string tableName, string filter, Hashtable parameters, Hashtable values, QueryType queryType, DataTable results, out int recordsAffected);

		void ExecuteNonQuery(string tableName, string filter, Hashtable parameters, Hashtable values, QueryType queryType, out int recordsAffected);

		/// <summary>A one-row table holding the number of rows in the table.</summary>
		DataTable GetRecordCount(string tableName);
	}
}
