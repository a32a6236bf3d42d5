using System;

namespace Sage.MINOVIO.TransactionService.Internal
{
    /// <summary>The application that a transaction type belongs to can't be used (it isn't installed).</summary>
    public class ApplicationUseException : Exception
    {
        public ApplicationUseException(string message)
            : base(message)
        {
        }
    }
}
