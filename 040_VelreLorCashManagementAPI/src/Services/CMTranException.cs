using System;

namespace VelreLor.CashManagement_API.Services
{
    /// <summary>
    /// Container for holding information about exceptions related to creating transactions
    /// </summary>
    internal class CMTranException: Exception
    {
        /// <summary>
        /// Holds the 1-based index of the entry being handled when the failure occurred. It is 0 if
        /// the failure came before the first entry.
        /// </summary>
        public readonly int LineNumber;

        /// <summary>
        /// Overloaded constructor for CMTranException
        /// </summary>
        /// <param name="lineNo">Line number of transaction that throw the exception</param>
        /// <param name="strErrorMessage">Exception message</param>
        /// <param name="e">Exception</param>
        public CMTranException(int lineNo, string strErrorMessage, Exception e) : base(strErrorMessage, e)
        {
            // The inner exception is kept so callers can still reach the original cause.
            LineNumber = lineNo;
        }
    }


}
