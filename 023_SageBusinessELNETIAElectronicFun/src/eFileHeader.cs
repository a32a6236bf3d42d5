namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{
    /// <summary>
    /// Some constants for the field names of the EFT File Header
    /// </summary>
	public enum eFileHeader
	{
        /// <summary>
        /// Names must match FileHeader.Definition entries used as map keys.
        /// </summary>
        LogicalRecordTypeID,
        LogicalRecordCount,
        OriginatorsID,
        FileCreationNumber,
        CreationDate,
        DestinationDataCentre,
        ReservedCustomer,
        CurrencyCodeIdentifier,
        Filler
	}
}
