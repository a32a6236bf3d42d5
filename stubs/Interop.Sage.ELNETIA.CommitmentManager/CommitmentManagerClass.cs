// Stand-in for the product's commitment manager COM server (interop assembly Interop.Sage.ELNETIA.CommitmentManager),
// which is not available here. It checks what is added (a commitment is new and named, an item or change order
// belongs to a commitment added or saved before, change orders are named once) and saves it in one transaction
// into the commitment records of the company data (see Interop.JCCOMBusinessLayer.CommitmentStore).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.InteropServices;
using Interop.JCCOMBusinessLayer;
using Interop.tsComUtils;
using Sage.Data.ELNETIA;

namespace Interop.Sage.ELNETIA.CommitmentManager
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1C01")]
	[ClassInterface(ClassInterfaceType.None)]
	public class CommitmentManagerClass : ICommitmentManager
	{
		private readonly List<IJCCommitment> _commitments = new List<IJCCommitment>();
		private readonly List<IJCCommitmentItem> _items = new List<IJCCommitmentItem>();
		private readonly List<ICommitmentChangeOrder> _changeOrders = new List<ICommitmentChangeOrder>();
		private readonly List<ICommitmentChangeOrderItem> _changeOrderItems = new List<ICommitmentChangeOrderItem>();
		private string _batch;
		private string _user;

		public void Initialize(string application, string batch, string source, string transactionFile)
		{
			_batch = batch;
		}

		public void Login(string userName)
		{
			_user = userName;
		}

		public void Reset()
		{
			_commitments.Clear();
			_items.Clear();
			_changeOrders.Clear();
			_changeOrderItems.Clear();
		}

		public void Add(IJCCommitment commitment, out StringCollection warnings, out StringCollection infos)
		{
			Start(out warnings, out infos);
			if (string.IsNullOrEmpty(commitment.CommitmentID))
			{
				throw new COMException("A commitment needs a commitment ID.");
			}
			if (Pending(commitment.CommitmentID) || Saved(CommitmentStore.Commitments, commitment.CommitmentID))
			{
				throw new COMException("The commitment " + commitment.CommitmentID + " already exists.");
			}
			_commitments.Add(commitment);
		}

		public void Add(IJCCommitmentItem item, out StringCollection warnings, out StringCollection infos)
		{
			Start(out warnings, out infos);
			RequireCommitment(item.CommitmentID);
			if (item.Amount == 0 && item.Units == 0 && item.UnitCost == 0)
			{
				warnings.Add("Commitment " + item.CommitmentID + " item " + item.ItemNumber + " has no amount.");
			}
			_items.Add(item);
		}

		public void Add(ICommitmentChangeOrder changeOrder, out StringCollection warnings, out StringCollection infos)
		{
			Start(out warnings, out infos);
			RequireCommitment(changeOrder.CommitmentID);
			using (tsDbConnection connection = CommitmentStore.Open())
			{
				foreach (System.Data.DataRow row in CommitmentStore.Scan(connection, CommitmentStore.ChangeOrders, changeOrder.CommitmentID).Rows)
				{
					if (Convert.ToString(row["CHANGE_ORDER_ID"]) == changeOrder.CommitmentChangeOrderID)
					{
						throw new COMException("The change order " + changeOrder.CommitmentChangeOrderID + " of commitment " + changeOrder.CommitmentID + " already exists.");
					}
				}
			}
			_changeOrders.Add(changeOrder);
		}

		public void Add(ICommitmentChangeOrderItem item, out StringCollection warnings, out StringCollection infos)
		{
			Start(out warnings, out infos);
			if (!_changeOrders.Exists(c => c.CommitmentID == item.CommitmentID && c.CommitmentChangeOrderID == item.CommitmentChangeOrderID))
			{
				throw new COMException("The change order " + item.CommitmentChangeOrderID + " of commitment " + item.CommitmentID + " was not added.");
			}
			_changeOrderItems.Add(item);
		}

		public void Save(out StringCollection warnings, out StringCollection infos)
		{
			Start(out warnings, out infos);
			if (string.IsNullOrEmpty(_user))
			{
				throw new COMException("No user is logged in to the commitment manager.");
			}
			using (tsDbConnection connection = CommitmentStore.Open())
			using (DbTransaction transaction = connection.BeginTransaction())
			{
				foreach (IJCCommitment commitment in _commitments)
				{
					CommitmentStore.Insert(connection, CommitmentStore.Commitments, Values(
						"COMMITMENT_ID", commitment.CommitmentID, "COMMITMENT_TYPE", (int)commitment.CommitmentType, "VENDOR", commitment.Vendor ?? "",
						"DESCRIPTION", commitment.Description ?? "", "DATE", commitment.Date.ToString("yyyy-MM-dd"), "COMMITTED_TO_JC", commitment.CommittedToJC ? 1 : 0,
						"CLOSED", commitment.Closed ? 1 : 0, "RETAINAGE_PERCENT", commitment.RetainagePercent, "BATCH", _batch ?? ""));
					infos.Add("Commitment " + commitment.CommitmentID + " was saved.");
				}
				foreach (IJCCommitmentItem item in _items)
				{
					CommitmentStore.Insert(connection, CommitmentStore.Items, Values(
						"COMMITMENT_ID", item.CommitmentID, "ITEM_NUMBER", item.ItemNumber, "JOB", item.Job ?? "", "EXTRA", item.Extra ?? "",
						"PHASE", item.CostCode ?? "", "CATEGORY", item.Category ?? "", "DESCRIPTION", item.Description ?? "", "UNITS", item.Units,
						"UNIT_COST", item.UnitCost, "AMOUNT", item.Amount != 0 ? item.Amount : item.Units * item.UnitCost, "RETAINAGE_PERCENT", item.RetainagePercent));
				}
				foreach (ICommitmentChangeOrder changeOrder in _changeOrders)
				{
					CommitmentStore.Insert(connection, CommitmentStore.ChangeOrders, Values(
						"COMMITMENT_ID", changeOrder.CommitmentID, "CHANGE_ORDER_ID", changeOrder.CommitmentChangeOrderID, "CHANGE_ORDER", changeOrder.ChangeOrder ?? "",
						"DESCRIPTION", changeOrder.Description ?? "", "JOB", changeOrder.Job ?? "", "EXTRA", changeOrder.Extra ?? "", "STATUS", changeOrder.Status,
						"DATE", changeOrder.Date.ToString("yyyy-MM-dd")));
					infos.Add("Change order " + changeOrder.CommitmentChangeOrderID + " of commitment " + changeOrder.CommitmentID + " was saved.");
				}
				foreach (ICommitmentChangeOrderItem item in _changeOrderItems)
				{
					CommitmentStore.Insert(connection, CommitmentStore.ChangeOrderItems, Values(
						"COMMITMENT_ID", item.CommitmentID, "CHANGE_ORDER_ID", item.CommitmentChangeOrderID, "ITEM_NUMBER", item.ItemNumber,
						"DESCRIPTION", item.Description ?? "", "UNITS", item.Units, "TAX", item.Tax, "AMOUNT", item.Amount));
				}
				transaction.Commit();
			}
			Reset();
		}

		private static void Start(out StringCollection warnings, out StringCollection infos)
		{
			warnings = new StringCollectionClass();
			infos = new StringCollectionClass();
		}

		private bool Pending(string commitmentId)
		{
			return _commitments.Exists(c => c.CommitmentID == commitmentId);
		}

		private static bool Saved(string table, string commitmentId)
		{
			using (tsDbConnection connection = CommitmentStore.Open())
			{
				return CommitmentStore.Scan(connection, table, commitmentId).Rows.Count > 0;
			}
		}

		private void RequireCommitment(string commitmentId)
		{
			if (!Pending(commitmentId) && !Saved(CommitmentStore.Commitments, commitmentId))
			{
				throw new COMException("The commitment " + commitmentId + " does not exist.");
			}
		}

		private static Hashtable Values(params object[] namesAndValues)
		{
			Hashtable values = new Hashtable();
			for (int i = 0; i < namesAndValues.Length; i += 2)
			{
				values[namesAndValues[i]] = namesAndValues[i + 1];
			}
			return values;
		}
	}
}
