using System.Data;

namespace Sage.MINOVIO.TransactionService.Internal
{
    /// <summary>What a schema handed out for a transaction type holds: its addin, its entity and the application it reserves.</summary>
    internal sealed class TransactionInfoSet
    {
        internal ITransactionServiceAddin Addin;
        internal DataSet entity;
        internal string ReservedApplication;

        /// <summary>Marks the parent application as used by this schema.</summary>
        internal void ReserveUse(string applicationAbbreviation)
        {
            ReservedApplication = applicationAbbreviation;
        }
    }
}
