namespace Sage.StringUtility.Reports
{
    /// <summary>
    /// How a <see cref="SimpleTableReporter"/> marks its rows as warnings or errors.
    /// </summary>
    public enum WarningErrorColumnStyle
    {
        /// <summary>No mark; the style before SetColumnStyle is called.</summary>
        None,
        /// <summary>Each row starts with a warning icon in its first column.</summary>
        IconOnFirstColumn
    }
}
