/*
 * Shows a log file's entries in a virtual ListView that asks for each row only when drawn, reading
 * it from a LogResultSet that the constructor creates and hands the form to. The result set can
 * call SetVirtualListSize, ShowThreadColors and SetFilterState from other threads, so each of them
 * re-posts itself to the UI thread with BeginInvoke. Checking a filter menu item edits the result
 * set's own filter list, re-filters and resizes the list. Closing the form disposes the result
 * set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LogViewer
{
    /// <summary>
    /// The viewer window: a virtual list of the log's entries that <see cref="LogResultSet"/> backs,
    /// with thread and type filters, a text search and auto refresh.
    /// </summary>
    class LogViewer_Form : Form
    {
        readonly ListView listView = new ListView();
        readonly TextBox searchBox = new TextBox { Dock = DockStyle.Top };
        readonly ToolStripDropDownButton threadsButton = new ToolStripDropDownButton("Threads");
        readonly ToolStripDropDownButton typesButton = new ToolStripDropDownButton("Types");
        readonly ToolStripButton autoRefreshButton = new ToolStripButton("Auto Refresh") { CheckOnClick = true };
        readonly LogResultSet resultSet;
        bool showThreadColors;

        public LogViewer_Form(string logFileName)
        {
            Text = logFileName;
            Width = 1000;
            Height = 600;

            listView.Dock = DockStyle.Fill;
            listView.View = View.Details;
            listView.FullRowSelect = true;
            listView.MultiSelect = false;
            listView.VirtualMode = true;
            listView.Columns.Add("Id", 70);
            listView.Columns.Add("Type", 90);
            listView.Columns.Add("Thread", 150);
            listView.Columns.Add("Data", 650);
            listView.RetrieveVirtualItem += ListView_RetrieveVirtualItem;

            var findButton = new ToolStripButton("Find Next");
            findButton.Click += (sender, e) => FindNext();
            threadsButton.Enabled = false;
            typesButton.Enabled = false;
            // The lambda reads resultSet only when the box is clicked, so it can be wired before
            // the field is assigned below.
            autoRefreshButton.CheckedChanged += (sender, e) => resultSet.AutoRefreshEnabled = autoRefreshButton.Checked;

            var toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[] { findButton, new ToolStripSeparator(), threadsButton, typesButton, autoRefreshButton });

            // A control added later docks first: the tool strip takes the top edge, the search box
            // sits under it and the list fills the rest.
            Controls.Add(listView);
            Controls.Add(searchBox);
            Controls.Add(toolStrip);

            resultSet = new LogResultSet(logFileName, this);
            // The first index pass may end before the result set is kept here: its menus are filled now.
            SetFilterState(threadsButton.Enabled);
            if (resultSet.InUse)
            {
                Text += " (in use)";
            }
        }

        internal LogResultSet ResultSet { get { return resultSet; } }

        public void SetVirtualListSize(int size)
        {
            if (InvokeRequired)
            {
                // BeginInvoke queues the call and returns at once, so the list size changes later
                // on the UI thread, where this check is false.
                BeginInvoke((Action)(() => SetVirtualListSize(size)));
                return;
            }

            listView.VirtualListSize = size;
            // Invalidate makes the list ask RetrieveVirtualItem again, so rows drawn before this
            // change are fetched anew.
            listView.Invalidate();
        }

        public void ShowThreadColors(bool show)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => ShowThreadColors(show)));
                return;
            }

            showThreadColors = show;
            listView.Invalidate();
        }

        /// <summary>
        /// Filtering is allowed only while the thread and type indexes are complete; each time they
        /// are, the filter menus list every thread and type found (once the form holds its result set).
        /// </summary>
        public void SetFilterState(bool enabled)
        {
            if (InvokeRequired)
            {
                BeginInvoke((Action)(() => SetFilterState(enabled)));
                return;
            }

            threadsButton.Enabled = enabled;
            typesButton.Enabled = enabled;
            // A call that arrives before the constructor has stored resultSet is skipped here; the
            // constructor then calls this method itself.
            if (enabled && resultSet != null)
            {
                FillFilterMenu(threadsButton, resultSet.GetAllThreads(), resultSet.FilteredThreads);
                FillFilterMenu(typesButton, resultSet.GetAllTypes(), resultSet.FilteredTypes);
            }
        }

        void FillFilterMenu(ToolStripDropDownButton button, List<string> names, List<string> filter)
        {
            foreach (var name in names)
            {
                // Items are keyed by name, so a later fill adds only newly found threads or types
                // and keeps the check state of the others.
                if (button.DropDownItems.ContainsKey(name))
                {
                    continue;
                }

                var item = new ToolStripMenuItem(name) { Name = name, CheckOnClick = true };
                // The handler edits the result set's own filter list that is passed in, so
                // checking or unchecking changes the filter directly.
                item.CheckedChanged += (sender, e) =>
                {
                    if (item.Checked)
                    {
                        filter.Add(name);
                    }
                    else
                    {
                        filter.Remove(name);
                    }

                    resultSet.GetFilteredResults();
                    SetVirtualListSize(resultSet.GetFilteredResultSize());
                };
                button.DropDownItems.Add(item);
            }
        }

        void FindNext()
        {
            // The search starts after the selected row, so repeated clicks move forward: with row
            // 5 selected it starts at 6, and with none selected at 0.
            var start = listView.SelectedIndices.Count > 0 ? listView.SelectedIndices[0] + 1 : 0;
            var found = resultSet.FindNextEntryWithSearchText(start, searchBox.Text);
            // A negative index means no entry from start on holds the text.
            if (found < 0)
            {
                MessageBox.Show(this, "The text was not found.", Text);
                return;
            }

            listView.SelectedIndices.Clear();
            listView.SelectedIndices.Add(found);
            listView.EnsureVisible(found);
        }

        void ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // e.ItemIndex is a position in the list whose size SetVirtualListSize last set.
            var entry = resultSet.Read(e.ItemIndex, SortOrder.Ascending);
            e.Item = new ListViewItem(new[] { entry.Id.ToString(), entry.Type, entry.ThreadDisplayName, entry.Data });
            if (showThreadColors)
            {
                e.Item.BackColor = resultSet.GetThreadColor(entry);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // The result set is disposed before the base class raises FormClosed.
            resultSet.Dispose();
            base.OnFormClosed(e);
        }
    }
}
