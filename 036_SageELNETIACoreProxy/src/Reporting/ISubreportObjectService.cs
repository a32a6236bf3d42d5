using System;
using System.Collections.Generic;
using System.ServiceModel;
using Sage.ELNETIA.DataContracts.Reporting;
using Sage.MINOVIO.Core.Reporting;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
	/// <summary>
	/// The service contract of SubreportObjectService: the operations it offers to client processes.
	/// </summary>
	[ServiceContract(Namespace = "http://vendor.example/ELNETIA.ServiceContracts.Reporting")]
	public interface ISubreportObjectService
	{
		[OperationContract]
		string GetSubreportName(string strSubreportObjectGUID);

		[OperationContract]
		string OpenSubreport(string strSubreportObjectGUID, string strReportName);
	}
}
