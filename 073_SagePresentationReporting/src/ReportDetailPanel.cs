/*
 * Edits a single report menu row through three text boxes and acts as a one-row IDataList.
 * SelectRow copies the row's name, group path and file path into the boxes and raises
 * SelectionChanged. Reading SelectedRow writes the box text back into that same DataRow before
 * returning it.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Sage.Business.Reporting;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Presentation.Reporting {
    /// <summary>
    /// The detail of one report menu row in the Reports Manager: its name, group path and report file. SelectRow
    /// shows a row; SelectedRow gives it back with the edits written into it.
    /// </summary>
    public class ReportDetailPanel : UserControl, IDataList {
        private readonly TextBox _name = new TextBox();
        private readonly TextBox _groupPath = new TextBox();
        private readonly TextBox _filePath = new TextBox();
        private DataRow _row;

        public ReportDetailPanel() {
            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            AddField(layout, "Name", _name);
            AddField(layout, "Group", _groupPath);
            AddField(layout, "Report file", _filePath);
            Controls.Add(layout);
            // Stays disabled until SelectRow is given a non-null row.
            Enabled = false;
        }

        private static void AddField(TableLayoutPanel layout, string label, TextBox box) {
            box.Dock = DockStyle.Fill;
            layout.Controls.Add(new Label { Text = label, AutoSize = true });
            layout.Controls.Add(box);
        }

        /// <summary>
        /// Nothing is set up here; the panel gets its row only through SelectRow.
        /// </summary>
        public void Initialize(IDataManager dataManager) {
        }

        public long RowCount() {
            // Gives one while a row is shown and zero otherwise.
            return _row == null ? 0 : 1;
        }

        public void SelectRow(DataRow row) {
            _row = row;
            Enabled = row != null;
            // A null row clears every box to an empty string instead of reading from ReportMenuDB.
            _name.Text = row == null ? "" : ReportMenuDB.GetName(row);
            _groupPath.Text = row == null ? "" : ReportMenuDB.GetGroupPath(row);
            _filePath.Text = row == null ? "" : ReportMenuDB.GetFilePath(row);
            // Raised on every call, including for null, and after the boxes are filled, so
            // handlers already see the new text.
            if (SelectionChanged != null) {
                SelectionChanged(this, new SelectionEventArgs(row));
            }
        }

        public DataRow SelectedRow {
            get {
                // Every read of this property writes the current box text into the row. A caller
                // that only looks at the row still commits the edits.
                if (_row != null) {
                    ReportMenuDB.SetName(_row, _name.Text);
                    ReportMenuDB.SetGroupPath(_row, _groupPath.Text);
                    ReportMenuDB.SetFilePath(_row, _filePath.Text);
                }
                // Null while no row is shown.
                return _row;
            }
        }

        public event SelectionEventHandler SelectionChanged;
    }
}
