// Stand-in for Telerik UI for WPF: an event argument of the grid.
using System;
using System.Windows;
using System.ComponentModel;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCellValidatingEventArgs : EventArgs
    {
        public FrameworkElement EditingElement { get; set; }
        public bool IsValid { get; set; } = true;
        public string ErrorMessage { get; set; }
        public bool Handled { get; set; }
    }
}
