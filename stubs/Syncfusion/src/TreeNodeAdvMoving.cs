// Stand-in for Syncfusion's Windows Forms controls: TreeNodeAdv.Move and TreeViewAdv.GetNodeAtPoint,
// over the Windows Forms tree (added as a new file,
// beside the stand-in's classes, for 073's report tree).
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public static class TreeNodeAdvMoving
	{
		/// <summary>Moves the node out of its place to just above or below the target, among the target's siblings.</summary>
		public static void Move(this TreeNodeAdv node, TreeNodeAdv target, NodePositions position)
		{
			node.Remove();
			TreeNode targetNode = target;
			TreeNodeCollection siblings = targetNode.Parent != null ? targetNode.Parent.Nodes : targetNode.TreeView.Nodes;
			siblings.Insert(position == NodePositions.Above ? target.Index : target.Index + 1, node);
		}

		/// <summary>Moves the node out of its place to the end of the collection.</summary>
		public static void Move(this TreeNodeAdv node, TreeNodeAdvCollection nodes)
		{
			node.Remove();
			nodes.Add(node);
		}

		public static TreeNodeAdv GetNodeAtPoint(this TreeViewAdv tree, Point point)
		{
			return tree.GetNodeAt(point) as TreeNodeAdv;
		}
	}
}
