/*
 * Tests JCCommittedCostCreator's rights checks, along with the checks and conversions its Add
 * methods run. SetUp makes a folder with master.JCM and section lengths, installs JC, sets the
 * committing right through CompanyFolder.Users and builds the fixture's creator. TearDown disposes
 * it and turns security off. The rights test compares that creator with one made for a user
 * lacking the right. The conversion test drives the info types straight into the commitment
 * manager's interfaces through a SuiteManager.
 */
using System;
using System.Collections.Generic;
using Interop.JCCOMBusinessLayer;
using Interop.tsGoldSuiteManager;
using Interop.tsObjectFactory;
using NUnit.Framework;
using Sage.MINOVIO.DataConnectionProvider;
using VelreLor.Accounting;
using VelreLor.Tests;

namespace VelreLor.CommittedCost_API.Tests
{
	[TestFixture]
	public class JCCommittedCostCreatorTests
	{
		private string _folder;
		private JCCommittedCostCreator _ann;

		[SetUp]
		public void MakeCompany()
		{
			_folder = CompanyFolder.Create(new[] { "MASTER.JCM" },
				"INSERT INTO CTL_TS_SECTIONS VALUES (20, 1, 10, ''), (6, 1, 10, ''), (12, 1, 3, ''), (18, 1, 6, ''), (15, 1, 3, ''), (16, 1, 10, '')");
			CompanyFolder.Install("JC");
			CompanyFolder.Users(_folder, "JC > Allow Committing of Commitments");
			_ann = Creator("ann");
		}

		[TearDown]
		public void Close()
		{
			_ann.Dispose();
			// Security is switched off after each test so the next one starts without the rights
			// set up here.
			CompanyFolder.Security(false);
		}

		/// <summary>
		/// Each creator gets its own empty message list and the user it is named for.
		/// </summary>
		private JCCommittedCostCreator Creator(string user)
		{
			return CompanyFolder.BehindLicence<JCCommittedCostCreator>("m_datafolder", _folder, "m_username", user, "m_password", CompanyFolder.Password("pw"),
				"InformationalMessages", new List<string>());
		}

		private static JCCommittedCostInfo Commitment(string id)
		{
			// A purchase order commitment with one item whose amount, 10 units at 5, matches units
			// times unit cost.
			JCCommittedCostInfo info = new JCCommittedCostInfo { CommitmentID = id, Vendor = "V1", Description = "Lumber", CommitmentType = CommitmentType.JC_PO_COMMITMENT };
			info.Items.Add(new JCCommittedCostItemInfo { Job = "J100", CostCode = "01-100", Category = "M", Units = 10, UnitCost = 5, Amount = 50, Description = "2x4" });
			return info;
		}

		[Test]
		public void AnyLicenceIsRefused()
		{
			Assert.Throws<ArgumentException>(() => new JCCommittedCostCreator(_folder, "ann", CompanyFolder.Password("pw"), "ABCDE-123-45678"));
		}

		[Test]
		public void AddsAreRefusedToAUserWithoutTheRightsAndWithoutIDs()
		{
			JCCommittedCostCreator bob = Creator("bob");

			// The user without the committing right is refused with UnauthorizedAccessException,
			// for commitments and change orders alike.
			Assert.Throws<UnauthorizedAccessException>(() => bob.AddCommittedCost(Commitment("PO-1")));
			Assert.Throws<UnauthorizedAccessException>(() => bob.AddCommittedCostChangeOrder(new JCCommittedCostChangeOrderInfo { CommitmentID = "PO-1", CommitmentChangeOrderID = "CO1" }));
			// A blank CommitmentID is refused as an ArgumentException, as is a change order with
			// no change order ID.
			Assert.Throws<ArgumentException>(() => _ann.AddCommittedCost(Commitment(" ")));
			Assert.Throws<ArgumentException>(() => _ann.AddCommittedCostChangeOrder(new JCCommittedCostChangeOrderInfo { CommitmentID = "PO-1" }));
		}

		/// <summary>
		/// The checks and conversions that AddCommittedCost and AddCommittedCostChangeOrder run on what they are given;
		/// the Adds themselves release the commitment manager's objects with Marshal.ReleaseComObject, which takes COM
		/// objects only, so they can't finish on the managed stand-ins here.
		/// </summary>
		[Test]
		public void CommitmentIsCheckedAndConvertedForTheCommitmentManager()
		{
			// The Convert methods take this suite as their object factory; its DeveloperID is set
			// through the IObjectFactory interface.
			SuiteManager suite = new SuiteManager();
			((IObjectFactory)suite).DeveloperID = "developer";
			JCCommittedCostInfo commitment = Commitment("PO-1");
			commitment.CommittedToJC = true;
			JCCommittedCostChangeOrderInfo changeOrder = new JCCommittedCostChangeOrderInfo { CommitmentID = "PO-1", CommitmentChangeOrderID = "CO1", Status = CommitmentChangeOrderStatus.JC_CCO_STATUS_APPROVED };
			changeOrder.Items.Add(new JCCommittedCostChangeOrderItemInfo { ItemNumber = 1, CostCode = "02-200", UnitCost = 3 });
			List<string> ignored = new List<string>();

			using (DataConnectionProvider caller = new DataConnectionProvider("ann", CompanyFolder.Password("pw"), _folder))
			{
				// The size and ignored-field checks below run while the caller's connection is
				// open.
				caller.EstablishConnection();
				// "PO-1234567890" has 13 characters, three over the limit of 10.
				StringAssert.Contains("CommitmentID cannot exceed 10", Assert.Throws<ArgumentException>(() => Commitment("PO-1234567890").CheckSizeLimits(new CustomDescriptionsRepository())).Message);
				commitment.Items[0].Amount = 1.234;
				// 1.234 has three decimals, one more than the two allowed for Amount; the message
				// names the item by its number.
				StringAssert.Contains("Item 1: Amount cannot have more than 2 digits", Assert.Throws<ArgumentException>(() => commitment.CheckSizeLimits(new CustomDescriptionsRepository())).Message);
				// Ignored fields are appended to the list given, which holds two entries by the
				// end.
				changeOrder.Items[0].CheckForIgnoredFields(new CustomDescriptionsRepository(), "CO1", ignored);
			}
			IJCCommitment header = commitment.ConvertToIJCCommitment(suite);
			// The item number is passed in, so the converted item reads 3 whatever its position;
			// the amount 1.234 refused by the size check still converts unchanged.
			IJCCommitmentItem item = commitment.Items[0].ConvertToIJCCommitmentItem(suite, "PO-1", 3);

			Assert.AreEqual("PO-1 V1 Lumber True", string.Join(" ", header.CommitmentID, header.Vendor, header.Description, header.CommittedToJC));
			Assert.AreEqual("PO-1 3 J100 01-100 M 10 5 1.234", string.Join(" ", item.CommitmentID, item.ItemNumber, item.Job, item.CostCode, item.Category, item.Units, item.UnitCost, item.Amount));
			Assert.AreEqual(5, changeOrder.ConvertToICommitmentChangeOrder(suite).Status);
			Assert.AreEqual(2, ignored.Count);
		}
	}
}
