/*
 * Holds one table of a Crystal report together with the logon values and connection properties set
 * on it. SetLogonInfo only stores the four values, and ApplyLogonInfo later hands them to the
 * report document, so SetLogonInfo must come first. TestConnectivity checks the stored server name
 * as a folder path.
 */
using System.Collections.Generic;
using CrystalDecisions.CrystalReports.Engine;

namespace Sage.MINOVIO.Core.Reporting
{
	/// <summary>
	/// A database table of a Crystal report: Name is its alias in the report, Location the table it reads.
	/// </summary>
	internal class CrystalDatabaseTable : IDatabaseTable
	{
		private readonly ReportDocument _document;
		/// <summary>
		/// Keyed by property name, so adding a name again replaces its value.
		/// SetDataSourceFromRecordsetXML stores its value under the "Recordset" key.
		/// </summary>
		private readonly Dictionary<string, string> _connectionProperties = new Dictionary<string, string>();
		private string _serverName = "";
		private string _databaseName = "";
		private string _userID = "";
		private string _password = "";

		public CrystalDatabaseTable(ReportDocument document, string alias, string location)
		{
			_document = document;
			Name = alias;
			Location = location;
			QualifiedName = location;
		}

		public void SetLogonInfo(string serverName, string databaseName, string userID, string password)
		{
			_serverName = serverName;
			_databaseName = databaseName;
			_userID = userID;
			_password = password;
		}

		public void SetDataSourceFromRecordsetXML(string xml)
		{
			_connectionProperties["Recordset"] = xml;
		}

		public void AddConnectionProperty(string name, string value)
		{
			_connectionProperties[name] = value;
		}

		public void DeleteConnectionProperty(string name)
		{
			_connectionProperties.Remove(name);
		}

		public void DeleteAllConnectionProperties()
		{
			_connectionProperties.Clear();
		}

		public void ApplyLogonInfo()
		{
			// The call goes to the report document, not to this table alone. It passes the values
			// of the last SetLogonInfo call, or empty strings if SetLogonInfo was never called.
			_document.SetDatabaseLogon(_userID, _password, _serverName, _databaseName);
		}

		/// <summary>A table whose server is a company data folder can be reached when that folder exists.</summary>
		public bool TestConnectivity()
		{
			// Before SetLogonInfo the server name is empty, which Directory.Exists treats as
			// absent, so the result is false.
			return System.IO.Directory.Exists(_serverName);
		}

		public string Name { get; private set; }

		public string Location { get; set; }

		public string QualifiedName { get; set; }

		public string DLLName
		{
			get { return ""; }
		}

		public string LogOnServerName
		{
			get { return _serverName; }
		}

		public ConnectionInfoType ConnectionType
		{
			get { return ConnectionInfoType.CrConnectionTypeUnknown; }
		}
	}
}
