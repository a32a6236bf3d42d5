using System;
using System.Collections.Generic;
using System.IO;
using NUnit.Framework;
using Sage.Business.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;
using Unity;
using VelreLor.AccountingCore.Entities;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces;
using VelreLor.AccountingCore.Interfaces.Repository_Interfaces.CM;
using VelreLor.AccountingCore.Models;
using VelreLor.AccountingServices.Interfaces.Service.CM;
using VelreLor.AccountingServices.Services.CM;
using VelreLor.AccountingServices.Services.Common;
using VelreLor.AcctgInfrastructure.Repositories;
using VelreLor.API_Entitlement;
using VelreLor.CashManagement_API.Entities;
using VelreLor.CashManagement_API.Services;
using VelreLor.CMTransactionService;
using VelreLor.DatabaseConnection.Pervasive;
using VelreLor.Tests;

namespace VelreLor.CashManagement_API.Tests
{
	[TestFixture]
	public class CashManagementAPITests
	{
		private string _folder;
		private DataConnectionProvider _connection;
		private PervasiveFileOpener _opener;
		private TSCMComObjectService _tscm;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.CMM" });
			CompanyFolder.Install("CM");
		}

		[TearDown]
		public void Close()
		{
			if (_tscm != null)
			{
				_tscm.ReleaseResources();
				_tscm.FreeTSCMComObjects();
				_tscm = null;
			}
			if (_opener != null)
			{
				_opener.ReleaseFiles();
				_connection.Dispose();
				_opener = null;
			}
		}

		[Test]
		public void AnyLicenceIsRefusedAndLeavesNoObjectInUse()
		{
			Assert.Throws<ArgumentException>(() => new CashManagementAPI(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
			Assert.IsNull(LicenseValidator.APIObjectInUse);
		}

		/// <summary>CashManagementAPI's Initialize, OpenCMT and GetServiceInjectionContainer, as Process joins them behind the licence check.</summary>
		private UnityContainer Container()
		{
			Close();
			_connection = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder);
			_connection.EstablishConnection();
			_opener = new PervasiveFileOpener(true);
			_opener.OpenDataFile("master.CMM", false);
			short cmm = _opener.GetFileNumber;
			_opener.OpenOrCreateDataFile("register.CMT", false, 1);
			Assert.AreEqual(PervasiveFileOpenerStatus.Success, _opener.ValidateFileType("register.CMT", 1));
			PervasiveConnect pc = new PervasiveConnect { dataFolder = _folder };
			pc.SetFileNum("MASTER.CMM", cmm);
			pc.SetFileNum("REGISTER.CMT", (int)_opener.GetFileNumber);

			UnityContainer container = new UnityContainer();
			container.RegisterInstance<IPervasiveConnect>(pc);
			CMMBankAccountRepository banks = new CMMBankAccountRepository();
			banks.OpenSession(pc.dataFolder, pc.GetFileNum("MASTER.CMM"));
			CMMSettingsRepository settings = new CMMSettingsRepository();
			settings.OpenSession(pc.dataFolder, pc.GetFileNum("MASTER.CMM"));
			CMPendingDepositRepository pending = new CMPendingDepositRepository();
			pending.OpenSession(pc.dataFolder, pc.GetFileNum("MASTER.CMM"));
			CMTCashDetailRepository details = new CMTCashDetailRepository();
			details.OpenSession(pc.dataFolder, pc.GetFileNum("REGISTER.CMT"));
			CMTBatchRepository batches = new CMTBatchRepository();
			batches.OpenSession(pc.dataFolder, pc.GetFileNum("REGISTER.CMT"));
			CMTGeneralRepository general = new CMTGeneralRepository();
			general.OpenSession(pc.dataFolder, pc.GetFileNum("REGISTER.CMT"));
			container.RegisterInstance<ICMMBankAccountRepository>(banks);
			container.RegisterInstance<ICMMSettingsRepository>(settings);
			container.RegisterInstance<ICMMPendingDepositService>(new CMMPendingDepositService(pending));
			container.RegisterInstance<ICMTCashDetailService>(new CMTCashDetailService(details));
			container.RegisterInstance<ICMTTransactionService>(new CMTTransactionService(new CMTTransactionRepository()));
			container.RegisterInstance<ICMTBatchService>(new CMTBatchService(batches));
			container.RegisterInstance<ICMTLastRunService>(new CMTLastRunService(general));
			container.RegisterInstance<ICMMSettingsService>(new CMMSettingsService(settings));
			container.RegisterInstance<ICMBankAccountService>(new CMBankAccountService(banks, settings));
			container.RegisterType<IGlobalSettingsRepository, GlobalSettingsRepository>();
			CompanyFolder.Execute(_folder,
				"INSERT OR IGNORE INTO CMM_MASTER__BANK_ACCOUNT (BANK_ACCOUNT, DESCRIPTION, GL_CASH_ACCOUNT) VALUES ('B1', 'First Bank', '1010')",
				"INSERT OR IGNORE INTO CMM_MASTER__BANK_ACCOUNT (BANK_ACCOUNT, DESCRIPTION, GL_CASH_ACCOUNT, VALID_RM) VALUES ('B2', 'Payroll', '1020', 0)");
			return container;
		}

		/// <summary>What Process does with the entries after its checks, as it does it.</summary>
		private CMCashActivityModel Process(UnityContainer container, string batch, string cashAccount)
		{
			CMEntry entry = new CMEntry { BankAccountID = "B1", Description = "Rent" };
			entry.CashEntryDetails.Add(new CMEntryDetail { GLCashAccount = cashAccount, Amount = 150.25, PaymentID = 7 });
			CMCashActivityModel model = Converters.ConvertToCore_CashMgmt(new List<CMEntry> { entry });
			model.Batch = batch;
			model.AppOfOrigin = CMClientApplication.RM;
			new CMCashActivityCreatorService(container).ProcessCMActivity(model, false);

			_tscm = new TSCMComObjectService(new TSCMTransactionService());
			_tscm.ReserveResources("register", "");
			container.RegisterType<ICMMPendingDepositService, CMMPendingDepositServiceCom>();
			container.RegisterType<ICMTCashDetailService, CMTCashDetailServiceCom>();
			container.RegisterType<ICMTLastRunService, CMTLastRunServiceCom>();
			container.RegisterInstance<ITSCMComObjectService>(_tscm);
			container.RegisterType<ICMTTransactionService, CMTTransactionServiceCom>();
			container.RegisterType<ICMTBatchService, CMTBatchServiceCom>();
			CMBankAccountService bankService = new CMBankAccountService(container.Resolve<ICMMBankAccountRepository>(), container.Resolve<ICMMSettingsRepository>());
			container.RegisterInstance<ICMBankAccountService>(new TSCMBankAccountService(_tscm.GetTransactionService(), bankService));
			Assert.AreEqual(CMTransactionProcessStatus.ProcessedSuccessfully, new CMCashActivityCreatorService(container).ProcessCMActivity(model, true));
			return model;
		}

		[Test]
		public void OneEntryDepositIsMadeWithItsRecap()
		{
			UnityContainer container = Container();

			CMCashActivityModel model = Process(container, "B-1", "1010");

			CMResponse response = Converters.ConvertToAPI_CashMgmt(model, new List<InformationalMessage>());
			string recap = new AutoJournalService(container).GetFilePathName("CM", "CM Create Entries", "txt");
			Assert.IsTrue(_tscm.GenerateRecap(recap));
			StringAssert.Contains("B-1", File.ReadAllText(recap));
			Assert.AreEqual(1, response.InformationalMessages.Count);
			Assert.AreEqual(150.25, Convert.ToDouble(CompanyFolder.Query(_folder, "SELECT AMOUNT FROM CMT_REGISTER__TRANSACTION WHERE DEPOSIT_ID = 'B-1'").Rows[0][0]));
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM CMT_REGISTER__CASH_DETAIL WHERE CASH_ACCOUNT = '1010' AND TASK = 29").Rows.Count);
			Assert.AreEqual(0, CompanyFolder.Query(_folder, "SELECT * FROM CMM_MASTER__PENDING_DEPOSIT").Rows.Count);
		}

		[Test]
		public void ExistingBatchAndForeignCashAccountAreRefused()
		{
			UnityContainer container = Container();
			Process(container, "B-1", "1010");

			Assert.That(() => Process(Container(), "B-1", "1010"), Throws.Exception.With.Message.Contains("already exists"));
			Assert.That(() => Process(Container(), "B-2", "2000"), Throws.Exception.With.Message.Contains("not the cash account"));
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM CMT_REGISTER__TRANSACTION").Rows.Count);
		}

		[Test]
		public void BanksOfMasterCMMAreListedWithTheirGLCashAccount()
		{
			ICMBankAccountService banks = Container().Resolve<ICMBankAccountService>();

			List<string> rm = new List<string>();
			foreach (CMBankList bank in banks.GetAllList())
			{
				if (bank.ValidRMBankAccount)
				{
					rm.Add(bank.BankAccount);
				}
			}
			CollectionAssert.AreEqual(new[] { "B1" }, rm);
			Assert.AreEqual(Tuple.Create("1010", true), banks.GetGLCashAccount("B1", CMClientApplication.RM));
			Assert.Throws<ArgumentException>(() => banks.GetGLCashAccount("B9", CMClientApplication.RM));
		}
	}
}
