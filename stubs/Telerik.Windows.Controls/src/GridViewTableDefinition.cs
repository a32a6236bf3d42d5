// Stand-in for Telerik UI for WPF: declares that the grid's rows open a child table.
namespace Telerik.Windows.Controls
{
    public class GridViewTableDefinition
    {
    }
}
