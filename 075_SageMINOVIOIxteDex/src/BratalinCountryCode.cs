namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// The country whose ID rules a 1099 form applies (US or Canadian EINs).
    /// </summary>
    public enum BratalinCountryCode
    {
        UNDEFINED,
        US,
        CANADA
    }
}
