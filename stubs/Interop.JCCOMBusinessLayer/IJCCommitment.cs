// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: a commitment, with the members its callers use.
using System.Runtime.InteropServices;
using System;
using Interop.tsComUtils;

namespace Interop.JCCOMBusinessLayer
{
	[Guid("6E2D8C31-5A4B-4F1E-9C3D-2B7A8E0F1B11")]
	public interface IJCCommitment
	{
		DateTime ActualCompletionDate { get; set; }
		DateTime ActualStartDate { get; set; }
		string AutomobileCompany { get; set; }
		DateTime AutomobileEffDate { get; set; }
		DateTime AutomobileExpDate { get; set; }
		int AutomobileLimit { get; set; }
		bool AutomobileOverride { get; set; }
		string AutomobilePolice { get; set; }
		DateTime AutomobileRecDate { get; set; }
		bool AutomobileReceived { get; set; }
		string AutomobileReceivedBy { get; set; }
		bool AutomobileRequired { get; set; }
		bool Closed { get; set; }
		string CommitmentID { get; set; }
		CommitmentTypeEnum CommitmentType { get; set; }
		bool CommittedToJC { get; set; }
		string CompanyVerbalApprobal { get; set; }
		bool ContractIssued { get; set; }
		string ContractIssuedBy { get; set; }
		string ContractSignedBy { get; set; }
		DateTime ContractSignedDate { get; set; }
		DateTime ContractToBeIssuedDate { get; set; }
		string Custom1InsuranceCompany { get; set; }
		DateTime Custom1InsuranceEffDate { get; set; }
		DateTime Custom1InsuranceExpDate { get; set; }
		int Custom1InsuranceLimit { get; set; }
		bool Custom1InsuranceOverride { get; set; }
		string Custom1InsurancePolicy { get; set; }
		DateTime Custom1InsuranceRecDate { get; set; }
		bool Custom1InsuranceReceived { get; set; }
		string Custom1InsuranceReceivedBy { get; set; }
		bool Custom1InsuranceRequired { get; set; }
		string Custom2InsuranceCompany { get; set; }
		DateTime Custom2InsuranceEffDate { get; set; }
		DateTime Custom2InsuranceExpDate { get; set; }
		int Custom2InsuranceLimit { get; set; }
		bool Custom2InsuranceOverride { get; set; }
		string Custom2InsurancePolicy { get; set; }
		DateTime Custom2InsuranceRecDate { get; set; }
		bool Custom2InsuranceReceived { get; set; }
		string Custom2InsuranceReceivedBy { get; set; }
		bool Custom2InsuranceRequired { get; set; }
		DateTime Date { get; set; }
		DateTime DeliveryDate { get; set; }
		string Description { get; set; }
		string FreeOnBoard { get; set; }
		string GeneralLiabilityCompany { get; set; }
		DateTime GeneralLiabilityEffDate { get; set; }
		DateTime GeneralLiabilityExpDate { get; set; }
		int GeneralLiabilityLimit { get; set; }
		bool GeneralLiabilityOverride { get; set; }
		string GeneralLiabilityPolicy { get; set; }
		DateTime GeneralLiabilityRecDate { get; set; }
		bool GeneralLiabilityReceived { get; set; }
		string GeneralLiabilityReceivedBy { get; set; }
		bool GeneralLiabilityRequired { get; set; }
		bool MasterComplianceApproval { get; set; }
		string MiscAlpha5 { get; set; }
		bool MiscCheck1 { get; set; }
		DateTime MiscCheck1Date { get; set; }
		bool MiscCheck2 { get; set; }
		DateTime MiscCheck2Date { get; set; }
		bool MiscCheck3 { get; set; }
		DateTime MiscCheck3Date { get; set; }
		bool MiscCheck4 { get; set; }
		DateTime MiscCheck4Date { get; set; }
		DateTime MiscDate2 { get; set; }
		DateTime MiscDate3 { get; set; }
		string OrderedBy { get; set; }
		double PaymentBondAmount { get; set; }
		string PaymentBondContact { get; set; }
		DateTime PaymentBondDueDate { get; set; }
		string PaymentBondPhone { get; set; }
		bool PaymentBondReceived { get; set; }
		bool PaymentBondRequired { get; set; }
		string PaymentBondSurety { get; set; }
		double PerformanceBondAmount { get; set; }
		string PerformanceBondContact { get; set; }
		DateTime PerformanceBondDueDate { get; set; }
		string PerformanceBondPhone { get; set; }
		bool PerformanceBondReceived { get; set; }
		bool PerformanceBondRequired { get; set; }
		string PerformanceBondSurety { get; set; }
		bool Printed { get; set; }
		double RetainagePercent { get; set; }
		DateTime ScheduledCompletionDate { get; set; }
		DateTime ScheduledStartDate { get; set; }
		string ScopeOfWork { get; set; }
		string ShipToAddress1 { get; set; }
		string ShipToAddress2 { get; set; }
		string ShipToCity { get; set; }
		string ShipToState { get; set; }
		string ShipToZip { get; set; }
		string ShipVia { get; set; }
		DateTime SignedContractDueDate { get; set; }
		bool SignedContractReceived { get; set; }
		DateTime StartupNotificationDate { get; set; }
		string Terms { get; set; }
		string ToAddress1 { get; set; }
		string ToAddress2 { get; set; }
		string ToCity { get; set; }
		string ToState { get; set; }
		string ToZip { get; set; }
		string UmbrellaCompany { get; set; }
		DateTime UmbrellaEffDate { get; set; }
		DateTime UmbrellaExpDate { get; set; }
		int UmbrellaLimit { get; set; }
		bool UmbrellaOverride { get; set; }
		string UmbrellaPolicy { get; set; }
		DateTime UmbrellaRecDate { get; set; }
		bool UmbrellaReceived { get; set; }
		string UmbrellaReceivedBy { get; set; }
		bool UmbrellaRequired { get; set; }
		string Vendor { get; set; }
		string VendorApprovalSignedBy { get; set; }
		DateTime VendorApprovalSignedDate { get; set; }
		DateTime VendorVerbalAppDueDate { get; set; }
		string VendorVerbalApproval { get; set; }
		bool VendorVerbalApprovalRec { get; set; }
		string WorkersCompCompany { get; set; }
		DateTime WorkersCompEffDate { get; set; }
		DateTime WorkersCompExpDate { get; set; }
		int WorkersCompLimit { get; set; }
		bool WorkersCompOverride { get; set; }
		string WorkersCompPolicy { get; set; }
		DateTime WorkersCompRecDate { get; set; }
		bool WorkersCompReceived { get; set; }
		string WorkersCompReceivedBy { get; set; }
		bool WorkersCompRequired { get; set; }

		/// <summary>Starts a new commitment: every field cleared.</summary>
		void New();

		/// <summary>Reads the saved commitment that the pairs name (CommitmentID), with its items.</summary>
		void Load(IPairCollection keys);

		/// <summary>The commitment's items as loaded: an IJCCommitmentItemMemoryContainer.</summary>
		object GetItemContainerInMemory();
	}
}
