/*
 * Posts production unit entries through the time entry capture class as the cloud connector would,
 * on a company built in setup with job 100 and its one cost code. One entry uses the known cost
 * code and one an unknown code. The test checks that they are split into accepted and rejected
 * lists, and that the accepted entry reaches the job cost transaction table.
 */
using System;
using NUnit.Framework;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces;
using Sage.ELNETIA.CloudConnector.Integration.Interfaces.DataContracts;
using Sage.MINOVIO.CloudIntegration.Common.Tests;

namespace Sage.MINOVIO.CloudIntegration.EntityPosting.Tests
{
	/// <summary>
	/// 079's TimeEntryCapture as the cloud connector calls it, on a company with job 100 and its cost
	/// code 01-100.
	/// </summary>
	[TestFixture]
	public class TimeEntryCaptureTests
	{
		private string _folder;

		[SetUp]
		public void SetUp()
		{
			// Every test gets a new installation and company, so postings from one test never show
			// up in another.
			_folder = CloudCompany.Create(CloudCompany.NewInstallation(), "ACME",
				"CREATE TABLE JCM_MASTER__JOB (JOB TEXT, JDESC TEXT)",
				"INSERT INTO JCM_MASTER__JOB VALUES ('100', 'Office tower')",
				"CREATE TABLE JCM_MASTER__COST_CODE (PJOB TEXT, PEXTRA TEXT, PHASE TEXT, PDESC TEXT)",
				"INSERT INTO JCM_MASTER__COST_CODE VALUES ('100', '', '01-100', 'Concrete')");
		}

		[Test]
		public void PostProductionUnitEntry_UnknownCostCodeIsRejected_TheOtherPostedToJobCost()
		{
			IEntityPosting connector = new TimeEntryCapture();
			ProductionUnit good = new ProductionUnit("100", "", "01-100", "Slab", new DateTime(2026, 3, 2), 12m, null);
			// Both entries name job 100 and the same date, but 99-999 is not in the cost code
			// table.
			ProductionUnit bad = new ProductionUnit("100", "", "99-999", "Roof", new DateTime(2026, 3, 2), 3m, null);

			PostEntryResponse<ProductionUnit> response = connector.PostProductionUnitEntry("ann", CloudCompany.Password("pw"), _folder, new[] { good, bad });

			Assert.That(response.AcceptedPostings, Is.EqualTo(new[] { good }));
			// The rejected posting holds the very object that was sent, so callers can match it by
			// reference.
			Assert.That(response.RejectedPostings[0].Entity, Is.SameAs(bad));
			Assert.That(CloudCompany.Query(_folder, "SELECT PHASE FROM JCT_CURRENT__TRANSACTION").Rows[0][0], Is.EqualTo("01-100"));
		}
	}
}
