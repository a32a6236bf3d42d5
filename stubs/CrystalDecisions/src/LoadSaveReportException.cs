// Stand-in for Crystal Reports' engine: thrown by ReportDocument.Load when a file is not a report (see
// ReportDocument.cs).
using System;

namespace CrystalDecisions.CrystalReports.Engine
{
	public class LoadSaveReportException : Exception
	{
		public LoadSaveReportException(string message) : base(message)
		{
		}
	}
}
