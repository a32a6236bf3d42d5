// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Grid.GridControl, an
// unbound grid whose cells hold their own values.
namespace Syncfusion.Windows.Forms.Grid
{
	public class GridControl : GridControlBase
	{
		public GridControl()
		{
			View.AllowUserToAddRows = false;
			View.AllowUserToDeleteRows = false;
		}
	}
}
