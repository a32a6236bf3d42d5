namespace Sage.Business.Reporting.Entities
{
    /// <summary>
    /// ReportTableSelectionMode
    /// </summary>
    public enum ReportTableSelectionMode
    {
        /// <summary>
        /// File selection
        /// </summary>
        File,

        /// <summary>
        /// SQL selection
        /// </summary>
        SQL,
    } 
}
