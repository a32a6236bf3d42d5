/*
 * Maps transaction type abbreviations to their info sets: it adds entries, looks them up by
 * abbreviation or by schema name, and removes them; a lookup returns null when nothing matches.
 */
using System.Collections.Generic;

namespace Sage.MINOVIO.TransactionService.Internal
{
    /// <summary>The schemas handed out and not yet released, by transaction type.</summary>
    internal sealed class TransactionInfoSetStorage
    {
        private readonly Dictionary<string, TransactionInfoSet> _infos = new Dictionary<string, TransactionInfoSet>();

        internal void AddInfo(string transactionAbbr, TransactionInfoSet infoSet)
        {
            // The indexer replaces any set already stored under this abbreviation instead of
            // throwing.
            _infos[transactionAbbr] = infoSet;
        }

        internal ITransactionServiceAddin GetAddinForTranAbbr(string transactionAbbr)
        {
            TransactionInfoSet infoSet;
            return _infos.TryGetValue(transactionAbbr, out infoSet) ? infoSet.Addin : null;
        }

        /// <summary>The addin whose schema is the dataset of this name.</summary>
        internal ITransactionServiceAddin GetAddinForEntity(string dataSetName)
        {
            // A linear scan that skips sets with no entity and returns the first match in
            // dictionary order.
            foreach (TransactionInfoSet infoSet in _infos.Values)
            {
                if (infoSet.entity != null && infoSet.entity.DataSetName == dataSetName)
                {
                    return infoSet.Addin;
                }
            }
            return null;
        }

        internal void ReleaseInfo(string transactionAbbr)
        {
            // Removing an abbreviation that isn't stored does nothing.
            _infos.Remove(transactionAbbr);
        }
    }
}
