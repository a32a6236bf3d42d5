using System.Data;
using Interop.tsAuthInterfaces;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.MINOVIO.TransactionService.Batch;

namespace Sage.MINOVIO.TransactionService
{
    /// <summary>
    /// An application's transaction service addin, created by component id from the transaction
    /// service metadata. It prepares the schema of its transaction type, checks the caller's
    /// security and processes and posts the transactions.
    /// </summary>
    public interface ITransactionServiceAddin
    {
        void Setup(string transactionAbbr, IEntityService entityService, WorkingSet sessionState);

        bool ValidateSecurity(ISecurity security, long taskSecurityId);

        void ProcessTransactions(DataSet operationSet, WorkingSet sessionState, IBatchInformation batch);

        void ReleaseSchema(string transactionAbbr, WorkingSet sessionState);

        void PostTransactions(WorkingSet sessionState, IBatchInformation batch);
    }
}
