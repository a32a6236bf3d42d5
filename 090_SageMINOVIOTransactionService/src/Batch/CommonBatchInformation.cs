/*
 * Holds one batch's number, origin, source description and date as read-only values fixed when it
 * is built, and exposes them through IBatchInformation; CommonBatchManager builds these after
 * inserting a row or reading one back.
 */
using System;

namespace Sage.MINOVIO.TransactionService.Batch
{
    /// <summary>A batch kept by the <see cref="CommonBatchManager"/>.</summary>
    public sealed class CommonBatchInformation : IBatchInformation
    {
        private readonly int _batchId;
        private readonly string _origin;
        private readonly string _sourceDescription;
        private readonly DateTime _batchDate;

        /// <summary>
        /// Internal, so only code in this assembly, such as the manager, can create a batch object.
        /// </summary>
        internal CommonBatchInformation(int batchId, string origin, string sourceDescription, DateTime batchDate)
        {
            _batchId = batchId;
            _origin = origin;
            _sourceDescription = sourceDescription;
            _batchDate = batchDate;
        }

        public int BatchId
        {
            get { return _batchId; }
        }

        public string Origin
        {
            get { return _origin; }
        }

        public string SourceDescription
        {
            get { return _sourceDescription; }
        }

        public DateTime BatchDate
        {
            get { return _batchDate; }
        }
    }
}
