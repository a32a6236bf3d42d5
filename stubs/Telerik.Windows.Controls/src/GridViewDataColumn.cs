// Stand-in for Telerik UI for WPF: a column bound to a member of the row, with an optional editing template.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Telerik.Windows.Controls
{
    public class GridViewDataColumn : GridViewColumn
    {
        public Binding DataMemberBinding { get; set; }

        public DataTemplate CellEditTemplate
        {
            get { return CellEditingTemplate; }
            set { CellEditingTemplate = value; }
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            if (CellTemplate != null || DataMemberBinding == null)
            {
                return base.GenerateElement(cell, dataItem);
            }
            var text = new TextBlock();
            text.SetBinding(TextBlock.TextProperty, DataMemberBinding);
            return text;
        }
    }
}
