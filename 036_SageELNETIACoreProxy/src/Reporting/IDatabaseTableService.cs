/*
 * Declares the WCF operations on one database table of a report, each call naming the table by its
 * GUID string. They set logon details and build the data source from recordset XML, manage
 * connection properties, apply the logon, test connectivity, and read or set the table's location
 * and names.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of DatabaseTableService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IDatabaseTableService
	{
		[OperationContract]
		void SetLogonInfo(string strDatabaseTableGUID, string strServerName, string strDatabaseName, string strUserID, string strUserPassword);

		[OperationContract]
		void SetDataSourceFromRecordsetXML(string strDatabaseTableGUID, string strXML);

		/// <summary>
		/// Connection properties are added or deleted one name at a time, or all removed at once
		/// with DeleteAllConnectionProperties.
		/// </summary>
		[OperationContract]
		void AddConnectionProperty(string strDatabaseTableGUID, string strName, string strValue);

		[OperationContract]
		void DeleteConnectionProperty(string strDatabaseTableGUID, string strName);

		[OperationContract]
		void DeleteAllConnectionProperties(string strDatabaseTableGUID);

		[OperationContract]
		void ApplyLogonInfo(string strDatabaseTableGUID);

		[OperationContract]
		bool TestConnectivity(string strDatabaseTableGUID);

		[OperationContract]
		string GetName(string strDatabaseTableGUID);

		/// <summary>
		/// Location and qualified name have a setter and a getter; the name, DLL name and logon
		/// server name are only read.
		/// </summary>
		[OperationContract]
		void SetLocation(string strDatabaseTableGUID, string strLocation);

		[OperationContract]
		string GetLocation(string strDatabaseTableGUID);

		[OperationContract]
		void SetQualifiedName(string strDatabaseTableGUID, string strQualifiedName);

		[OperationContract]
		string GetQualifiedName(string strDatabaseTableGUID);

		[OperationContract]
		string GetDLLName(string strDatabaseTableGUID);

		[OperationContract]
		string GetLogOnServerName(string strDatabaseTableGUID);

		/// <summary>
		/// Returns a ConnectionInfoType value from the shared reporting types.
		/// </summary>
		[OperationContract]
		ConnectionInfoType GetConnectionType(string strDatabaseTableGUID);
	}
}
