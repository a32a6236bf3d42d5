/*
 * Serves report requests by passing each call unchanged to a fresh ReportRequester and returning
 * its response, with trace output around the call. Each method first creates a TraceHelper, which
 * starts its stopwatch and logs the operation name, user and connection, and ends with Done, which
 * logs the elapsed time and, when the verbose marker file exists, the response.
 */
using Sage.MINOVIO.ReportAccessor;

using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;

namespace Sage.MINOVIO.CloudIntegration
{
    public class ReportRequest : IReportRequest
    {
        public ReportListResponse ReportList(string userName, System.Security.SecureString password, string connectionInformation, string hashValue)
        {
            TraceHelper helper = new TraceHelper(userName, connectionInformation, "ReportList");

            ReportRequester R = new ReportRequester();
            ReportListResponse response = R.ReportList(userName, password, connectionInformation, hashValue);
            
            // Done stops the stopwatch before printing the response, so the logged time covers
            // only the request itself.
            helper.Done(response);

            return response;
        }

        public RequestReportResponse RequestReport(string userName, System.Security.SecureString password, string connectionInformation, string reportUniqueIdentifier, string reportResponseFilepath, ReportParamValue[] parameterValues, SystemFilterParamValue[] filterValues)
        {
            var helper = new TraceHelper(userName, connectionInformation, "RequestReport");
            // These two lines are always traced, while the Print calls below write the parameter
            // and filter arrays only in verbose mode.
            helper.WriteLine("ReportUniqueIdentifier = " + reportUniqueIdentifier);
            helper.WriteLine("ReportResponseFilePath = " + reportResponseFilepath);
            helper.Print(parameterValues, "ParameterValues:");
            helper.Print(filterValues, "FilterValues:");
            
            ReportRequester m = new ReportRequester();
            RequestReportResponse response = m.RequestReport(userName, password, connectionInformation, reportUniqueIdentifier, reportResponseFilepath, parameterValues, filterValues);
                     
            helper.Done(response);
            
            return response;
        }
    }
}
