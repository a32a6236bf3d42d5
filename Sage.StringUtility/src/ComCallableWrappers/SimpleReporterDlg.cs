/*
 * Shows a report in a resizable window centred on its parent: a detail list fills the middle with
 * one unlabelled column per cell of the widest row, the description sits above it, and an OK
 * button sits below it.
 */
using System.Drawing;
using System.Windows.Forms;
using Sage.StringUtility.Reports;

namespace Sage.StringUtility.ComCallableWrappers
{
    /// <summary>
    /// Shows a <see cref="SimpleTableReporter"/>: its name as the title, its description above
    /// the table, and one list row per report row.
    /// </summary>
    public class SimpleReporterDlg : Form
    {
        public SimpleReporterDlg(SimpleTableReporter report)
        {
            Text = report.ReportName;
            Size = new Size(640, 400);
            StartPosition = FormStartPosition.CenterParent;

            ListView table = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
            // The image list holds just the warning icon, so index 0 below gives every row that
            // icon.
            if (report.ColumnStyle == WarningErrorColumnStyle.IconOnFirstColumn)
            {
                table.SmallImageList = new ImageList();
                table.SmallImageList.Images.Add(SystemIcons.Warning);
            }

            // The number of columns follows the longest row; for example, rows of 2 and 3 strings
            // give 3 columns, and shorter rows leave their last cells empty.
            int columnCount = 0;
            foreach (string[] row in report.Rows)
            {
                ListViewItem item = new ListViewItem(row);
                if (table.SmallImageList != null)
                    item.ImageIndex = 0;
                table.Items.Add(item);
                columnCount = System.Math.Max(columnCount, row.Length);
            }
            for (int column = 0; column < columnCount; column++)
                table.Columns.Add(string.Empty, -1);

            Label description = new Label { Dock = DockStyle.Top, AutoSize = false, Height = 40, Text = report.ReportDescription };
            // When the dialog is shown modally, this closes it with OK.
            Button close = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };
            AcceptButton = close;

            // The Fill table goes in first so that the Top label and the Bottom button take their
            // edges, and the table gets the space left over.
            Controls.Add(table);
            Controls.Add(description);
            Controls.Add(close);
        }
    }
}
