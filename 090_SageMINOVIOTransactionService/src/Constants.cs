/*
 * Keeps the names of parameters and of two methods as compile-time string constants for the
 * argument checks, so each is spelled once here.
 */
namespace Sage.MINOVIO.TransactionService
{
    /// <summary>Parameter and method names given to the argument checks.</summary>
    internal static class Constants
    {
        internal const string SessionParameter = "session";
        internal const string DevIdParameter = "devId";
        internal const string TransactionAbbrParameter = "transactionAbbr";
        internal const string SessionStateParameter = "sessionState";
        internal const string ApplicationOfOriginParameter = "applicationOfOrigin";
        internal const string SourceDescriptionParameter = "sourceDescription";
        internal const string ParentBatchParameter = "parentBatch";
        /// <summary>
        /// These two name methods as Class.Method rather than naming parameters.
        /// </summary>
        internal const string TransactionServiceFactoryCreate = "TransactionServiceFactory.CreateTransactionService";
        internal const string TransactionService_CreateTransactionBatch = "TransactionService.CreateTransactionBatch";
    }
}
