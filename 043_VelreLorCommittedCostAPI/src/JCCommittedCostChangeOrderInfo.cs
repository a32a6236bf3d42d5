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
	/// Change order information of a commitment change order.  Includes the info for the
	/// "header" of the change order as well as some "detail" lines.
	/// </summary>
	public class JCCommittedCostChangeOrderInfo
	{
		/// <summary>
		/// Starts with an empty item list and status not issued, so a caller that sets only header
		/// fields still converts to a change order with a defined status.
		/// </summary>
		public JCCommittedCostChangeOrderInfo()
		{
			Items = new List<JCCommittedCostChangeOrderItemInfo>();
			Status = CommitmentChangeOrderStatus.JC_CCO_STATUS_NOT_ISSUED;

			// Set to defaults up-front
			VerbalNoticeReceived = true;
			// Both notice flags default to true; a caller must clear them explicitly to send false
			// to the change order object.
			WrittenNoticeReceived = true;
		}

		/// <summary>
		/// A public field rather than a property, so callers may replace the list; CheckSizeLimits
		/// enumerates it directly and would throw if it were set to null.
		/// </summary>
		public List<JCCommittedCostChangeOrderItemInfo> Items;

		//-----------------------------------  Properties  ------------------------------------

		#region Header of order info

		/// <summary>identity of the commitment to which these line items should be added</summary>
		public string CommitmentID { get; set; }

		/// <summary>CommitmentChangeOrderID of the change order that these items belong to</summary>
		public string CommitmentChangeOrderID { get; set; }

		/// <summary>Description of change order</summary>
		public string Description { get; set; }

     	/// <summary>Date of change order.</summary>
     	public DateTime? Date { get; set; }

		/// <summary>Job to which these change order items should be added to.  May be empty if
		/// not job-specific</summary>
		public string Job { get; set; }

		/// <summary>Extra to which these change order items should be added to.  May be empty if
		/// not extra-specific</summary>
		public string Extra { get; set; }

		/// <summary>Separate change order field that you can use for your own purposes</summary>
		public string ChangeOrder { get; set; }

		/// <summary>Type of change order</summary>
		public string Type { get; set; }

		/// <summary>Whether verbal notice of change received from contractor</summary>
		public Boolean VerbalNoticeReceived { get; set; }

		/// <summary>Individual that notified of change verbally</summary>
		public string VerbalNoticeReceivedFrom { get; set; }

		/// <summary>When verbal notice of change was received</summary>
		public DateTime? VerbalNoticeReceivedDate { get; set; }

		/// <summary>Whether written notice of change order received from contractor</summary>
		public Boolean WrittenNoticeReceived { get; set; }

		/// <summary>Individual that notified of change in writing</summary>
		public string WrittenNoticeReceivedFrom { get; set; }

		/// <summary>When written notice of change order was received</summary>
		public DateTime? WrittenNoticeReceivedDate { get; set; }

		/// <summary>Person who prepared this change order</summary>
		public string PreparedBy { get; set; }

		/// <summary>The contractor's quoted amount for this change order</summary>
		public double QuoteAmount { get; set; }

		/// <summary>Status of change order</summary>
		public CommitmentChangeOrderStatus Status { get; set; }

		/// <summary>What work and budget are covered by this change order</summary>
		public string ScopeOfWork { get; set; }

		#endregion

		//------------------------------------  Methods  -------------------------------------

		/// <summary>
		/// Check the lengths of string fields according to Cost dictionary.  If string is too long,
		/// add a ValueWithKey error message to a list for the Background Processing Results file.
		/// </summary>
		/// <param name="custDescRep"></param>
		public void CheckSizeLimits(CustomDescriptionsRepository custDescRep)
		{
			// The key text prefixes every size error so the results file shows which change order
			// failed, e.g. the custom label for "CommitmentCO" followed by " 42".
			string keyAndValue = custDescRep.ReplaceCustomDescriptions("CommitmentCO")
				+ " " + this.CommitmentChangeOrderID;

			// The ID is limited to 5 characters, so an ID such as "123456" is reported rather than
			// truncated.
			JCCommittedCostCreator.ValidateStringField(keyAndValue, "CommitmentChangeOrderID", this.CommitmentChangeOrderID, 5);
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "Description", Description, 30);
		   // Job and Extra widths come from the dictionary at run time instead of constants, so
		   // they follow the company's configured field sizes.
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "Job", Job, custDescRep.GetFieldWidth(16, 0)); // i.e. custDescRep.Job
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "Extra", Extra, custDescRep.GetFieldWidth(15, 0)); // i.e. custDescRep.Extra
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "ChangeOrder", ChangeOrder, 99);
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "Type", Type, 15);
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "VerbalNoticeReceivedFrom", VerbalNoticeReceivedFrom, 30);
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "WrittenNoticeReceivedFrom", WrittenNoticeReceivedFrom, 30);
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "PreparedBy", PreparedBy, 30);
		   JCCommittedCostCreator.ValidateStringField(keyAndValue, "ScopeOfWork", ScopeOfWork, 300);

			// Each item is checked under this change order's ID, so item messages carry the same
			// key plus their item number.
			foreach (JCCommittedCostChangeOrderItemInfo CCOItem in Items)
				CCOItem.CheckSizeLimits(custDescRep, this.CommitmentChangeOrderID);
		}

		/// <summary>
		/// Convert from JCCommittedCostChangeOrderInfo to ICommitmentChangeOrder object.
		/// </summary>
		/// <param name="goldSuite"></param>
		/// <returns></returns>
		public ICommitmentChangeOrder ConvertToICommitmentChangeOrder(IGoldSuiteManager goldSuite)
		{
			// The COM object is built through the Gold Suite factory from the class and interface
			// GUIDs instead of with new, so it is created within that manager's context.
			Guid clsid = typeof(CommitmentChangeOrderClass).GUID;
			Guid intf = typeof(ICommitmentChangeOrder).GUID;
			ICommitmentChangeOrder changeOrderObj = (ICommitmentChangeOrder)
				((IObjectFactory)goldSuite.FactoryManager).CreateObjectEx(clsid, intf);

			changeOrderObj.CommitmentChangeOrderID = this.CommitmentChangeOrderID;
			changeOrderObj.CommitmentID = this.CommitmentID;
			changeOrderObj.Description = Description;

			// Nullable dates are copied only when set, leaving the COM object's own default in
			// place otherwise.
			if (Date != null)
				changeOrderObj.Date = Date.Value;

			changeOrderObj.Job = Job;
			changeOrderObj.Extra = Extra;
			changeOrderObj.ChangeOrder = ChangeOrder;
			changeOrderObj.Type = Type;
			changeOrderObj.VerbalNoticeReceived = VerbalNoticeReceived;
		   changeOrderObj.VerbalNoticeReceivedFrom = VerbalNoticeReceivedFrom;

		   if (VerbalNoticeReceivedDate != null)
            changeOrderObj.DateVerbalNoticeReceived = VerbalNoticeReceivedDate.Value;

		   changeOrderObj.WrittenNoticeReceived = WrittenNoticeReceived;
		   changeOrderObj.WrittenNoticeReceivedFrom = WrittenNoticeReceivedFrom;

		    
		   if (WrittenNoticeReceivedDate !=  null)
            changeOrderObj.DateWrittenNoticeReceived = WrittenNoticeReceivedDate.Value;

		   changeOrderObj.PreparedBy = PreparedBy;
			changeOrderObj.QuoteAmount = QuoteAmount;
			// Only the six listed statuses are copied; any other enum value leaves the COM
			// object's Status at whatever value it already had.
			switch (Status)
			{
				case CommitmentChangeOrderStatus.JC_CCO_STATUS_NOT_ISSUED:
					changeOrderObj.Status = (int)CommitmentChangeOrderStatus.JC_CCO_STATUS_NOT_ISSUED;
					break;
				case CommitmentChangeOrderStatus.JC_CCO_STATUS_DENIED:
					changeOrderObj.Status = (int)CommitmentChangeOrderStatus.JC_CCO_STATUS_DENIED;
					break;
				case CommitmentChangeOrderStatus.JC_CCO_STATUS_NA1:
					changeOrderObj.Status = (int)CommitmentChangeOrderStatus.JC_CCO_STATUS_NA1;
					break;
				case CommitmentChangeOrderStatus.JC_CCO_STATUS_NA2:
					changeOrderObj.Status = (int)CommitmentChangeOrderStatus.JC_CCO_STATUS_NA2;
					break;
				case CommitmentChangeOrderStatus.JC_CCO_STATUS_APPROVED:
					changeOrderObj.Status = (int)CommitmentChangeOrderStatus.JC_CCO_STATUS_APPROVED;
					break;
				case CommitmentChangeOrderStatus.JC_CCO_STATUS_PENDING:
					changeOrderObj.Status = (int)CommitmentChangeOrderStatus.JC_CCO_STATUS_PENDING;
					break;
			}

		   changeOrderObj.ScopeOfWork = ScopeOfWork;
			return changeOrderObj;
		}
	}
}
