using System.Data;
using Sage.AOF;
using Sage.Data.ELNETIA;
using Sage.MINOVIO.TransactionService.Batch;

namespace Sage.MINOVIO.TransactionService
{
    /// <summary>
    /// A batch of transactions of one type, made by <see cref="TransactionService.CreateTransactionBatch(string, long, WorkingSet)"/>:
    /// it gets the schema of its type, processes the filled schema and posts the batch through the service.
    /// </summary>
    public sealed class TransactionBatch
    {
        private readonly ELNETIASession _session;
        private readonly TransactionService _service;
        private readonly string _transactionAbbr;
        private readonly long _taskSecurityId;
        private readonly WorkingSet _sessionState;
        private readonly IBatchInformation _batch;

        internal TransactionBatch(ELNETIASession session, TransactionService service, string transactionAbbr, long taskSecurityId, WorkingSet sessionState, IBatchInformation batch)
        {
            _session = session;
            _service = service;
            _transactionAbbr = transactionAbbr;
            _taskSecurityId = taskSecurityId;
            _sessionState = sessionState;
            _batch = batch;
        }

        /// <summary>The batch the transactions go into.</summary>
        public IBatchInformation BatchInformation
        {
            get { return _batch; }
        }

        public DataSet GetSchema()
        {
            return _service.GetSchema(_transactionAbbr, _taskSecurityId, _sessionState);
        }

        public DataSet ProcessTransaction(DataSet operationSet)
        {
            return _service.ProcessTransactions(operationSet, _sessionState, _batch);
        }

        public void Post()
        {
            _service.Post(_transactionAbbr, _sessionState, _batch);
        }

        public void ReleaseSchema()
        {
            _service.ReleaseSchema(_transactionAbbr, _sessionState);
        }
    }
}
