namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{
    /// <summary>
    /// Some constants for the field names of the EFT File Footer
    /// </summary>
    public enum eFileFooter
    {
		/// <summary>
		/// Names must stay identical to FileFooter.Definition, since FileFooterMap uses ToString of
		/// these members as keys.
		/// </summary>
		LogicalRecordTypeID,
        LogicalRecordCount,
        OriginatorsControlData,
        TotalValueOfDebitTransactions,
        TotalNumberOfDebitTransactions,
        TotalValueOfCreditTransactions,
        TotalNumberOfCreditTransactions,
        TotalValueOfErrorCorrectionsTypeE,
        TotalNumberOfErrorCorrectionsTypeE,
        TotalValueOfErrorCorrectionsTypeF,
        TotalNumberOfErrorCorrectionsTypeF,
        Filler
    }
}
