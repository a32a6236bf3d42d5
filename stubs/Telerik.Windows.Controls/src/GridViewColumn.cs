// Stand-in for Telerik UI for WPF: a grid column shown through its cell template.
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class GridViewColumn : DataGridTemplateColumn
    {
    }
}
