using System.Security;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.ELNETIA.CloudConnector.Integration.Interfaces
{
	/// <summary>The report list and report requests the connector asks a plug-in for.</summary>
	public interface IReportRequest
	{
		ReportListResponse ReportList(string userName, SecureString password, string connectionInformation, string hashValue);
		RequestReportResponse RequestReport(string userName, SecureString password, string connectionInformation, string reportUniqueIdentifier, string reportResponseFilepath, ReportParamValue[] parameterValues, SystemFilterParamValue[] filterValues);
	}
}
