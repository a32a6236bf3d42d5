/*
 * Drives the report list and report request calls end to end on one company. The test marks JC as
 * installed in the global data registry, then writes a report design file and a JC menu file under
 * Accounting\Report that points at it. It lists the reports, checks the hash and a wrong password,
 * renders the report to a PDF with a parameter value, and asks for a report that is not on the
 * menu.
 */
using System.IO;
using NUnit.Framework;
using Sage.Configuration;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.MINOVIO.CloudIntegration.Common.Tests;
using tsInqMnu.Tests;

namespace Sage.MINOVIO.CloudIntegration.Tests
{
	/// <summary>077's report requests as the cloud connector calls them: Job Cost's report menu holds one Crystal report.</summary>
	[TestFixture]
	public class ReportRequestTests
	{
		[Test]
		public void ReportList_ListsTheMenusReport_RequestReport_WritesItAtThePathGiven()
		{
			string root = CloudCompany.NewInstallation();
			string folder = CloudCompany.Create(root, "ACME");
			DataRegistry.CreateKeyedValueSet(DataScope.Global, "InstalledApplications", "Applications").SetValue("Applications", "JC", "Job Cost");
			string design = Path.Combine(root, "status.rpt");
			// The design's lines give the title Job Status and a parameter named Year, and the
			// rendered PDF is checked for both.
			File.WriteAllLines(design, new[] { "Crystal Reports 14.0", "ReportTitle=Job Status", "ParameterField=Year" });
			// The menu entry holds the display name, an empty field, then the path to the design
			// file.
			MnuFiles.Write(Path.Combine(root, "Accounting", "Report", "JC.mnu"), new[] { "Job Status", "", design });
			IReportRequest connector = new ReportRequest();

			ReportListResponse list = connector.ReportList("ann", CloudCompany.Password("pw"), folder, null);
			Assert.That(list.Succeeded, Is.True);
			Assert.That(list.ReportList, Does.Contain("ReportDesignName=\"Job Status\"").And.Contain("ApplicationAbbreviation=\"JC\""));
			// Passing the returned hash back gives Unchanged, and a wrong password makes the list
			// fail.
			Assert.That(connector.ReportList("ann", CloudCompany.Password("pw"), folder, list.Hash).Unchanged, Is.True);
			Assert.That(connector.ReportList("ann", CloudCompany.Password("wrong"), folder, null).Succeeded, Is.False);

			string pdf = Path.Combine(root, "status.pdf");
			// The lowercase job status still finds the Job Status menu entry, so report names
			// match without regard to case.
			RequestReportResponse report = connector.RequestReport("ann", CloudCompany.Password("pw"), folder, "<Report ApplicationAbbr=\"JC\" ReportName=\"job status\" />",
				pdf, new[] { new ReportParamValue { Name = "Year", Value = "2024" } }, new SystemFilterParamValue[0]);
			// If rendering fails, the first error's details become the assertion message.
			Assert.That(report.Succeeded, Is.True, report.Errors.Length > 0 ? report.Errors[0].Details : "");
			Assert.That(File.ReadAllText(pdf), Does.StartWith("%PDF").And.Contain("Job Status").And.Contain("Year = 2024"));
			// With null parameter arrays, a name missing from the menu still returns the not-found
			// message instead of throwing.
			Assert.That(connector.RequestReport("ann", CloudCompany.Password("pw"), folder, "<Report ApplicationAbbr=\"JC\" ReportName=\"Missing\" />",
				Path.Combine(root, "missing.pdf"), null, null).Errors[0].Message, Is.EqualTo("Specified report could not be found in the menu system."));
		}
	}
}
