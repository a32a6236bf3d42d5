// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.NodePositions, where a moved
// TreeNodeAdv lands beside its target node.
namespace Syncfusion.Windows.Forms.Tools
{
	public enum NodePositions
	{
		Above,
		Below
	}
}
