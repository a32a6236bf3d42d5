/*
 * Tests JCCostCodeCreator against a master.JCM folder with JC installed. SetUp calls the validity
 * check once so the file opens and makes its tables. It then adds cost controls with a default
 * job, the job J100, and one standard cost code and category. Tests create a code with its
 * category and check that unknown codes and missing rights come back in Errors without writing.
 * They also check that a null request or a folder without Job Cost throws ConstraintException.
 */
using System;
using System.Data;
using NUnit.Framework;
using VelreLor.Tests;

namespace VelreLor.JC_API.Tests
{
	[TestFixture]
	public class JCCostCodeCreatorTests
	{
		private string _folder;
		private JCCostCodeCreator _creator;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM" });
			CompanyFolder.Install("JC");
			_creator = Creator();
			_creator.TestChangeMgmtGetValidCostCode(Info("J100", "01-100", null)); // opens Master.JCM, which makes its tables
			CompanyFolder.Execute(_folder,
				"INSERT INTO JCM_MASTER__JC_COST_CONTROLS (AUTO_COMMIT, DEFAULT_JOB) VALUES (0, 'J100')",
				"INSERT INTO JCM_MASTER__JOB (JOB, DESCRIPTION) VALUES ('J100', 'Library')",
				"INSERT INTO JCM_MASTER__STANDARD_COST_CODE VALUES ('01-100', 'Site work')",
				"INSERT INTO JCM_MASTER__STANDARD_CATEGORY VALUES ('L', 'Labor')");
		}

		[TearDown]
		public void Close()
		{
			_creator.Dispose();
		}

		private JCCostCodeCreator Creator()
		{
			return CompanyFolder.BehindLicence<JCCostCodeCreator>("m_DataFolder", _folder, "m_Username", "ann", "m_Password", CompanyFolder.Password("pw"));
		}

		private static JCCostCodeCreationInfo Info(string job, string costCode, string category)
		{
			// A null Category asks for the cost code alone.
			return new JCCostCodeCreationInfo { Job = job, Extra = "", CostCode = costCode, Category = category };
		}

		[Test]
		public void AnyLicenceIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new JCCostCodeCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
		}

		[Test]
		public void CostCodeIsCreatedWithItsCategoryOnTheDefaultJob()
		{
			// The job is empty, so the code and category go on J100, taking their descriptions
			// from the standard tables.
			JCCostCodeCreator.ResponseMessages response = _creator.CreateCostCodeAndCategory(Info("", "01-100", "L"));

			CollectionAssert.IsEmpty(response.Errors);
			Assert.AreEqual(2, _creator.InformationalMessage.Count);
			Assert.AreEqual("Site work", CompanyFolder.Query(_folder, "SELECT DESCRIPTION FROM JCM_MASTER__COST_CODE WHERE JOB = 'J100' AND PHASE = '01-100'").Rows[0][0]);
			Assert.AreEqual("Labor", CompanyFolder.Query(_folder, "SELECT DESCRIPTION FROM JCM_MASTER__CATEGORY WHERE PHASE = '01-100' AND CATEGORY = 'L'").Rows[0][0]);
			// Once created, the pair passes the validity check that failed before.
			CollectionAssert.IsEmpty(_creator.TestChangeMgmtGetValidCostCodeCat(Info("J100", "01-100", "L")).Errors);
		}

		[Test]
		public void UnknownCodesAreReportedAndFailuresReachTheCallerAsConstraints()
		{
			// Unknown codes are reported as error strings, not thrown; only the null request and
			// the uninstalled folder below throw.
			StringAssert.Contains("is not set up on job J100", _creator.TestChangeMgmtGetValidCostCode(Info("J100", "01-100", null)).Errors[0]);
			StringAssert.Contains("is not a standard cost code", _creator.CreateCostCode(Info("J100", "99-999", null)).Errors[0]);
			Assert.Throws<ConstraintException>(() => _creator.CreateCostCode(null));
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COST_CODE").Rows.Count);

			// A new folder that skips Install, so a creator over it reports Job Cost as not
			// installed.
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM" });
			Assert.That(() => Creator().CreateCostCode(Info("J100", "01-100", null)), Throws.TypeOf<ConstraintException>().With.Message.EqualTo("Job Cost is not installed."));
		}

		[Test]
		public void UserWithoutTheRightAddsNothing()
		{
			// The user gets a different JC right only, so adding cost codes is refused and
			// reported in Errors.
			CompanyFolder.Users(_folder, "JC > Import > Commitments");

			StringAssert.Contains("JC > Allow Adding Cost Codes and Categories", _creator.CreateCostCode(Info("J100", "01-100", null)).Errors[0]);
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COST_CODE").Rows.Count);
		}
	}
}
