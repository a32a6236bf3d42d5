using System;
using System.Data;
using System.IO;
using Interop.JCCOMBusinessLayer;
using Interop.Sage.ELNETIA.CommitmentManager;
using Interop.tsComUtils;
using Interop.tsDataConnection;
using Interop.tsGoldDataConnection;
using Interop.tsGoldSuiteManager;
using Interop.tsObjectFactory;
using NUnit.Framework;
using Sage.Business.ELNETIA;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.DataConnectionProvider;
using Sage.Security.Cryptography;
using VelreLor.Accounting;
using VelreLor.AcctgInfrastructure.Services;
using VelreLor.API_Entitlement;
using VelreLor.Tests;

namespace VelreLor.CommittedCost_API.Tests
{
	[TestFixture]
	public class JCCommittedCostCreatorTests
	{
		private const string Commit = "JC > Allow Committing of Commitments";
		private string _folder;
		private DataConnectionProvider _connection;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM" },
				"INSERT INTO CTL_TS_SECTIONS VALUES (20, 1, 10, ''), (6, 1, 10, ''), (12, 1, 3, ''), (18, 1, 6, ''), (15, 1, 3, ''), (16, 1, 10, '')",
				"CREATE TABLE SEC_USERS (USER_ID TEXT PRIMARY KEY COLLATE NOCASE, PASSWORD_HASH TEXT, DISABLED INTEGER NOT NULL DEFAULT 0, PASSWORD_EXPIRES TEXT)",
				"CREATE TABLE SEC_USER_ROLES (USER_ID TEXT COLLATE NOCASE, ROLE_ID TEXT)",
				"CREATE TABLE SEC_ACTIVITIES (ACTIVITY_ID TEXT PRIMARY KEY, ACTIVITY_NAME TEXT COLLATE NOCASE, DESCRIPTION TEXT, DISPLAY_NAME TEXT)",
				"CREATE TABLE SEC_ROLE_ACTIVITIES (ROLE_ID TEXT, ACTIVITY_ID TEXT)",
				"INSERT INTO SEC_USERS (USER_ID, PASSWORD_HASH) VALUES ('ann', '" + Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw") + "'), ('bob', '" + Hasher.ComputeHash(Hasher.HashFunction.SHA1, "pw") + "')",
				"INSERT INTO SEC_USER_ROLES VALUES ('ann', 'R1')",
				"INSERT INTO SEC_ACTIVITIES (ACTIVITY_ID, ACTIVITY_NAME) VALUES ('A1', '" + Commit + "')",
				"INSERT INTO SEC_ROLE_ACTIVITIES VALUES ('R1', 'A1')");
			File.WriteAllText(Path.Combine(_folder, "TS.CTL"), "<ControlFile CompanyName=\"Test Company\"/>");
			CompanyFolder.Install("JC");
			CompanyFolder.Security(true);
		}

		[TearDown]
		public void Close()
		{
			if (_connection != null)
			{
				_connection.Dispose();
			}
			CompanyFolder.Security(false);
		}

		[Test]
		public void AnyLicenceIsRefusedAndLeavesNoObjectInUse()
		{
			Assert.Throws<ArgumentException>(() => new JCCommittedCostCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
			Assert.IsNull(LicenseValidator.APIObjectInUse);
		}

		/// <summary>The commitment manager as JCCommittedCostCreator's GetCommitmentManager makes it.</summary>
		private static ICommitmentManager CommitmentManager(ELNETIASession session, out IGoldSuiteManager suite)
		{
			PervasiveFileOpener opener = new PervasiveFileOpener(true);
			opener.OpenDataFile("master.JCM", false);
			string batch;
			using (JCMasterRepository master = new JCMasterRepository())
			{
				master.OpenSession(session.CompanyDataFolder, opener.GetFileNumber);
				batch = master.IncrementAndReturnLastBatch();
			}
			suite = new SuiteManager();
			((IObjectFactory)suite).DeveloperID = "developer";
			IDataConnection connection = (IDataConnection)((IObjectFactory)suite.FactoryManager).CreateObjectEx(typeof(DataConnectionClass).GUID, typeof(IDataConnection).GUID);
			connection.Connect(session.CompanyDataFolder);
			suite.DataConnection = connection;
			suite.InitializeSecurity();
			((IConnectionActivate)connection).Activate();
			ICommitmentManager manager = (ICommitmentManager)((IObjectFactory)suite.FactoryManager).CreateObjectEx(typeof(CommitmentManagerClass).GUID, typeof(ICommitmentManager).GUID);
			manager.Initialize("JC", batch, "JCCommittedCost API", "new.JCT");
			manager.Login(session.UserName);
			opener.ReleaseFiles();
			return manager;
		}

		/// <summary>AddCommittedCost's steps: commitment PO-1 with one item, committed when the Job Cost controls say so.</summary>
		private IJCCommitment SaveCommitment(ICommitmentManager manager, IGoldSuiteManager suite, out StringCollection infos)
		{
			JCCommittedCostInfo info = new JCCommittedCostInfo { CommitmentID = "PO-1", Vendor = "V1", Description = "Lumber", CommitmentType = CommitmentType.JC_PO_COMMITMENT };
			info.Items.Add(new JCCommittedCostItemInfo { Job = "J100", CostCode = "01-100", Category = "M", Units = 10, UnitCost = 5, Amount = 50, Description = "2x4" });
			info.CheckSizeLimits(new CustomDescriptionsRepository());

			IJCCommitment commitment = info.ConvertToIJCCommitment(suite);
			PervasiveFileOpener opener = new PervasiveFileOpener(true);
			opener.OpenDataFile("master.JCM", false);
			using (JCMasterRepository master = new JCMasterRepository())
			{
				master.OpenSession(_folder, opener.GetFileNumber);
				if (!commitment.CommittedToJC && master.GetJobCostControls().AutoCommit)
				{
					commitment.CommittedToJC = true;
				}
			}
			StringCollection warnings;
			manager.Reset();
			manager.Add(commitment, out warnings, out infos);
			manager.Add(info.Items[0].ConvertToIJCCommitmentItem(suite, "PO-1", 1), out warnings, out infos);
			manager.Save(out warnings, out infos);
			return commitment;
		}

		[Test]
		public void CommittedCostWithItemsIsAddedByAUserWithTheRight()
		{
			_connection = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder);
			_connection.EstablishConnection();
			Assert.IsTrue(new TaskSecurityService().AccessAllowed(Commit));
			IGoldSuiteManager suite;
			ICommitmentManager manager = CommitmentManager(ELNETIASessionFactory.GetELNETIASession(), out suite);
			CompanyFolder.Execute(_folder, "UPDATE JCM_MASTER__JC_COST_CONTROLS SET AUTO_COMMIT = 1");
			StringCollection warnings, infos;
			IJCCommitment commitment = SaveCommitment(manager, suite, out infos);

			DataTable saved = CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COMMITMENT");
			Assert.AreEqual("PO-1", saved.Rows[0]["COMMITMENT_ID"]);
			Assert.AreEqual("1", saved.Rows[0]["BATCH"]);
			Assert.AreEqual(1, Convert.ToInt32(saved.Rows[0]["COMMITTED_TO_JC"]));
			Assert.AreEqual(50.0, Convert.ToDouble(CompanyFolder.Query(_folder, "SELECT AMOUNT FROM JCM_MASTER__COMMITMENT_ITEM WHERE ITEM_NUMBER = 1").Rows[0][0]));
			Assert.AreEqual(1, infos.Count);
			Assert.Throws<System.Runtime.InteropServices.COMException>(() => manager.Add(commitment, out warnings, out infos));
		}

		[Test]
		public void ChangeOrderIsAddedToTheSavedCommitment()
		{
			_connection = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder);
			_connection.EstablishConnection();
			IGoldSuiteManager suite;
			ICommitmentManager manager = CommitmentManager(ELNETIASessionFactory.GetELNETIASession(), out suite);
			StringCollection warnings, infos;
			SaveCommitment(manager, suite, out infos);
			JCCommittedCostChangeOrderInfo changeOrder = new JCCommittedCostChangeOrderInfo { CommitmentID = "PO-1", CommitmentChangeOrderID = "CO1", Description = "More lumber" };
			changeOrder.Items.Add(new JCCommittedCostChangeOrderItemInfo { ItemNumber = 1, Units = 2, Amount = 10, CostCode = "02-200" });
			changeOrder.Items.Add(new JCCommittedCostChangeOrderItemInfo { ItemNumber = 2, Job = "J100", CostCode = "01-100", Category = "M", Units = 1, Amount = 30 });
			changeOrder.CheckSizeLimits(new CustomDescriptionsRepository());

			// AddCommittedCostChangeOrder's steps: the saved commitment's items, then the change order, new items and change-order items.
			IJCCommitment saved = (IJCCommitment)((IObjectFactory)suite.FactoryManager).CreateObjectEx(typeof(JCCommitmentClass).GUID, typeof(IJCCommitment).GUID);
			IPairCollection keys = new PairCollection();
			keys.Add(new Pair { Name = "CommitmentID", Value = "PO-1" });
			saved.Load(keys);
			Interop.tsMiddleLayerBusiness.BeginEndResult begin;
			Interop.tsMiddleLayerBusiness.IPersistentObjectIterator items = ((Interop.tsMiddleLayerBusiness.IPersistentObjectSet)saved.GetItemContainerInMemory()).Begin(out begin);
			Assert.AreEqual(1, ((IJCCommitmentItem)items.Object).ItemNumber);
			Assert.IsFalse(items.Next());
			System.Collections.Generic.List<string> ignored = new System.Collections.Generic.List<string>();
			changeOrder.Items[0].CheckForIgnoredFields(new CustomDescriptionsRepository(), "CO1", ignored);
			manager.Reset();
			manager.Add(changeOrder.ConvertToICommitmentChangeOrder(suite), out warnings, out infos);
			manager.Add(changeOrder.Items[1].ConvertToIJCCommitmentItem(suite, "PO-1"), out warnings, out infos);
			foreach (JCCommittedCostChangeOrderItemInfo item in changeOrder.Items)
			{
				manager.Add(item.ConvertToICommitmentChangeOrderItem(suite, "PO-1", "CO1"), out warnings, out infos);
			}
			manager.Save(out warnings, out infos);

			Assert.AreEqual(1, ignored.Count);
			Assert.AreEqual(1, CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COMMITMENT_CHANGE_ORDER WHERE CHANGE_ORDER_ID = 'CO1' AND STATUS = 1").Rows.Count);
			Assert.AreEqual(2, CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COMMITMENT_CO_ITEM").Rows.Count);
			Assert.AreEqual(2, CompanyFolder.Query(_folder, "SELECT * FROM JCM_MASTER__COMMITMENT_ITEM").Rows.Count);
			Assert.Throws<System.Runtime.InteropServices.COMException>(() => manager.Add(changeOrder.ConvertToICommitmentChangeOrder(suite), out warnings, out infos));
		}

		[Test]
		public void UserWithoutAnyRightIsRefused()
		{
			_connection = new DataConnectionProvider("bob", CompanyFolder.Password("pw"), _folder);
			_connection.EstablishConnection();
			TaskSecurityService security = new TaskSecurityService();

			Assert.IsFalse(security.AccessAllowed("JC > Import > Commitments") || security.AccessAllowed(Commit) || security.AccessAllowed("JC > Allow Approval of Commitments Change Orders"));
			Assert.Throws<System.Security.SecurityException>(() => new DataConnectionProvider("bob", CompanyFolder.Password("wrong"), _folder).EstablishConnection());
		}

		[Test]
		public void OversizeCommitmentFieldIsRefused()
		{
			_connection = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder);
			_connection.EstablishConnection();
			JCCommittedCostInfo info = new JCCommittedCostInfo { CommitmentID = "PO-1234567890" };

			StringAssert.Contains("CommitmentID cannot exceed 10", Assert.Throws<ArgumentException>(() => info.CheckSizeLimits(new CustomDescriptionsRepository())).Message);
		}
	}
}
