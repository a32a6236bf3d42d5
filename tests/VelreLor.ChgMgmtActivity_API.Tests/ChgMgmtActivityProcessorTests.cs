/*
 * Tests ChgMgmtActivityProcessor, which turns a change management document of job cost activities
 * into a JC transaction batch and can post it with a journal. SetUp builds a folder with
 * master.JCM and a JCT file location and installs JC. It runs one failing call so every file is
 * open before the job, standard cost code and standard category rows go in. A good document is
 * processed both posted and unposted, and bad documents are refused line by line with nothing
 * written.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using NUnit.Framework;
using VelreLor.Tests;

namespace VelreLor.ChgMgmtActivity_API.Tests
{
	[TestFixture]
	public class ChgMgmtActivityProcessorTests
	{
		private string _folder;
		private ChgMgmtActivityProcessor _processor;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM" }, "INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('JCT', 1, 1, '')");
			CompanyFolder.Install("JC");
			_processor = CompanyFolder.BehindLicence<ChgMgmtActivityProcessor>("m_DataFolder", _folder, "m_UserName", "ann", "m_Password", CompanyFolder.Password("pw"));
			// A document without activities fails in the converter, after every file is open and has its tables.
			Assert.Throws<ConstraintException>(() => _processor.ProcessChangeManagementActivity(new ChangeManagement()));
			CompanyFolder.Execute(_folder,
				"INSERT INTO JCM_MASTER__JOB (JOB, DESCRIPTION) VALUES ('J100', 'Library')",
				"INSERT INTO JCM_MASTER__STANDARD_COST_CODE VALUES ('01-100', 'Site work')",
				"INSERT INTO JCM_MASTER__STANDARD_CATEGORY VALUES ('L', 'Labor')");
		}

		[TearDown]
		public void Close()
		{
			_processor.Dispose();
		}

		/// <summary>
		/// Builds one activity per job given, each 4 units at 25, so every activity's Amount comes
		/// out as 100; ChangeMgmtRef1 carries spaces that the processor trims to "CO-7".
		/// </summary>
		private static ChangeManagement Document(bool post, ChgMgmtActivity.ActivityTypeEnum type, params string[] jobs)
		{
			return new ChangeManagement
			{
				PostActivity = post, ChangeMgmtRef1 = " CO-7 ", ChangeMgmtURL = "http://localhost/co/7", NewJCTNameIfNamed = "", CurrentJCTNameIfNamed = "",
				ChgMgmtActivities = jobs.Select(job => new ChgMgmtActivity { Job = job, CostCode = "01-100", Category = "L", ActivityType = type, Units = 4, UnitCost = 25, Description = "Extra wall" }).ToList()
			};
		}

		[Test]
		public void AnyLicenceIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new ChgMgmtActivityProcessor(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
		}

		[Test]
		public void DocumentIsWrittenInABatchAndPostedWithAJournal()
		{
			// Two activities on the same job; the job has only standard codes from SetUp, so the
			// cost code and category are added to it, which JCCostCodeOrCategoryAdded reports.
			ChangeManagementResponse response = _processor.ProcessChangeManagementActivity(Document(true, ChgMgmtActivity.ActivityTypeEnum.ApprovedEstimateChange, "J100", "J100"));

			Assert.AreEqual(ChgMgmtPostStatus.PostSuccussful, response.StatusOfPosting, string.Join(";", response.Warnings));
			Assert.IsTrue(response.JCCostCodeOrCategoryAdded);
			// The first batch in a new folder is numbered 1.
			Assert.AreEqual("1", response.LastSuccessfulBatch);
			Assert.AreEqual("CO-7", response.AdjustedChgMgmtEntity.ChangeMgmtRef1);
			CollectionAssert.AreEqual(new[] { "J100 01-100 L ApprovedEstimateChange 100", "J100 01-100 L ApprovedEstimateChange 100" },
				response.AdjustedChgMgmtEntity.ChgMgmtActivities.Select(a => string.Join(" ", a.Job, a.CostCode, a.Category, a.ActivityType, a.Amount)));
			StringAssert.StartsWith("current.JCT was created", response.AdjustedChgMgmtEntity.InformationalMessages[0].MessageText);
			// A posted document lands in the CURRENT tables, an unposted one in the NEW tables
			// checked below.
			Assert.AreEqual(2, CompanyFolder.Query(_folder, "SELECT * FROM JCT_CURRENT__TRANSACTION WHERE BATCH = '1' AND POSTED = 1 AND AMOUNT = 100").Rows.Count);
			StringAssert.Contains("Batch 1", File.ReadAllText(response.LastJCPostJournalPath));
		}

		[Test]
		public void BadLineIsReportedWithItsNumberAndNothingIsWritten()
		{
			ChangeManagement unknownJob = Document(false, ChgMgmtActivity.ActivityTypeEnum.PendingEstimateChange, "J100", "J999");
			ChangeManagement longName = Document(false, ChgMgmtActivity.ActivityTypeEnum.PendingEstimateChange, "J100");
			longName.NewJCTNameIfNamed = new string('x', 51);

			Assert.AreEqual(2, Assert.Throws<ChgMgmtException>(() => _processor.ProcessChangeManagementActivity(unknownJob)).LineNumber);
			Assert.AreEqual(1, Assert.Throws<ChgMgmtException>(() => _processor.ProcessChangeManagementActivity(Document(false, ChgMgmtActivity.ActivityTypeEnum.ApprovedScheduleValueChange, "J100"))).LineNumber);
			// A new file name of 51 characters, one over 50.
			Assert.That(() => _processor.ProcessChangeManagementActivity(longName), Throws.TypeOf<ConstraintException>().With.Message.Contains("50 characters"));
			// A null document is an ArgumentException here, not a ConstraintException.
			Assert.Throws<ArgumentException>(() => _processor.ProcessChangeManagementActivity(null));
			// None of the refused documents left a transaction.
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM JCT_NEW__TRANSACTION").Rows.Count);

			ChangeManagementResponse response = _processor.ProcessChangeManagementActivity(Document(false, ChgMgmtActivity.ActivityTypeEnum.PendingEstimateChange, "J100"));
			// PostActivity is false, so the batch is written but not posted.
			Assert.AreEqual(ChgMgmtPostStatus.NotPosting, response.StatusOfPosting);
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM JCT_NEW__TRANSACTION").Rows.Count);
		}
	}
}
