using System;
using Sage.Data.AOF;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// Recognises the data errors that get a message of their own and reports them through the
    /// caller's handler.
    /// </summary>
    public class DataExceptionHandler
    {
        public delegate void ReportErrorHandler(string message, Exception ex);

        private ReportErrorHandler _report;

        public DataExceptionHandler(ReportErrorHandler report)
        {
            _report = report;
        }

        /// <summary>
        /// Reports the exception; true when it is a data error (a conflict or a data-layer error)
        /// that was reported with its own message.
        /// </summary>
        public bool HandleException(Exception ex)
        {
            for (Exception current = ex; current != null; current = current.InnerException)
            {
                if (current is DataConflictException || current is Sage.Data.ELNETIA.Transactional.TSMarshalDataException
                    || current is System.Data.DataException)
                {
                    _report(current.Message, ex);
                    return true;
                }
            }

            _report(ex.Message, ex);
            return false;
        }
    }
}
