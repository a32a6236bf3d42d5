using System;
using Sage.AOF;
using Sage.MINOVIO.TransactionService.Batch;

namespace Sage.MINOVIO.TransactionService
{
    /// <summary>
    /// An addin whose transaction type keeps its own (legacy) batches instead of the common ones.
    /// </summary>
    public interface ILegacyBatchManagement
    {
        IBatchInformation CreateNewBatch(WorkingSet sessionState, string origin, string sourceDescription, DateTime batchDate);

        IBatchInformation CreateNewBatch(WorkingSet sessionState, IBatchInformation parentBatch);
    }
}
