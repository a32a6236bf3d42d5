namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// The mode the forms viewer opens in; written to config.ini as "Mode=".
    /// </summary>
    public enum eOperationMode
    {
        History,
        Generate
    }
}
