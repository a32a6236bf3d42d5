using Sage.AOF;

namespace Sage.MINOVIO.TransactionService
{
    /// <summary>
    /// An addin whose transaction type works on the application's own data files: it names them
    /// on the caller's working set.
    /// </summary>
    public interface ILegacyFileManagement
    {
        void SetFiles(string transactionAbbr, WorkingSet sessionState);
    }
}
