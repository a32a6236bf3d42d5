using System;
using System.Collections.Generic;
using VelreLor.Accounting;
using Interop.JCCOMBusinessLayer;
using Interop.Sage.ELNETIA.CommitmentManager;
using Interop.tsGoldSuiteManager;
using Interop.tsObjectFactory;

namespace VelreLor.CommittedCost_API
{
	/// <summary>
	/// Original commitment line items and change order details lines share a lot of fields; 
	/// the CCO details are a subset of the original commitment items.
	/// 
	/// This class is the CommitmentChangeOrderItem equivalent of JCCommittedCostItemInfo.
	/// 
	/// </summary>
	public class JCCommittedCostChangeOrderItemInfo
	{
		/// <summary>item number within the change order</summary>
		public short ItemNumber { get; set; }

		/// <summary>Job to which the item belongs, may be empty if no job</summary>
		public string Job { get; set; }

		/// <summary>Job's extra to which this item belongs, may be empty if no extra</summary>
		public string Extra { get; set; }

		/// <summary>Code for cost of this item -- Labor, Materials, Subcontract, Miscellaneous</summary>
		public string CostCode { get; set; }

		/// <summary>Cost category of this item, e.g. "Excavation"</summary>
		public string Category { get; set; }

		/// <summary>number of units of work described by this item</summary>
		public double Units { get; set; }

		/// <summary>tax amount in reporting currency for this item</summary>
		public double Tax { get; set; }

		/// <summary>amount in reporting currency for this item</summary>
		public double Amount { get; set; }

		/// <summary>description of this item, e.g. "Work on foundation"</summary>
		public string Description { get; set; }

		/// <summary>A tax group code that is active and attached to a tax authority
		/// in the account's country.  See the Tax Groups front-end program for defined
		/// codes.</summary>
		public string TaxGroup { get; set; }

		/// <summary>Unit cost in item currency</summary>
		public double UnitCost { get; set; }

		/// <summary>Item unit of measure or description, example: C Y (yards)</summary>
		public string UnitDescription { get; set; }

		/// <summary>Contractor's quoted amount for this line item</summary>
		public double QuoteAmount { get; set; }

		//------------------------------------  Constructor  -------------------------------------
		public JCCommittedCostChangeOrderItemInfo()
		{
		}

		//------------------------------------  Methods  -------------------------------------

		/// <summary>
		/// Check the lengths of string fields according to Cost dictionary.  If string is too long,
		/// add a ValueWithKey error message to a list for the Background Processing Results file.
		/// </summary>
		/// <param name="custDescRep"></param>
		public void CheckSizeLimits(CustomDescriptionsRepository custDescRep, string commitmentChangeOrderID)
		{
			// Item keys add the item number after the change order ID, e.g. the label, then " 42
			// Item 3", so each error points to a single line.
			string keyId = custDescRep.ReplaceCustomDescriptions("CommitmentCO") 
				+ " " + commitmentChangeOrderID + " Item " + this.ItemNumber;

			// Item numbers must fall between 1 and 99999 with no decimals, even though the short
			// type alone would allow up to 32767 and negatives.
			JCCommittedCostCreator.ValidateDoubleField(keyId, "ItemNumber", ItemNumber, 9.99999e+4, 1, 0);
			// Units and UnitCost allow four decimal places and Amount allows two, matching the
			// ranges passed for each field.
			JCCommittedCostCreator.ValidateDoubleField(keyId, "Units", Units, 99999999.9999, -99999999.9999, 4);
			JCCommittedCostCreator.ValidateDoubleField(keyId, "Amount", Amount, 999999999.9900, -999999999.9900, 2);

			JCCommittedCostCreator.ValidateStringField(keyId, "Description", Description, 30);
			// Category and CostCode widths are also looked up in the dictionary at run time, like
			// Job and Extra.
			JCCommittedCostCreator.ValidateStringField(keyId, "Category", Category, custDescRep.GetFieldWidth(12, 0)); // i.e. custDescRep.Category
			JCCommittedCostCreator.ValidateStringField(keyId, "CostCode", CostCode, custDescRep.GetFieldWidth(18, 0));  // i.e. custDescRep.CostCode
			JCCommittedCostCreator.ValidateStringField(keyId, "Extra", Extra, custDescRep.GetFieldWidth(15, 0)); // i.e. custDescRep.Extra
			JCCommittedCostCreator.ValidateStringField(keyId, "Job", Job, custDescRep.GetFieldWidth(16, 0)); // i.e. custDescRep.Job

			JCCommittedCostCreator.ValidateDoubleField(keyId, "UnitCost", UnitCost, 99999999.9999, -99999999.9999, 4);
			JCCommittedCostCreator.ValidateStringField(keyId, "UnitDescription", UnitDescription, 6);
		}

 
		/// <summary>
		/// Add message to the infoList for each of the following conditions if the value for the
		/// field is not null or empty or non-zero:
		/// 1. If Category is not null or empty, add message to results list.
		/// 2. If CostCode is not null or empty, add message to results list.
		/// 3. If Extra is not null or empty, add message to results list.
		/// 4. If Job is not null or empty, add message to results list.
		/// 5. If Unit Cost is non-zero, add message to results list.
		/// 6. If Unit Description is not null or empty, add message to the results list.
		/// </summary>
		/// <param name="commitmentChangeOrderID"></param>
		/// <param name="infoList"></param>
		public void CheckForIgnoredFields(CustomDescriptionsRepository custDescRep, string commitmentChangeOrderID, List<string> infoList)
		{
			// Uses the same key format as CheckSizeLimits, so info messages and size errors for
			// one item line up in the results.
			string keyId = custDescRep.ReplaceCustomDescriptions("CommitmentCO") + " " + commitmentChangeOrderID + " Item " + this.ItemNumber;

			// These fields describe an existing commitment item and cannot be changed through a
			// change order; any value supplied is reported as ignored instead of failing the item.
			if (!String.IsNullOrEmpty(Category)) infoList.Add(keyId + ": cannot change the Category of an existing item, value ignored.");
			if (!String.IsNullOrEmpty(CostCode)) infoList.Add(keyId + ": cannot change the CostCode of an existing item, value ignored.");
			if (!String.IsNullOrEmpty(Extra)) infoList.Add(keyId + ": cannot change the Extra of an existing item, value ignored.");
			if (!String.IsNullOrEmpty(Job)) infoList.Add(keyId + ": cannot change the Job of an existing item, value ignored.");
			// For UnitCost, only a nonzero value counts as supplied, because a double has no empty
			// state.
			if (UnitCost != 0) infoList.Add(keyId + ": cannot change the UnitCost of an existing item, value ignored.");
			if (!String.IsNullOrEmpty(UnitDescription)) infoList.Add(keyId + ": cannot change the UnitDescription of an existing item, value ignored.");
		}

		/// <summary>
		/// Converts this structure of type JCCommittedCostChangeOrderItemInfo to an Interop object of type
		/// IJCCommitmentItem, with zero amount and units.
		/// </summary>
		/// <param name="goldSuite"></param>
		/// <returns></returns>
		public IJCCommitmentItem ConvertToIJCCommitmentItem(IGoldSuiteManager goldSuite, string commitmentId)
		{
			Guid clsid = typeof(JCCommitmentItemClass).GUID;
			Guid intf = typeof(IJCCommitmentItem).GUID;
			IJCCommitmentItem itemObj = (IJCCommitmentItem)
					((IObjectFactory)goldSuite.FactoryManager).CreateObjectEx(clsid, intf);

			// New is called before any field is set, so the object starts as a new record rather
			// than editing an existing one.
			itemObj.New();
			itemObj.CommitmentID = commitmentId;
			// Amount and Units are forced to zero on the base commitment item; the actual
			// quantities travel only on the change order item.
			itemObj.Amount = 0.0;
			itemObj.Category = this.Category;
			itemObj.CostCode = this.CostCode;
			itemObj.Description = this.Description;
			itemObj.Extra = this.Extra;
			itemObj.ItemNumber = this.ItemNumber;
			itemObj.Job = this.Job;
			itemObj.TaxGroup = this.TaxGroup;
			itemObj.UnitCost = this.UnitCost;
			itemObj.UnitDescription = this.UnitDescription;
			itemObj.Units = 0;
			return itemObj;
		}

		/// <summary>
		/// Convert to an ICommitmentChangeOrderItem object.
		/// </summary>
		/// <param name="goldSuite"></param>
		/// <param name="commitmentId"></param>
		/// <param name="commitmentChangeOrderID"></param>
		/// <returns></returns>
		public ICommitmentChangeOrderItem ConvertToICommitmentChangeOrderItem(IGoldSuiteManager goldSuite, string commitmentId, string commitmentChangeOrderID)
		{
			// The change order item keeps only key fields, units, tax, amount and description;
			// Category, CostCode, Job, Extra and unit fields are never copied here.
			Guid clsid = typeof(CommitmentChangeOrderItemClass).GUID;
			Guid intf = typeof(ICommitmentChangeOrderItem).GUID;
			ICommitmentChangeOrderItem itemObj = (ICommitmentChangeOrderItem)
					((IObjectFactory)goldSuite.FactoryManager).CreateObjectEx(clsid, intf);
			// The commitment and change order IDs come from the caller, not from this item, so the
			// item must be converted under its parent change order.
			itemObj.CommitmentID = commitmentId;
			itemObj.CommitmentChangeOrderID = commitmentChangeOrderID;
			itemObj.ItemNumber = this.ItemNumber;
			itemObj.Units = this.Units;
			itemObj.Tax = this.Tax;
			itemObj.Amount = this.Amount;
			itemObj.Description = this.Description;
			return itemObj;
		}
	}
}
