namespace Sage.MINOVIO.IxteDex
{
    /// <summary>
    /// Which saved reports the viewer lists in history mode; written to config.ini as "HistoryFilter=".
    /// </summary>
    public enum eHistoryFilter
    {
        All
    }
}
