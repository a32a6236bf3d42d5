/*
 * Holds one commitment header and its line items. It checks the header's field lengths and numeric
 * ranges against fixed or repository-supplied limits, and it copies the header into a COM
 * commitment object made by the suite's object factory. CheckSizeLimits builds a label from the
 * repository's custom description and the CommitmentID. It passes every listed header field to
 * JCCommittedCostCreator's validators, then gives each item in Items a 1-based line number and the
 * same CommitmentID. ConvertToIJCCommitment is separate: it creates the COM object, calls New on
 * it, then assigns header values one by one and does not copy Items. Neither method calls the
 * other, so a caller who wants checked values must call CheckSizeLimits before converting.
 */
using System;
using System.Collections.Generic;
using VelreLor.Accounting;


namespace VelreLor.CommittedCost_API
{

    /// <summary>
    /// Plain data carrier: every member is a public auto-property except Items, which is a public
    /// field. Setting a value does not check it, so values can be set in any order and are examined
    /// only when CheckSizeLimits runs.
    /// </summary>
    public class JCCommittedCostInfo
    {
        public JCCommittedCostInfo()
        {
            // Items starts as an empty list so CheckSizeLimits can iterate it without a null
            // check. Because it is a public field, a caller that assigns null to it makes that
            // foreach throw NullReferenceException.
            Items = new List<JCCommittedCostItemInfo>();
        }

        #region Properties
        public List<JCCommittedCostItemInfo> Items;
        /// <summary>
        /// A null date means the value was not supplied. ConvertToIJCCommitment writes a date to
        /// the COM object only when it has a value, so a null here leaves that property as it was
        /// after New.
        /// </summary>
        public DateTime? ActualCompletionDate { get; set; }
        public DateTime? ActualStartDate { get; set; }
        public string AutomobileCompany { get; set; }
        public DateTime? AutomobileEffDate { get; set; }
        public DateTime? AutomobileExpDate { get; set; }
        /// <summary>
        /// The insurance limits are plain ints and are copied without checks. CheckSizeLimits
        /// checks the company and policy strings of each coverage block but passes none of the
        /// limits to a validator.
        /// </summary>
        public int AutomobileLimit { get; set; }
        public bool AutomobileOverride { get; set; }
        public string AutomobilePolicy { get; set; }
        public DateTime? AutomobileRecDate { get; set; }
        public bool AutomobileReceived { get; set; }
        public string AutomobileReceivedBy { get; set; }
        public bool AutomobileRequired { get; set; }
        public bool Closed { get; set; }
        public string CommitmentID { get; set; }
        public bool CommittedToJC { get; set; }
        public string CompanyVerbalApproval { get; set; }
        public bool ContractIssued { get; set; }
        public string ContractIssuedBy { get; set; }
        public string ContractSignedBy { get; set; }
        public DateTime? ContractSignedDate { get; set; }
        public DateTime? ContractToBeIssuedDate { get; set; }
        public string Custom1InsuranceCompany { get; set; }
        public DateTime? Custom1InsuranceEffDate { get; set; }
        public DateTime? Custom1InsuranceExpDate { get; set; }
        public int Custom1InsuranceLimit { get; set; }
        public bool Custom1InsuranceOverride { get; set; }
        public string Custom1InsurancePolicy { get; set; }
        public DateTime? Custom1InsuranceRecDate { get; set; }
        public bool Custom1InsuranceReceived { get; set; }
        public string Custom1InsuranceReceivedBy { get; set; }
        public bool Custom1InsuranceRequired { get; set; }
        public string Custom2InsuranceCompany { get; set; }
        public DateTime? Custom2InsuranceEffDate { get; set; }
        public DateTime? Custom2InsuranceExpDate { get; set; }
        public int Custom2InsuranceLimit { get; set; }
        public bool Custom2InsuranceOverride { get; set; }
        public string Custom2InsurancePolicy { get; set; }
        public DateTime? Custom2InsuranceRecDate { get; set; }
        public bool Custom2InsuranceReceived { get; set; }
        public string Custom2InsuranceReceivedBy { get; set; }
        public bool Custom2InsuranceRequired { get; set; }
        /// <summary>
        /// Date follows the same nullable rule as every other date here: null is skipped during
        /// conversion rather than written.
        /// </summary>
        public DateTime? Date { get; set; }
        public string Description { get; set; }
        public string GeneralLiabilityCompany { get; set; }
        public DateTime? GeneralLiabilityEffDate { get; set; }
        public DateTime? GeneralLiabilityExpDate { get; set; }
        public int GeneralLiabilityLimit { get; set; }
        public bool GeneralLiabilityOverride { get; set; }
        public string GeneralLiabilityPolicy { get; set; }
        public DateTime? GeneralLiabilityRecDate { get; set; }
        public bool GeneralLiabilityReceived { get; set; }
        public string GeneralLiabilityReceivedBy { get; set; }
        public bool GeneralLiabilityRequired { get; set; }
        public bool MasterComplianceApproval { get; set; }
        /// <summary>
        /// Each MiscCheck flag has its own nullable date. Conversion always writes the flag but
        /// writes the date only when it is set, so a flag can reach the COM object as true with no
        /// date of its own.
        /// </summary>
        public bool MiscCheck1 { get; set; }
        public DateTime? MiscCheck1Date { get; set; }
        public bool MiscCheck2 { get; set; }
        public DateTime? MiscCheck2Date { get; set; }
        public bool MiscCheck3 { get; set; }
        public DateTime? MiscCheck3Date { get; set; }
        public bool MiscCheck4 { get; set; }
        public DateTime? MiscCheck4Date { get; set; }
        /// <summary>
        /// The two bond amounts and RetainagePercent are the only numeric members that
        /// CheckSizeLimits passes to ValidateDoubleField.
        /// </summary>
        public double PaymentBondAmount { get; set; }
        public string PaymentBondContact { get; set; }
        public DateTime? PaymentBondDueDate { get; set; }
        public string PaymentBondPhone { get; set; }
        public bool PaymentBondReceived { get; set; }
        public bool PaymentBondRequired { get; set; }
        public string PaymentBondSurety { get; set; }
        public double PerformanceBondAmount { get; set; }
        public string PerformanceBondContact { get; set; }
        public DateTime? PerformanceBondDueDate { get; set; }
        public string PerformanceBondPhone { get; set; }
        public bool PerformanceBondReceived { get; set; }
        public bool PerformanceBondRequired { get; set; }
        public string PerformanceBondSurety { get; set; }
        public bool Printed { get; set; }
        public double RetainagePercent { get; set; }
        public DateTime? ScheduledCompletionDate { get; set; }
        public DateTime? ScheduledStartDate { get; set; }
        public string ScopeOfWork { get; set; }
        public DateTime? SignedContractDueDate { get; set; }
        public bool SignedContractReceived { get; set; }
        public DateTime? StartupNotificationDate { get; set; }
        public string UmbrellaCompany { get; set; }
        public DateTime? UmbrellaEffDate { get; set; }
        public DateTime? UmbrellaExpDate { get; set; }
        public int UmbrellaLimit { get; set; }
        public bool UmbrellaOverride { get; set; }
        public string UmbrellaPolicy { get; set; }
        public DateTime? UmbrellaRecDate { get; set; }
        public bool UmbrellaReceived { get; set; }
        public string UmbrellaReceivedBy { get; set; }
        public bool UmbrellaRequired { get; set; }
        public string Vendor { get; set; }
        public string VendorApprovalSignedBy { get; set; }
        public DateTime? VendorApprovalSignedDate { get; set; }
        public DateTime? VendorVerbalAppDueDate { get; set; }
        public string VendorVerbalApproval { get; set; }
        public bool VendorVerbalApprovalRec { get; set; }
        public string WorkersCompCompany { get; set; }
        public DateTime? WorkersCompEffDate { get; set; }
        public DateTime? WorkersCompExpDate { get; set; }
        public int WorkersCompLimit { get; set; }
        public bool WorkersCompOverride { get; set; }
        public string WorkersCompPolicy { get; set; }
        public DateTime? WorkersCompRecDate { get; set; }
        public bool WorkersCompReceived { get; set; }
        public string WorkersCompReceivedBy { get; set; }
        public bool WorkersCompRequired { get; set; }
        #endregion
        #region PropertiesAdded1530308
        /// <summary>
        /// Members in this region take part in both validation and conversion. CommitmentType
        /// decides which interop enum value ConvertToIJCCommitment writes, and only its two JC_
        /// values are mapped.
        /// </summary>
        public CommitmentType CommitmentType { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public string FreeOnBoard { get; set; }
        public string MiscAlpha5 { get; set; }
        public DateTime? MiscDate2 { get; set; }
        public DateTime? MiscDate3 { get; set; }
        public string OrderedBy { get; set; }
        public string ShipToAddress1 { get; set; }
        public string ShipToAddress2 { get; set; }
        public string ShipToCity { get; set; }
        public string ShipToState { get; set; }
        public string ShipToZip { get; set; }
        public string ShipVia { get; set; }
        public string Terms { get; set; }
        public string ToAddress1 { get; set; }
        public string ToAddress2 { get; set; }
        public string ToCity { get; set; }
        public string ToState { get; set; }
        public string ToZip { get; set; }
        #endregion

        //make sure the fields in the header fall within the limits
        //also make sure that the items fall in the limits
        public void CheckSizeLimits(CustomDescriptionsRepository custDescRep)
        {
            // This label starts every validation call below. For example, if the repository turns
            // "Commitment" into "Subcontract" and CommitmentID is "C-17", the label is
            // "Subcontract C-17". A null CommitmentID concatenates as an empty string, giving
            // "Subcontract " with a trailing space.
            string objectLabel = custDescRep.ReplaceCustomDescriptions("Commitment") + " " + CommitmentID;
            // Each string check passes the label, the field's name as text, its current value and
            // a maximum width. Most widths are literals, such as 30 for company names and 25 for
            // policy numbers.
            JCCommittedCostCreator.ValidateStringField(objectLabel, "AutomobileCompany", AutomobileCompany, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "AutomobilePolicy", AutomobilePolicy, (short)25);
            // CommitmentID's width comes from the repository through GetFieldWidth rather than
            // from a literal, so its limit follows whatever the repository reports.
            JCCommittedCostCreator.ValidateStringField(objectLabel, "CommitmentID", CommitmentID, custDescRep.GetFieldWidth(20, 0));
            JCCommittedCostCreator.ValidateStringField(objectLabel, "CompanyVerbalApproval", CompanyVerbalApproval, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ContractIssuedBy", ContractIssuedBy, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ContractSignedBy", ContractSignedBy, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "Custom1InsuranceCompany", Custom1InsuranceCompany, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "Custom1InsurancePolicy", Custom1InsurancePolicy, (short)25);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "Custom2InsuranceCompany", Custom2InsuranceCompany, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "Custom2InsurancePolicy", Custom2InsurancePolicy, (short)25);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "Description", Description, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "FreeOnBoard", FreeOnBoard, (short)15);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "GeneralLiabilityCompany", GeneralLiabilityCompany, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "GeneralLiabilityPolicy", GeneralLiabilityPolicy, (short)25);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "MiscAlpha5", MiscAlpha5, (short)15);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "OrderedBy", OrderedBy, (short)15);
            // Each numeric check passes an upper bound, 0, and a final argument equal to the
            // number of decimal places in the bound. Here 9999999.99 has two decimal places, so 2
            // is passed.
            JCCommittedCostCreator.ValidateDoubleField(objectLabel, "PaymentBondAmount", PaymentBondAmount, 9999999.99, 0, 2);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "PaymentBondContact", PaymentBondContact, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "PaymentBondPhone", PaymentBondPhone, (short)15);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "PaymentBondSurety", PaymentBondSurety, (short)30);
            JCCommittedCostCreator.ValidateDoubleField(objectLabel, "PerformanceBondAmount", PerformanceBondAmount, 9999999.99, 0, 2);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "PerformanceBondContact", PerformanceBondContact, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "PerformanceBondPhone", PerformanceBondPhone, (short)15);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "PerformanceBondSurety", PerformanceBondSurety, (short)30);
            // Same pattern with three decimal places: the bound is 99.999 and the final argument
            // is 3.
            JCCommittedCostCreator.ValidateDoubleField(objectLabel, "RetainagePercent", RetainagePercent, 99.999, 0, 3);
            // ScopeOfWork allows 1000 characters, far more than any other header string checked
            // here.
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ScopeOfWork", ScopeOfWork, 1000);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ShipToAddress1", ShipToAddress1, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ShipToAddress2", ShipToAddress2, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ShipToCity", ShipToCity, (short)15);
            // Both the ship-to and the To address allow 4 characters for state and 10 for zip.
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ShipToState", ShipToState, (short)4);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ShipToZip", ShipToZip, (short)10);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ShipVia", ShipVia, (short)15);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "Terms", Terms, (short)15);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ToAddress1", ToAddress1, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ToAddress2", ToAddress2, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ToCity", ToCity, (short)15);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ToState", ToState, (short)4);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "ToZip", ToZip, (short)10);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "UmbrellaCompany", UmbrellaCompany, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "UmbrellaPolicy", UmbrellaPolicy, (short)25);
            // Vendor, like CommitmentID, gets its width from GetFieldWidth instead of a literal.
            JCCommittedCostCreator.ValidateStringField(objectLabel, "Vendor", Vendor, custDescRep.GetFieldWidth(6, 0));
            JCCommittedCostCreator.ValidateStringField(objectLabel, "VendorApprovalSignedBy", VendorApprovalSignedBy, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "VendorVerbalApproval", VendorVerbalApproval, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "WorkersCompCompany", WorkersCompCompany, (short)30);
            JCCommittedCostCreator.ValidateStringField(objectLabel, "WorkersCompPolicy", WorkersCompPolicy, (short)25);
            short lineNum = 1;
            // Adding items to or removing items from the list while this loop runs makes the List
            // enumerator throw InvalidOperationException.
            foreach (JCCommittedCostItemInfo ci in Items)
            {
                // Each item gets the same repository, this header's CommitmentID and its line
                // number, so its checks use the same field widths and are tied to this commitment.
                ci.CheckSizeLimits(custDescRep, CommitmentID, lineNum++);
            }
        }

        /// <summary>
        /// Builds the COM commitment and returns it; nothing in this method stores it. Only header
        /// values are written; items and any validation are left to the caller.
        /// </summary>
        public Interop.JCCOMBusinessLayer.IJCCommitment ConvertToIJCCommitment(Interop.tsGoldSuiteManager.IGoldSuiteManager goldSuite)
        {
            // typeof(...).GUID reads the COM identifiers of the interop class and the interface.
            // Both are passed to CreateObjectEx: the class to create and the interface to return.
            Guid CCostClass = typeof(Interop.JCCOMBusinessLayer.JCCommitmentClass).GUID;
            Guid CCostClass1 = typeof(Interop.JCCOMBusinessLayer.IJCCommitment).GUID;

            // FactoryManager is cast through object to IObjectFactory, which makes the conversion
            // a runtime cast the compiler does not have to prove. If the object lacks that
            // interface, the cast throws InvalidCastException. The created object is then cast to
            // IJCCommitment.
            Interop.JCCOMBusinessLayer.IJCCommitment cCost = (Interop.JCCOMBusinessLayer.IJCCommitment)((Interop.tsObjectFactory.IObjectFactory)(object)goldSuite.FactoryManager).CreateObjectEx(CCostClass, CCostClass1);

            // New runs first, and every assignment below follows it. Fields whose source is a null
            // date, and the commitment type when it is not one of the two mapped values, keep
            // whatever value the object holds after New.
            cCost.New();
            // Each nullable date is guarded because casting a null DateTime? to DateTime throws
            // InvalidOperationException. With the guard, a missing date is simply not written.
            if (ActualCompletionDate != null)
                cCost.ActualCompletionDate = (DateTime)ActualCompletionDate;
            if (ActualStartDate != null)
                cCost.ActualStartDate = (DateTime)ActualStartDate;
            // Strings are written without a null check, so a null here goes straight to the COM
            // property.
            cCost.AutomobileCompany = AutomobileCompany;
            if (AutomobileEffDate != null)
                cCost.AutomobileEffDate = (DateTime)AutomobileEffDate;
            if (AutomobileExpDate != null)
                cCost.AutomobileExpDate = (DateTime)AutomobileExpDate;
            // Limits and flags are value types and are always copied, so an unset int arrives as 0
            // and an unset bool as false.
            cCost.AutomobileLimit = AutomobileLimit;
            cCost.AutomobileOverride = AutomobileOverride;
            // The interop member is named AutomobilePolice; it receives AutomobilePolicy.
            cCost.AutomobilePolice = AutomobilePolicy;
            if (AutomobileRecDate != null)
                cCost.AutomobileRecDate = (DateTime)AutomobileRecDate;
            cCost.AutomobileReceived = AutomobileReceived;
            cCost.AutomobileReceivedBy = AutomobileReceivedBy;
            cCost.AutomobileRequired = AutomobileRequired;
            cCost.Closed = Closed;
            cCost.CommitmentID = CommitmentID;
            // Maps the local CommitmentType to the interop enum: JC_SUB_COMMITMENT becomes
            // eSubContract and JC_PO_COMMITMENT becomes ePurchaseOrder. There is no default
            // branch, so any other value leaves cCost.CommitmentType as New left it.
            switch (CommitmentType)
            {
                case CommitmentType.JC_SUB_COMMITMENT:
                    cCost.CommitmentType = Interop.JCCOMBusinessLayer.CommitmentTypeEnum.eSubContract;
                    break;
                case CommitmentType.JC_PO_COMMITMENT:
                    cCost.CommitmentType = Interop.JCCOMBusinessLayer.CommitmentTypeEnum.ePurchaseOrder;
                    break;
            }
            cCost.CommittedToJC = CommittedToJC;
            // The interop member is spelled CompanyVerbalApprobal; it is the target for
            // CompanyVerbalApproval.
            cCost.CompanyVerbalApprobal = CompanyVerbalApproval;
            cCost.ContractIssued = ContractIssued;
            cCost.ContractIssuedBy = ContractIssuedBy;
            cCost.ContractSignedBy = ContractSignedBy;
            if (ContractSignedDate != null)
                cCost.ContractSignedDate = (DateTime)ContractSignedDate;
            if (ContractToBeIssuedDate != null)
                cCost.ContractToBeIssuedDate = (DateTime)ContractToBeIssuedDate;
            cCost.Custom1InsuranceCompany = Custom1InsuranceCompany;
            if (Custom1InsuranceEffDate != null)
                cCost.Custom1InsuranceEffDate = (DateTime)Custom1InsuranceEffDate;
            if (Custom1InsuranceExpDate != null)
                cCost.Custom1InsuranceExpDate = (DateTime)Custom1InsuranceExpDate;
            cCost.Custom1InsuranceLimit = Custom1InsuranceLimit;
            cCost.Custom1InsuranceOverride = Custom1InsuranceOverride;
            cCost.Custom1InsurancePolicy = Custom1InsurancePolicy;
            if (Custom1InsuranceRecDate != null)
                cCost.Custom1InsuranceRecDate = (DateTime)Custom1InsuranceRecDate;
            cCost.Custom1InsuranceReceived = Custom1InsuranceReceived;
            cCost.Custom1InsuranceReceivedBy = Custom1InsuranceReceivedBy;
            cCost.Custom1InsuranceRequired = Custom1InsuranceRequired;
            cCost.Custom2InsuranceCompany = Custom2InsuranceCompany;
            if (Custom2InsuranceEffDate != null)
                cCost.Custom2InsuranceEffDate = (DateTime)Custom2InsuranceEffDate;
            if (Custom2InsuranceExpDate != null)
                cCost.Custom2InsuranceExpDate = (DateTime)Custom2InsuranceExpDate;
            cCost.Custom2InsuranceLimit = Custom2InsuranceLimit;
            cCost.Custom2InsuranceOverride = Custom2InsuranceOverride;
            cCost.Custom2InsurancePolicy = Custom2InsurancePolicy;
            if (Custom2InsuranceRecDate != null)
                cCost.Custom2InsuranceRecDate = (DateTime)Custom2InsuranceRecDate;
            cCost.Custom2InsuranceReceived = Custom2InsuranceReceived;
            cCost.Custom2InsuranceReceivedBy = Custom2InsuranceReceivedBy;
            cCost.Custom2InsuranceRequired = Custom2InsuranceRequired;
            // DeliveryDate, which belongs to the later region, is handled here in alphabetical
            // order next to Date, with the same null guard.
            if (Date != null)
                cCost.Date = (DateTime)Date;
            if (DeliveryDate != null)
                cCost.DeliveryDate = (DateTime)DeliveryDate;
            cCost.Description = Description;
            cCost.FreeOnBoard = FreeOnBoard;
            cCost.GeneralLiabilityCompany = GeneralLiabilityCompany;
            if (GeneralLiabilityEffDate != null)
                cCost.GeneralLiabilityEffDate = (DateTime)GeneralLiabilityEffDate;
            if (GeneralLiabilityExpDate != null)
                cCost.GeneralLiabilityExpDate = (DateTime)GeneralLiabilityExpDate;
            cCost.GeneralLiabilityLimit = GeneralLiabilityLimit;
            cCost.GeneralLiabilityOverride = GeneralLiabilityOverride;
            cCost.GeneralLiabilityPolicy = GeneralLiabilityPolicy;
            if (GeneralLiabilityRecDate != null)
                cCost.GeneralLiabilityRecDate = (DateTime)GeneralLiabilityRecDate;
            cCost.GeneralLiabilityReceived = GeneralLiabilityReceived;
            cCost.GeneralLiabilityReceivedBy = GeneralLiabilityReceivedBy;
            cCost.GeneralLiabilityRequired = GeneralLiabilityRequired;
            // MasterComplianceApproval is copied as a plain flag; no coverage or bond value here
            // sets or clears it.
            cCost.MasterComplianceApproval = MasterComplianceApproval;
            cCost.MiscAlpha5 = MiscAlpha5;
            cCost.MiscCheck1 = MiscCheck1;
            if (MiscCheck1Date != null)
                cCost.MiscCheck1Date = (DateTime)MiscCheck1Date;
            cCost.MiscCheck2 = MiscCheck2;
            if (MiscCheck2Date != null)
                cCost.MiscCheck2Date = (DateTime)MiscCheck2Date;
            cCost.MiscCheck3 = MiscCheck3;
            if (MiscCheck3Date != null)
                cCost.MiscCheck3Date = (DateTime)MiscCheck3Date;
            cCost.MiscCheck4 = MiscCheck4;
            if (MiscCheck4Date != null)
                cCost.MiscCheck4Date = (DateTime)MiscCheck4Date;
            if (MiscDate2 != null)
                cCost.MiscDate2 = (DateTime)MiscDate2;
            if (MiscDate3 != null)
                cCost.MiscDate3 = (DateTime)MiscDate3;
            cCost.OrderedBy = OrderedBy;
            // Bond amounts are copied as doubles with no rounding. Their range is enforced only if
            // the caller ran CheckSizeLimits first.
            cCost.PaymentBondAmount = PaymentBondAmount;
            cCost.PaymentBondContact = PaymentBondContact;
            if (PaymentBondDueDate != null)
                cCost.PaymentBondDueDate = (DateTime)PaymentBondDueDate;
            cCost.PaymentBondPhone = PaymentBondPhone;
            cCost.PaymentBondReceived = PaymentBondReceived;
            cCost.PaymentBondRequired = PaymentBondRequired;
            cCost.PaymentBondSurety = PaymentBondSurety;
            cCost.PerformanceBondAmount = PerformanceBondAmount;
            cCost.PerformanceBondContact = PerformanceBondContact;
            if (PerformanceBondDueDate != null)
                cCost.PerformanceBondDueDate = (DateTime)PerformanceBondDueDate;
            cCost.PerformanceBondPhone = PerformanceBondPhone;
            cCost.PerformanceBondReceived = PerformanceBondReceived;
            cCost.PerformanceBondRequired = PerformanceBondRequired;
            cCost.PerformanceBondSurety = PerformanceBondSurety;
            cCost.Printed = Printed;
            // RetainagePercent is copied without scaling, so a value that passed the 99.999 bound
            // reaches the COM object unchanged.
            cCost.RetainagePercent = RetainagePercent;
            if (ScheduledCompletionDate != null)
                cCost.ScheduledCompletionDate = (DateTime)ScheduledCompletionDate;
            if (ScheduledStartDate != null)
                cCost.ScheduledStartDate = (DateTime)ScheduledStartDate;
            cCost.ScopeOfWork = ScopeOfWork;
            cCost.ShipToAddress1 = ShipToAddress1;
            cCost.ShipToAddress2 = ShipToAddress2;
            cCost.ShipToCity = ShipToCity;
            cCost.ShipToState = ShipToState;
            cCost.ShipToZip = ShipToZip;
            cCost.ShipVia = ShipVia;
            if (SignedContractDueDate != null)
                cCost.SignedContractDueDate = (DateTime)SignedContractDueDate;
            // SignedContractReceived is always written, while SignedContractDueDate above is
            // written only when set.
            cCost.SignedContractReceived = SignedContractReceived;
            if (StartupNotificationDate != null)
                cCost.StartupNotificationDate = (DateTime)StartupNotificationDate;
            cCost.Terms = Terms;
            cCost.ToAddress1 = ToAddress1;
            cCost.ToAddress2 = ToAddress2;
            cCost.ToCity = ToCity;
            cCost.ToState = ToState;
            cCost.ToZip = ToZip;
            cCost.UmbrellaCompany = UmbrellaCompany;
            if (UmbrellaEffDate != null)
                cCost.UmbrellaEffDate = (DateTime)UmbrellaEffDate;
            if (UmbrellaExpDate != null)
                cCost.UmbrellaExpDate = (DateTime)UmbrellaExpDate;
            cCost.UmbrellaLimit = UmbrellaLimit;
            cCost.UmbrellaOverride = UmbrellaOverride;
            cCost.UmbrellaPolicy = UmbrellaPolicy;
            if (UmbrellaRecDate != null)
                cCost.UmbrellaRecDate = (DateTime)UmbrellaRecDate;
            cCost.UmbrellaReceived = UmbrellaReceived;
            cCost.UmbrellaReceivedBy = UmbrellaReceivedBy;
            cCost.UmbrellaRequired = UmbrellaRequired;
            // Vendor is written as given; its length is checked against the repository width only
            // in CheckSizeLimits.
            cCost.Vendor = Vendor;
            cCost.VendorApprovalSignedBy = VendorApprovalSignedBy;
            if (VendorApprovalSignedDate != null)
                cCost.VendorApprovalSignedDate = (DateTime)VendorApprovalSignedDate;
            if (VendorVerbalAppDueDate != null)
                cCost.VendorVerbalAppDueDate = (DateTime)VendorVerbalAppDueDate;
            cCost.VendorVerbalApproval = VendorVerbalApproval;
            cCost.VendorVerbalApprovalRec = VendorVerbalApprovalRec;
            cCost.WorkersCompCompany = WorkersCompCompany;
            if (WorkersCompEffDate != null)
                cCost.WorkersCompEffDate = (DateTime)WorkersCompEffDate;
            if (WorkersCompExpDate != null)
                cCost.WorkersCompExpDate = (DateTime)WorkersCompExpDate;
            cCost.WorkersCompLimit = WorkersCompLimit;
            cCost.WorkersCompOverride = WorkersCompOverride;
            cCost.WorkersCompPolicy = WorkersCompPolicy;
            if (WorkersCompRecDate != null)
                cCost.WorkersCompRecDate = (DateTime)WorkersCompRecDate;
            cCost.WorkersCompReceived = WorkersCompReceived;
            cCost.WorkersCompReceivedBy = WorkersCompReceivedBy;
            cCost.WorkersCompRequired = WorkersCompRequired;

            // Items are not transferred, so only the header fields written above reach the
            // returned object.
            return cCost;
        }
    }
}
