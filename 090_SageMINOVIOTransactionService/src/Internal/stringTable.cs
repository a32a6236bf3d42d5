/*
 * Holds constant message and default texts for the transaction service; texts with {n}
 * placeholders are composite format strings that need one argument for each distinct placeholder.
 */
namespace Sage.MINOVIO.TransactionService.Internal
{
    /// <summary>The messages and default batch texts of the transaction service.</summary>
    internal static class stringTable
    {
        /// <summary>
        /// This text has a {0} placeholder even though its name has no _FORMAT suffix, so it still
        /// needs one argument.
        /// </summary>
        internal const string INVALID_DEV_ID = "The developer ID given to {0} is not allowed to use the transaction service.";
        internal const string ADDIN_NOT_FOUND = "No transaction service addin was found for the transaction type {0}.";
        internal const string ValidBatchSourceRequired_FORMAT = "The transaction type {0} uses the common batches and needs a batch source.";
        /// <summary>
        /// This text and the next contain no placeholders and can be used as they are.
        /// </summary>
        internal const string DevelopmentPartnerOriginAbbreviation = "DP";
        internal const string TransactionServiceSourceDescription = "Transaction Service";
        internal const string UnableToCreateTypedEntity_FORMAT = "The typed entity of the transaction type {0} could not be created.";
        /// <summary>
        /// The parameter name goes in {0} and the name of the method or member goes in {1}.
        /// </summary>
        internal const string EMPTY_PARAMETER_FORMAT = "The parameter {0} of {1} is empty.";
        internal const string UNSUPPORTED_ENTITY = "The transactions belong to no schema that the transaction service handed out.";
        internal const string APPLICATION_NOT_INSTALLED_FORMAT = "The application {0} is not installed.";
        internal const string SECURITY_ERROR = "The user has no access to this transaction.";
        internal const string AddinDoesnTSupportLegacyBatches_FORMAT = "The addin of the transaction type {0} does not create batches.";
        internal const string MISSING_METADATA_ERROR_FORMAT = "The transaction service metadata file {0} is missing.";
        /// <summary>
        /// This text and the next need two arguments, and the second one appears in parentheses.
        /// </summary>
        internal const string NO_METADATA_FOR_TRANSACTION_TYPE = "There is no single metadata row for the transaction type {0} ({1}).";
        internal const string NO_METADATA_FOR_ID_FORMAT = "There is no single metadata row for the id {0} ({1}).";
        /// <summary>
        /// This text needs three arguments; with string.Format, a missing one throws a
        /// FormatException.
        /// </summary>
        internal const string EMPTY_INFORMATION_FOR_TRANSACTION_FORMAT = "The metadata column {0} of the transaction type {1} is empty ({2}).";
    }
}
