// Stand-in for Telerik UI for WPF: an event argument of the grid.
using System;
using System.Windows;
using System.ComponentModel;

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public GridViewRowEditEndedEventArgs(object newData) { NewData = newData; }

        public object NewData { get; }
    }
}
