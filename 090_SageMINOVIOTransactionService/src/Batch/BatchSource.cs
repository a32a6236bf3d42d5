using System.ComponentModel;

namespace Sage.MINOVIO.TransactionService.Batch
{
    /// <summary>The known sources of batches: the name is the origin, the description the source description.</summary>
    public enum BatchSource
    {
        [Description("Fixed Assets")]
        FixedAssets
    }
}
