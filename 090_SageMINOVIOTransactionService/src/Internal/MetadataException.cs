using System;

namespace Sage.MINOVIO.TransactionService.Internal
{
    /// <summary>The transaction service metadata is missing or holds no single row for a transaction type.</summary>
    public class MetadataException : Exception
    {
        public MetadataException(string message)
            : base(message)
        {
        }
    }
}
