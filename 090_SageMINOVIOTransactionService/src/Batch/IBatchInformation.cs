using System;

namespace Sage.MINOVIO.TransactionService.Batch
{
    /// <summary>A batch: its number, the application it came from and its source description and date.</summary>
    public interface IBatchInformation
    {
        int BatchId { get; }

        string Origin { get; }

        string SourceDescription { get; }

        DateTime BatchDate { get; }
    }
}
