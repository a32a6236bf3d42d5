// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: a commitment, read from the company data through CommitmentStore.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Interop.tsComUtils;

namespace Interop.JCCOMBusinessLayer
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1B01")]
	[ClassInterface(ClassInterfaceType.None)]
	public class JCCommitmentClass : IJCCommitment
	{
		private List<IJCCommitmentItem> _items = new List<IJCCommitmentItem>();

		public DateTime ActualCompletionDate { get; set; }
		public DateTime ActualStartDate { get; set; }
		public string AutomobileCompany { get; set; }
		public DateTime AutomobileEffDate { get; set; }
		public DateTime AutomobileExpDate { get; set; }
		public int AutomobileLimit { get; set; }
		public bool AutomobileOverride { get; set; }
		public string AutomobilePolice { get; set; }
		public DateTime AutomobileRecDate { get; set; }
		public bool AutomobileReceived { get; set; }
		public string AutomobileReceivedBy { get; set; }
		public bool AutomobileRequired { get; set; }
		public bool Closed { get; set; }
		public string CommitmentID { get; set; }
		public CommitmentTypeEnum CommitmentType { get; set; }
		public bool CommittedToJC { get; set; }
		public string CompanyVerbalApprobal { get; set; }
		public bool ContractIssued { get; set; }
		public string ContractIssuedBy { get; set; }
		public string ContractSignedBy { get; set; }
		public DateTime ContractSignedDate { get; set; }
		public DateTime ContractToBeIssuedDate { get; set; }
		public string Custom1InsuranceCompany { get; set; }
		public DateTime Custom1InsuranceEffDate { get; set; }
		public DateTime Custom1InsuranceExpDate { get; set; }
		public int Custom1InsuranceLimit { get; set; }
		public bool Custom1InsuranceOverride { get; set; }
		public string Custom1InsurancePolicy { get; set; }
		public DateTime Custom1InsuranceRecDate { get; set; }
		public bool Custom1InsuranceReceived { get; set; }
		public string Custom1InsuranceReceivedBy { get; set; }
		public bool Custom1InsuranceRequired { get; set; }
		public string Custom2InsuranceCompany { get; set; }
		public DateTime Custom2InsuranceEffDate { get; set; }
		public DateTime Custom2InsuranceExpDate { get; set; }
		public int Custom2InsuranceLimit { get; set; }
		public bool Custom2InsuranceOverride { get; set; }
		public string Custom2InsurancePolicy { get; set; }
		public DateTime Custom2InsuranceRecDate { get; set; }
		public bool Custom2InsuranceReceived { get; set; }
		public string Custom2InsuranceReceivedBy { get; set; }
		public bool Custom2InsuranceRequired { get; set; }
		public DateTime Date { get; set; }
		public DateTime DeliveryDate { get; set; }
		public string Description { get; set; }
		public string FreeOnBoard { get; set; }
		public string GeneralLiabilityCompany { get; set; }
		public DateTime GeneralLiabilityEffDate { get; set; }
		public DateTime GeneralLiabilityExpDate { get; set; }
		public int GeneralLiabilityLimit { get; set; }
		public bool GeneralLiabilityOverride { get; set; }
		public string GeneralLiabilityPolicy { get; set; }
		public DateTime GeneralLiabilityRecDate { get; set; }
		public bool GeneralLiabilityReceived { get; set; }
		public string GeneralLiabilityReceivedBy { get; set; }
		public bool GeneralLiabilityRequired { get; set; }
		public bool MasterComplianceApproval { get; set; }
		public string MiscAlpha5 { get; set; }
		public bool MiscCheck1 { get; set; }
		public DateTime MiscCheck1Date { get; set; }
		public bool MiscCheck2 { get; set; }
		public DateTime MiscCheck2Date { get; set; }
		public bool MiscCheck3 { get; set; }
		public DateTime MiscCheck3Date { get; set; }
		public bool MiscCheck4 { get; set; }
		public DateTime MiscCheck4Date { get; set; }
		public DateTime MiscDate2 { get; set; }
		public DateTime MiscDate3 { get; set; }
		public string OrderedBy { get; set; }
		public double PaymentBondAmount { get; set; }
		public string PaymentBondContact { get; set; }
		public DateTime PaymentBondDueDate { get; set; }
		public string PaymentBondPhone { get; set; }
		public bool PaymentBondReceived { get; set; }
		public bool PaymentBondRequired { get; set; }
		public string PaymentBondSurety { get; set; }
		public double PerformanceBondAmount { get; set; }
		public string PerformanceBondContact { get; set; }
		public DateTime PerformanceBondDueDate { get; set; }
		public string PerformanceBondPhone { get; set; }
		public bool PerformanceBondReceived { get; set; }
		public bool PerformanceBondRequired { get; set; }
		public string PerformanceBondSurety { get; set; }
		public bool Printed { get; set; }
		public double RetainagePercent { get; set; }
		public DateTime ScheduledCompletionDate { get; set; }
		public DateTime ScheduledStartDate { get; set; }
		public string ScopeOfWork { get; set; }
		public string ShipToAddress1 { get; set; }
		public string ShipToAddress2 { get; set; }
		public string ShipToCity { get; set; }
		public string ShipToState { get; set; }
		public string ShipToZip { get; set; }
		public string ShipVia { get; set; }
		public DateTime SignedContractDueDate { get; set; }
		public bool SignedContractReceived { get; set; }
		public DateTime StartupNotificationDate { get; set; }
		public string Terms { get; set; }
		public string ToAddress1 { get; set; }
		public string ToAddress2 { get; set; }
		public string ToCity { get; set; }
		public string ToState { get; set; }
		public string ToZip { get; set; }
		public string UmbrellaCompany { get; set; }
		public DateTime UmbrellaEffDate { get; set; }
		public DateTime UmbrellaExpDate { get; set; }
		public int UmbrellaLimit { get; set; }
		public bool UmbrellaOverride { get; set; }
		public string UmbrellaPolicy { get; set; }
		public DateTime UmbrellaRecDate { get; set; }
		public bool UmbrellaReceived { get; set; }
		public string UmbrellaReceivedBy { get; set; }
		public bool UmbrellaRequired { get; set; }
		public string Vendor { get; set; }
		public string VendorApprovalSignedBy { get; set; }
		public DateTime VendorApprovalSignedDate { get; set; }
		public DateTime VendorVerbalAppDueDate { get; set; }
		public string VendorVerbalApproval { get; set; }
		public bool VendorVerbalApprovalRec { get; set; }
		public string WorkersCompCompany { get; set; }
		public DateTime WorkersCompEffDate { get; set; }
		public DateTime WorkersCompExpDate { get; set; }
		public int WorkersCompLimit { get; set; }
		public bool WorkersCompOverride { get; set; }
		public string WorkersCompPolicy { get; set; }
		public DateTime WorkersCompRecDate { get; set; }
		public bool WorkersCompReceived { get; set; }
		public string WorkersCompReceivedBy { get; set; }
		public bool WorkersCompRequired { get; set; }

		public void New()
		{
			foreach (System.Reflection.PropertyInfo property in typeof(IJCCommitment).GetProperties())
			{
				property.SetValue(this, property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null, null);
			}
			_items = new List<IJCCommitmentItem>();
		}

		public void Load(IPairCollection keys)
		{
			New();
			foreach (Pair key in keys)
			{
				if (key.Name == "CommitmentID")
				{
					CommitmentID = Convert.ToString(key.Value);
				}
			}
			_items = CommitmentStore.Load(this);
		}

		public object GetItemContainerInMemory()
		{
			return new JCCommitmentItemMemoryContainer(_items);
		}
	}
}
