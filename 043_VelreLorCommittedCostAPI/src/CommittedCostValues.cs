namespace VelreLor.CommittedCost_API
{
    /// <summary>
    /// Change order status values
    /// </summary>
    public enum CommitmentChangeOrderStatus
    {
        /// <summary>
        /// The change order status value used to indicate that the change order is not yet issued.
        /// </summary>
        JC_CCO_STATUS_NOT_ISSUED = 1,
        /// <summary>
        /// The change order status value used to indicate that the change order is pending.
        /// </summary>
        JC_CCO_STATUS_PENDING,
        /// <summary>
        /// This value is not used by <see cref="JCCommittedCostCreator"/>.
        /// </summary>
        JC_CCO_STATUS_NA1,
        /// <summary>
        /// This value is not used by <see cref="JCCommittedCostCreator"/>.
        /// </summary>
        JC_CCO_STATUS_NA2,
        /// <summary>
        /// The change order status value used to indicate that the change order is approved.
        /// </summary>
        JC_CCO_STATUS_APPROVED,
        /// <summary>
        /// The change order status value used to indicate that the change order is denied.
        /// </summary>
        JC_CCO_STATUS_DENIED
    }

    /// <summary>
    /// Commitment type values. 
    /// </summary>
    /// <remarks>Related to COMMIT_CHANGE_ORDERS.TYPE field.</remarks>
    public enum CommitmentType
    {
        /// <summary>
        /// The commitment type value used to indicate that the commitment is a subcontract.
        /// </summary>
        JC_SUB_COMMITMENT = 1,
        /// <summary>
        /// The commitment type value used to indicate that the commitment is a purchase order.
        /// </summary>
        JC_PO_COMMITMENT
    }
}
