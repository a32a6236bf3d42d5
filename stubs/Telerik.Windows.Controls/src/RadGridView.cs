// Stand-in for Telerik UI for WPF: the grid, with a child template shown under each row.
using System.Collections.ObjectModel;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class RadGridView : GridViewDataControl
    {
        public Collection<GridViewTableDefinition> ChildTableDefinitions { get; } = new Collection<GridViewTableDefinition>();

        public bool ShowGroupPanel { get; set; }

        public DataTemplate HierarchyChildTemplate
        {
            get { return RowDetailsTemplate; }
            set { RowDetailsTemplate = value; }
        }
    }
}
