/*
 * Lists the twelve field names of an EFT file footer, in the same order and spelling as the
 * members of the eFileFooter enum.
 */
namespace Sage.Business.ELNETIA.ElectronicFundsTransfer
{
    /// <summary>
    /// Internal description of a file footer record type
    /// </summary>
    internal class FileFooter
    {
        /// <summary>
        /// Builds a new array on each call, so a caller that changes the result does not affect
        /// later calls.
        /// </summary>
        internal static string[] Definition()
        {
            return new[]
            {
				"LogicalRecordTypeID",
				"LogicalRecordCount",
				"OriginatorsControlData",
				"TotalValueOfDebitTransactions",
				"TotalNumberOfDebitTransactions",
				"TotalValueOfCreditTransactions",
				"TotalNumberOfCreditTransactions",
				"TotalValueOfErrorCorrectionsTypeE",
				"TotalNumberOfErrorCorrectionsTypeE",
				"TotalValueOfErrorCorrectionsTypeF",
				"TotalNumberOfErrorCorrectionsTypeF",
				"Filler"
            };
        }
    }
}
