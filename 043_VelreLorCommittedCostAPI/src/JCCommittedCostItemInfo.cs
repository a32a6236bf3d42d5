using VelreLor.Accounting;
using System;
using finance = VelreLor.Accounting;
using jccom = Interop.JCCOMBusinessLayer;
using tsgoldSuiteManager = Interop.tsGoldSuiteManager;
using tsobjectFactory = Interop.tsObjectFactory;

namespace VelreLor.CommittedCost_API
{
    /// <summary>
    /// Contains the details of a commitment item (breakdown) which should be added to a <see cref="JCCommittedCostCreator"/>.
    /// </summary>
    public class JCCommittedCostItemInfo
    {
        #region Public Properties
        /// <summary>
        /// The amount which should be committed by this commitment item.  
        /// </summary>
        /// <remarks>Corresponds to the AMOUNT field in the COMMIT_ITEM table.</remarks>
        public double Amount { get; set; }
        /// <summary>
        /// The category (i.e. MAT, LAB, OTH, etc.) associated with this commitment item (breakdown).
        /// </summary>
        /// <remarks>Corresponds to the CATEGORY field in the COMMIT_ITEM table.</remarks>
        public string Category { get; set; }
        /// <summary>
        /// The cost code to which this commitment item (breakdown) should be posted.
        /// </summary>
        /// <remarks>Corresponds to the COST_CODE field in the COMMIT_ITEM table.</remarks>
        public string CostCode { get; set; }
        /// <summary>
        /// The delivery date of service for the commitment item.
        /// </summary>
        /// <remarks>Corresponds to the DELIVERY_DATE field in the COMMIT_ITEM table.</remarks>
        public DateTime? DeliveryDate { get; set; }
        /// <summary>
        /// The description of what the commitment item represents.
        /// </summary>
        /// <remarks>Corresponds to the DESCRIPTION field in the COMMIT_ITEM table.</remarks>
        public string Description { get; set; }
        /// <summary>
        /// User-defined text associated with the commitment item. This field is query-able in the user interface.
        /// </summary>
        /// <remarks>Corresponds to the EXTRA field in the COMMIT_ITEM table.</remarks>
        public string Extra { get; set; }
        /// <summary>
        /// The ID of the job which is reference by the commitment item.
        /// </summary>
        /// <remarks>Corresponds to the JOB field in the COMMIT_ITEM table.</remarks>
        public string Job { get; set; }
        /// <summary>
        /// The percentage of the commitment item amount which should be retained.
        /// </summary>
        /// <remarks>Corresponds to the RETAINAGE_PERCENT field in the COMMIT_ITEM table.</remarks>
        public double RetainagePercent { get; set; }
        /// <summary>
        /// The Scope of Work associated with the commitment item.
        /// </summary>
        /// <remarks>Corresponds to the SCOPE_OF_WORK field in the COMMIT_ITEM table.</remarks>
        public string ScopeOfWork { get; set; }
        /// <summary>
        /// The tax group which should be applied to this commitment item.
        /// </summary>
        /// <remarks>Corresponds to the TAX_GROUP field in the COMMIT_ITEM table.</remarks>
        public string TaxGroup { get; set; }
        /// <summary>
        /// The unit cost of what a commitment item represents.  The unit cost multiplied by the number of units will equal the amount of the commitment item.
        /// </summary>
        /// <remarks>Corresponds to the UNIT_COST field in the COMMIT_ITEM table.</remarks>
        public double UnitCost { get; set; }
        /// <summary>
        /// The description of the unit of measure associated with the commitment item.  The number of units multiplied by the unit cost will equal the amount of the commitment item.
        /// </summary>
        /// <remarks>Corresponds to the UNIT_DESCRIPTION field in the COMMIT_ITEM table.</remarks>
        public string UnitDescription { get; set; }
        /// <summary>
        /// The number of units which this commitment item represents.  The unit cost multiplied by the number of units will equal the amount of the commitment item.
        /// </summary>
        /// <remarks>Corresponds to the UNITS field in the COMMIT_ITEM table.</remarks>
        public double Units { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Contains the details of a commitment item (breakdown) which should be added to a <see cref="JCCommittedCostCreator"/>.
        /// </summary>
        public JCCommittedCostItemInfo()
        {
            // Job, Extra, CostCode and Category start as empty strings, while Description,
            // ScopeOfWork, TaxGroup and UnitDescription stay null until set and are passed to the
            // COM item as they are.
            Job = string.Empty;
            Extra = string.Empty;
            CostCode = string.Empty;
            Category = string.Empty;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Checks the string and numeric fields contained in this instance of <see cref="JCCommittedCostItemInfo"/> to ensure they do not exceed their database limitations.
        /// </summary>
        /// <param name="custDescRep">The client's custom descriptions fetched via <see cref="CustomDescriptionsRepository.GetCustomDescriptionsRepository(object)"/>.</param>
        /// <param name="commitmentId">The ID of the commitment the item should be added to to be used in the <see cref="WrapperException"/> details.</param>
        /// <param name="itemNumber">The ITEM_NUMBER of this commitment item which will used in the <see cref="WrapperException"/> details.</param>
        public void CheckSizeLimits(CustomDescriptionsRepository custDescRep, string commitmentId, short itemNumber)
        {
            // Builds the message prefix used by every validation failure, e.g. "Commitment PO-17
            // Item 3", with the word "Commitment" passed through the client's custom descriptions.
            var prependExceptionWithBeginText = custDescRep.ReplaceCustomDescriptions("Commitment") + " " + commitmentId + " " + "Item" + " " + itemNumber;
            // Amount must lie between -999999999.99 and 999999999.99 with at most 2 decimal
            // places.
            JCCommittedCostCreator.ValidateDoubleField(prependExceptionWithBeginText, "Amount", this.Amount, 999999999.99, -999999999.99, 2);
            // Field widths for Category, CostCode, Extra and Job come from the custom descriptions
            // repository, so the allowed length depends on the client's configuration rather than
            // on a constant here.
            JCCommittedCostCreator.ValidateStringField(prependExceptionWithBeginText, "Category", this.Category, custDescRep.GetFieldWidth(12));
            JCCommittedCostCreator.ValidateStringField(prependExceptionWithBeginText, "CostCode", this.CostCode, custDescRep.GetFieldWidth(18));
            // Description, ScopeOfWork and UnitDescription use fixed widths of 30, 1000 and 6
            // characters.
            JCCommittedCostCreator.ValidateStringField(prependExceptionWithBeginText, "Description", this.Description, 30);
            JCCommittedCostCreator.ValidateStringField(prependExceptionWithBeginText, "Extra", this.Extra, custDescRep.GetFieldWidth(15));
            JCCommittedCostCreator.ValidateStringField(prependExceptionWithBeginText, "Job", this.Job, custDescRep.GetFieldWidth(16));
            // RetainagePercent is limited to 0 through 99.999 with 3 decimals, so a negative value
            // or a full 100 percent fails validation.
            JCCommittedCostCreator.ValidateDoubleField(prependExceptionWithBeginText, "RetainagePercent", this.RetainagePercent, 99.999, 0.0000, 3);
            JCCommittedCostCreator.ValidateStringField(prependExceptionWithBeginText, "ScopeOfWork", this.ScopeOfWork, 1000);
            // UnitCost and Units share the same range, -99999999.9999 to 99999999.9999 with 4
            // decimals; nothing here checks that UnitCost multiplied by Units equals Amount.
            JCCommittedCostCreator.ValidateDoubleField(prependExceptionWithBeginText, "UnitCost", this.UnitCost, 99999999.9999, -99999999.9999, 4);
            JCCommittedCostCreator.ValidateStringField(prependExceptionWithBeginText, "UnitDescription", this.UnitDescription, 6);
            JCCommittedCostCreator.ValidateDoubleField(prependExceptionWithBeginText, "Units", this.Units, 99999999.9999, -99999999.9999, 4);
        }

        /// <summary>
        /// Internal method which converts information about a commitment item into the <see cref="jccom.IJCCommitmentItem"/>.
        /// </summary>
        /// <param name="goldSuite">The <see cref="tsgoldSuiteManager.IGoldSuiteManager"/> from which the new <see cref="jccom.IJCCommitmentItem"/> should be created.</param>
        /// <param name="commitmentId">The ID of the commitment the item belongs to.</param>
        /// <param name="itemNumber">The item number of the commitment item.</param>
        /// <returns>The created <see cref="jccom.IJCCommitmentItem"/>.</returns>
        public jccom.IJCCommitmentItem ConvertToIJCCommitmentItem(tsgoldSuiteManager.IGoldSuiteManager goldSuite, string commitmentId, short itemNumber)
        {
            // The COM object is created through the suite's object factory by class and interface
            // GUID, so the item is bound to the same session as goldSuite rather than being
            // instantiated on its own.
            Guid itemClsid = typeof(jccom.JCCommitmentItemClass).GUID;
            Guid itemIId = typeof(jccom.IJCCommitmentItem).GUID;
            jccom.IJCCommitmentItem commitmentItem = (jccom.IJCCommitmentItem)((tsobjectFactory.IObjectFactory)goldSuite.FactoryManager).CreateObjectEx(itemClsid, itemIId);
            // New() puts the object into add mode; the property assignments below are made only
            // after it.
            commitmentItem.New();
            // The commitment ID is taken from the parameter and should match the commitmentId used
            // in CheckSizeLimits so that error messages name the same commitment.
            commitmentItem.CommitmentID = commitmentId;
            commitmentItem.Amount = this.Amount;
            commitmentItem.Category = this.Category;
            commitmentItem.CostCode = this.CostCode;
            // DeliveryDate is assigned only when a value is supplied, so a null date leaves
            // whatever the freshly created item already holds instead of writing a default
            // DateTime.
            if (this.DeliveryDate != null)
                commitmentItem.DeliveryDate = this.DeliveryDate.Value;
            commitmentItem.Description = this.Description;
            commitmentItem.Extra = this.Extra;
            // The item number comes from the caller, not from this instance, so the same info
            // object can be converted for different positions within a commitment.
            commitmentItem.ItemNumber = itemNumber;
            commitmentItem.Job = this.Job;
            commitmentItem.RetainagePercent = this.RetainagePercent;
            commitmentItem.ScopeOfWork = this.ScopeOfWork;
            commitmentItem.TaxGroup = this.TaxGroup;
            commitmentItem.UnitCost = this.UnitCost;
            commitmentItem.UnitDescription = this.UnitDescription;
            commitmentItem.Units = this.Units;
            return commitmentItem;
        }
        #endregion
    }
}
