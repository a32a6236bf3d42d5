/*
 * Declares WCF operations on settings of the proxy, kept under an id. A kill-on-report-close flag
 * and a report id are each set and read back through their own pair of calls, and a further call
 * returns a count of report forms open.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of ProxyInformationService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface IProxyInformationService
	{
		[OperationContract]
		void SetKillProxyOnReportClose(string strProxyInformationGUID, bool bKillProxyOnReportClose);

		[OperationContract]
		bool GetKillProxyOnReportClose(string strProxyInformationGUID);

		[OperationContract]
		void SetKillProxyOnReportCloseReport(string strProxyInformationGUID, string strReportGUID);

		[OperationContract]
		string GetKillProxyOnReportCloseReport(string strProxyInformationGUID);

		[OperationContract]
		int GetNumberReportFormsOpen(string strProxyInformationGUID);
	}
}
