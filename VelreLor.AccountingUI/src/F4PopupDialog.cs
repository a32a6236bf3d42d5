/*
 * Shows key and description pairs narrowed by the text passed in. OK or a double-click returns the
 * selected key through SelectedKey with a true dialog result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace VelreLor.AccountingUI.CustomControls
{
    /// <summary>
    /// The lookup list: keys and descriptions containing the filter text, one chosen by OK or a double-click.
    /// </summary>
    public class F4PopupDialog : Window
    {
        private readonly ListBox _list = new ListBox();

        public F4PopupDialog(IEnumerable<Tuple<string, string>> items, string filter)
        {
            Width = 400;
            Height = 300;
            // An empty filter keeps every pair. Otherwise a pair stays when its key or description
            // contains the filter, ignoring case: "pl" keeps key PL-100 and description Plumbing.
            // A null description counts as empty.
            _list.ItemsSource = items.Where(i => string.IsNullOrEmpty(filter)
                    || i.Item1.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0
                    || (i.Item2 ?? "").IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToList();
            // Only descriptions are shown, while each item still carries its key.
            _list.DisplayMemberPath = "Item2";
            _list.MouseDoubleClick += (sender, e) => Choose();
            var ok = new Button { Content = "OK", IsDefault = true };
            ok.Click += (sender, e) => Choose();
            var panel = new DockPanel();
            DockPanel.SetDock(ok, Dock.Bottom);
            panel.Children.Add(ok);
            panel.Children.Add(_list);
            Content = panel;
        }

        /// <summary>The key of the chosen row, or null.</summary>
        public string SelectedKey { get; private set; }

        private void Choose()
        {
            // Without a selection nothing happens, so the window stays open.
            if (_list.SelectedItem is Tuple<string, string> item)
            {
                SelectedKey = item.Item1;
                DialogResult = true;
            }
        }
    }
}
