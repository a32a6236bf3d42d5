/*
 * Exposes to COM two notifications that forward an application abbreviation to
 * SecuritySynchronizer, one to resynchronize inquiry security entries and one for reports.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace Sage.Business.Reporting
{
	[ComVisible(true)]
	[Guid("8BED74A2-BD04-4611-BFFD-FA3604BB592F")]
	[ClassInterface(ClassInterfaceType.None)]
	[ProgId("Sage.Business.Reporting.ReportingUpdated")]
	public class ReportingUpdated : IReportingUpdated
	{
		#region IReportingUpdated Members

		void IReportingUpdated.InquiriesUpdated(string sAppAbbr)
		{
			SecuritySynchronizer.SynchronizeInquiries(sAppAbbr);
		}

		void IReportingUpdated.ReportsUpdated(string sAppAbbr)
		{
			SecuritySynchronizer.SynchronizeReports(sAppAbbr);
		}
		#endregion
	}
}
