using System;
using System.Collections.Generic;
using NUnit.Framework;
using Sage.Data.ELNETIA.Transactional;
using Sage.MINOVIO.ApplicationAccessor;
using Unity;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingServiceConfiguration;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AccountingServices.Services.JC;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.API_Entitlement;
using VelreLor.DatabaseConnection.Pervasive;
using VelreLor.Tests;

namespace VelreLor.JC_API.Tests
{
	[TestFixture]
	public class JCCostCodeCreatorTests
	{
		private string _folder;
		private IPervasiveConnect _connection;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM" });
			CompanyFolder.Install("JC");
		}

		[TearDown]
		public void Close()
		{
			if (_connection != null)
			{
				_connection.Dispose();
			}
		}

		[Test]
		public void AnyLicenceIsRefusedAndLeavesNoObjectInUse()
		{
			Assert.Throws<ArgumentException>(() => new JCCostCodeCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
			Assert.IsNull(LicenseValidator.APIObjectInUse);
		}

		/// <summary>What JCCostCodeCreator runs behind its licence check, wired as its GetCostCodeService wires it.</summary>
		private JCCostCodeService CostCodeService()
		{
			_connection = new PervasiveConnect("ann", CompanyFolder.Password("pw"), _folder);
			Assert.IsTrue(ApplicationAccessor.IsApplicationInstalled("JC"));
			IUnityContainer container = new UnityContainer();
			container.RegisterInstance(_connection);
			container.RegisterInstance<IVirtualDataFolder>(new DataFolder(_folder, CursorMode.ReadOnly, String.Empty, String.Empty));
			ServiceConfiguration.JCCostCodeService(container);
			JCCostCodeService service = container.Resolve<IJCCostCodeService>() as JCCostCodeService;
			CompanyFolder.Execute(_folder,
				"INSERT INTO JCM_MASTER__JC_COST_CONTROLS (AUTO_COMMIT, DEFAULT_JOB) VALUES (0, 'J100')",
				"INSERT INTO JCM_MASTER__JOB (JOB, DESCRIPTION) VALUES ('J100', 'Library')",
				"INSERT INTO JCM_MASTER__STANDARD_COST_CODE VALUES ('01-100', 'Site work')",
				"INSERT INTO JCM_MASTER__STANDARD_CATEGORY VALUES ('L', 'Labor')");
			return service;
		}

		[Test]
		public void CostCodeIsCreatedWithItsCategoryOnTheDefaultJob()
		{
			JCCostCodeService service = CostCodeService();
			string job = "", extra = null, costCode = "01-100";

			service.CreateCostCodeAndCategory(ref job, ref extra, ref costCode, "L", new TaskSecurityService());

			CollectionAssert.IsEmpty(service.ErrorMessages);
			Assert.AreEqual("J100", job);
			Assert.AreEqual("Site work", CompanyFolder.Query(_folder, "SELECT DESCRIPTION FROM JCM_MASTER__COST_CODE WHERE JOB = 'J100' AND PHASE = '01-100'").Rows[0][0]);
			Assert.AreEqual("Labor", CompanyFolder.Query(_folder, "SELECT DESCRIPTION FROM JCM_MASTER__CATEGORY WHERE PHASE = '01-100' AND CATEGORY = 'L'").Rows[0][0]);
			Assert.AreEqual(2, service.InformationMessages.Count);
		}

		[Test]
		public void UnknownCostCodeIsReportedAndNotAdded()
		{
			JCCostCodeService service = CostCodeService();
			string job = "J100", extra = "";
			IList<string> created = new List<string>();

			service.GetValidCostCode(ref job, ref extra, "01-100", ref created, false);
			StringAssert.Contains("not set up", service.ErrorMessages[0]);

			service.CreateCostCode(ref job, ref extra, "99-999", new TaskSecurityService());
			StringAssert.Contains("not a standard cost code", service.ErrorMessages[0]);
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COST_CODE").Rows.Count);
		}

		[Test]
		public void UserWithoutTheRightAddsNothing()
		{
			JCCostCodeService service = CostCodeService();
			CompanyFolder.Security(true);
			string job = "J100", extra = "";

			service.CreateCostCode(ref job, ref extra, "01-100", new TaskSecurityService());

			StringAssert.Contains(JCCostCodeService.AddCostCodeTask, service.ErrorMessages[0]);
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COST_CODE").Rows.Count);
		}
	}
}
