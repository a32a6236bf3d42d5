using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.JobCost;
using Sage.Data.ELNETIA.Transactional;
using Sage.MINOVIO.ApplicationAccessor;
using Sage.MINOVIO.DataConnectionProvider;
using Unity;
using VelreLor.Accounting;
using VelreLor.AccountingCore.Constants;
using VelreLor.AccountingCore.Enums;
using VelreLor.AccountingCore.Interfaces;
using VelreLor.AccountingCore.Interfaces.ServiceInterfaces;
using VelreLor.AccountingServiceConfiguration;
using VelreLor.AccountingServices.Interfaces.Service.JC;
using VelreLor.AccountingServices.Services.JC;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.AcctgInfrastructure.Transactions;
using VelreLor.API_Entitlement;
using VelreLor.DatabaseConnection.Pervasive;
using VelreLor.Tests;
using Core = VelreLor.AccountingCore.Models;

namespace VelreLor.ChgMgmtActivity_API.Tests
{
	[TestFixture]
	public class ChgMgmtActivityProcessorTests
	{
		private string _folder;
		private DataConnectionProvider _dataConnection;
		private IPervasiveConnect _pervasiveConnect;
		private PervasiveFileOpener _opener;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM" }, "INSERT INTO CTL_TS_FILE_LOCATIONS VALUES ('JCT', 1, 0, '')");
			CompanyFolder.Install("JC");
		}

		[TearDown]
		public void Close()
		{
			if (_opener != null)
			{
				_opener.ReleaseFiles();
				_dataConnection.Dispose();
				_pervasiveConnect.Dispose();
			}
		}

		[Test]
		public void AnyLicenceIsRefusedAndLeavesNoObjectInUse()
		{
			Assert.Throws<ArgumentException>(() => new ChgMgmtActivityProcessor(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
			Assert.IsNull(LicenseValidator.APIObjectInUse);
		}

		/// <summary>What ProcessChangeManagementActivity runs behind the processor's licence check, wired as it wires it.</summary>
		private ChgMgmtService ChangeManagementService()
		{
			_dataConnection = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder);
			_dataConnection.EstablishConnection();
			Assert.IsTrue(ApplicationAccessor.IsApplicationInstalled("JC"));
			_opener = new PervasiveFileOpener(true);
			_pervasiveConnect = new PervasiveConnect("ann", CompanyFolder.Password("pw"), _folder);
			UnityContainer container = new UnityContainer();
			container.RegisterInstance(_pervasiveConnect);
			container.RegisterInstance<IVirtualDataFolder>(new DataFolder(_folder, default(CursorMode), "", ""));
			container.RegisterInstance<ICurrentUserProvider>(new CurrentUserProvider { CurrentUser = "ann" });
			ServiceConfiguration.CustomDescriptionService(container);
			ServiceConfiguration.ChgMgmtService(container);
			ServiceConfiguration.JCTransactionService(container);
			Open("current.JCT", 2);
			short newJct = Open("new.JCT", 1);
			JCTGeneralSettingsRepository settings = new JCTGeneralSettingsRepository();
			settings.OpenSession(_folder, newJct);
			JCTransactionRepository transactions = new JCTransactionRepository();
			transactions.OpenSession(_folder, newJct);
			JCBatchRepository batches = new JCBatchRepository();
			batches.OpenSession(_folder, newJct);
			_opener.OpenDataFile("master.JCM", false);
			JCMasterRepository master = new JCMasterRepository();
			master.OpenSession(_folder, _opener.GetFileNumber);
			container.RegisterInstance<IJCTransactionRepository>(transactions);
			container.RegisterInstance<IJCBatchRepository>(batches);
			container.RegisterInstance<IJCMasterRepository>(master);
			ServiceConfiguration.RolesProviderService(container);
			JCTBatchService batchService = new JCTBatchService(batches, container.Resolve<IJCTransactionRepository>(), master,
				container.Resolve<Lazy<IPJMProcessingControlsRepository>>(), container.Resolve<Lazy<ICustomDescriptionService>>(),
				container.Resolve<Mobile.RolesProviderService.IRolesProviderService>());
			JCTransactionService transactionService = new JCTransactionService(new Lazy<IPervasiveConnect>(() => _pervasiveConnect), transactions, master,
				container.Resolve<IJCJobExtraRepository>(), container.Resolve<IJCJobCostCodeRepository>(), container.Resolve<IJCJobCategoryRepository>(),
				new Lazy<ICNContractItemRepository>(() => null), container.Resolve<IJCCostCodeService>(), batchService, container.Resolve<ICustomDescriptionsRepository>());
			CompanyFolder.Execute(_folder,
				"INSERT INTO JCM_MASTER__JOB (JOB, DESCRIPTION) VALUES ('J100', 'Library')",
				"INSERT INTO JCM_MASTER__STANDARD_COST_CODE VALUES ('01-100', 'Site work')",
				"INSERT INTO JCM_MASTER__STANDARD_CATEGORY VALUES ('L', 'Labor')");
			return new ChgMgmtService(batchService, transactionService, settings, new PervasiveTransactionFactory());
		}

		private short Open(string file, int fileCode)
		{
			_opener.OpenOrCreateDataFile(file, false, fileCode);
			_pervasiveConnect.SetFileNum(file.ToUpper(), _opener.GetFileNumber, 0);
			return _opener.GetFileNumber;
		}

		private static Core.ChangeManagement Document(bool post, params Core.ChgMgmtActivity[] activities)
		{
			foreach (Core.ChgMgmtActivity activity in activities)
			{
				activity.ChangeMgmtRef1 = "CO-7";
				activity.ChangeMgmtURL = "http://localhost/co/7";
			}
			return new Core.ChangeManagement { PostActivity = post, NewJCTRawName = "new", CurrentJCTRawName = "current", ChgMgmtActivities = new List<Core.ChgMgmtActivity>(activities) };
		}

		private static Core.ChgMgmtActivity Activity(string job, ChangeMgmtActType type)
		{
			return new Core.ChgMgmtActivity { Job = job, CostCode = "01-100", Category = "L", ActivityType = type, Units = 4, UnitCost = 25, Description = "Extra wall" };
		}

		[Test]
		public void DocumentIsWrittenInABatchAndPostedWithAJournal()
		{
			ChgMgmtService service = ChangeManagementService();
			Core.ChangeManagement document = Document(true, Activity("J100", ChangeMgmtActType.PendingEstimateChange), Activity("J100", ChangeMgmtActType.ApprovedEstimateChange));

			JCPostStatus status = service.ProcessChangeManagement(document, JCPostingServiceFactory.Instance);

			Assert.AreEqual(JCPostStatus.PostSuccessful, status, document.JCPostError);
			Assert.IsTrue(document.JCCostCodeCategoryAdded);
			Assert.AreEqual(2, CompanyFolder.Query(_folder, "SELECT * FROM JCT_CURRENT__TRANSACTION WHERE BATCH = '1' AND POSTED = 1 AND AMOUNT = 100").Rows.Count);
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM JCT_NEW__TRANSACTION").Rows.Count);
			Assert.AreEqual(ChgMgmtService.BatchSource, CompanyFolder.Query(_folder, "SELECT SOURCE FROM JCT_NEW__BATCH WHERE BATCH = '1'").Rows[0][0]);
			StringAssert.Contains("Batch 1", File.ReadAllText(document.JCPostJournalPath));
		}

		[Test]
		public void BadLineIsReportedWithItsNumberAndNothingIsWritten()
		{
			ChgMgmtService service = ChangeManagementService();

			JCTranException unknownJob = Assert.Throws<JCTranException>(() => service.ProcessChangeManagement(
				Document(false, Activity("J100", ChangeMgmtActType.PendingEstimateChange), Activity("J999", ChangeMgmtActType.PendingEstimateChange)), JCPostingServiceFactory.Instance));
			Assert.AreEqual(2, unknownJob.LineNumber);
			Assert.AreEqual(1, Assert.Throws<JCTranException>(() => service.ProcessChangeManagement(
				Document(false, Activity("J100", ChangeMgmtActType.ApprovedScheduleValueChange)), JCPostingServiceFactory.Instance)).LineNumber);

			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM JCT_NEW__TRANSACTION").Rows.Count);
			Assert.AreEqual(JCPostStatus.NotPosting, service.ProcessChangeManagement(Document(false, Activity("J100", ChangeMgmtActType.PendingEstimateChange)), JCPostingServiceFactory.Instance));
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM JCT_NEW__TRANSACTION").Rows.Count);
		}
	}
}
