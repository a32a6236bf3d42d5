namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{
    /// <summary>
    /// Internal description of a file header record type
    /// </summary>
    internal class FileHeader
    {
        /// <summary>
        /// Field order of the header record; names must match eFileHeader members.
        /// </summary>
        internal static string[] Definition()
        {
            return new[]
            {
				"LogicalRecordTypeID",
				"LogicalRecordCount",
				"OriginatorsID",				
				"FileCreationNumber",
				"CreationDate",
				"DestinationDataCentre",
				"ReservedCustomer",
				"CurrencyCodeIdentifier",
				"Filler"
            };
        }
    }
}
