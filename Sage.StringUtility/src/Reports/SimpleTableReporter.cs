using System.Collections.Generic;

namespace Sage.StringUtility.Reports
{
    /// <summary>
    /// A titled table of text rows, shown to the user by
    /// <see cref="ComCallableWrappers.SimpleReporterDlg"/>.
    /// </summary>
    public class SimpleTableReporter
    {
        private readonly List<string[]> _rows = new List<string[]>();
        private WarningErrorColumnStyle _columnStyle;

        public string ReportName { get; set; }

        public string ReportDescription { get; set; }

        public void SetColumnStyle(WarningErrorColumnStyle style)
        {
            _columnStyle = style;
        }

        /// <summary>Adds a row; each string is one column.</summary>
        public void AddRow(string[] columns)
        {
            _rows.Add(columns);
        }

        internal WarningErrorColumnStyle ColumnStyle
        {
            get { return _columnStyle; }
        }

        internal IList<string[]> Rows
        {
            get { return _rows; }
        }
    }
}
