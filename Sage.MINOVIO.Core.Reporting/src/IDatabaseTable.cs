/*
 * Declares the operations on one table of a report's database: setting its logon details,
 * recordset data or connection properties, applying the logon details, testing the connection, and
 * reading or changing its location and qualified name.
 */
namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A table of a report's database.
	/// </summary>
	public interface IDatabaseTable
	{
		void SetLogonInfo(string serverName, string databaseName, string userID, string password);

		void SetDataSourceFromRecordsetXML(string xml);

		void AddConnectionProperty(string name, string value);

		void DeleteConnectionProperty(string name);

		void DeleteAllConnectionProperties();

		void ApplyLogonInfo();

		bool TestConnectivity();

		string Name { get; }

		string Location { get; set; }

		string QualifiedName { get; set; }

		string DLLName { get; }

		string LogOnServerName { get; }

		ConnectionInfoType ConnectionType { get; }
	}
}
