// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.TreeViewAdvDragHighlightTracker,
// which works out where a node dragged over a TreeViewAdv would drop: above, on or below the
// node under the pointer, as the handler of QueryAllowedPositionsForNode allows.
using System;
using System.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	[Flags]
	public enum TreeViewDropPositions
	{
		None = 0,
		AboveSelectedNode = 1,
		OnSelectedNode = 2,
		BelowSelectedNode = 4
	}

	public delegate void QueryAllowedPositionsEventHandler(object sender, QueryAllowedPositionsEventArgs e);

	public class QueryAllowedPositionsEventArgs : EventArgs
	{
		public QueryAllowedPositionsEventArgs(TreeNodeAdv highlightNode, TreeViewDropPositions newDropPosition)
		{
			HighlightNode = highlightNode;
			NewDropPosition = newDropPosition;
			AllowedPositions = TreeViewDropPositions.AboveSelectedNode | TreeViewDropPositions.OnSelectedNode | TreeViewDropPositions.BelowSelectedNode;
			ShowSelectionHighlight = true;
		}

		public TreeNodeAdv HighlightNode { get; private set; }
		public TreeViewDropPositions NewDropPosition { get; private set; }
		public TreeViewDropPositions AllowedPositions { get; set; }
		public bool ShowSelectionHighlight { get; set; }
	}

	public class TreeViewAdvDragHighlightTracker
	{
		private readonly TreeViewAdv _tree;

		public TreeViewAdvDragHighlightTracker(TreeViewAdv tree)
		{
			_tree = tree;
			EdgeSensitivityOnTop = EdgeSensitivityAtBottom = 4;
		}

		public event QueryAllowedPositionsEventHandler QueryAllowedPositionsForNode;

		public TreeNodeAdv HighlightNode { get; private set; }
		public TreeViewDropPositions DropPosition { get; private set; }
		public int EdgeSensitivityOnTop { get; set; }
		public int EdgeSensitivityAtBottom { get; set; }

		/// <summary>Tracks <paramref name="node"/> under the pointer at <paramref name="pt"/> (tree client coordinates).</summary>
		public void SetHighlightNode(TreeNodeAdv node, Point pt)
		{
			if (node == null)
			{
				ClearHighlightNode();
				return;
			}
			Rectangle bounds = node.Bounds;
			TreeViewDropPositions wanted = pt.Y < bounds.Top + EdgeSensitivityOnTop ? TreeViewDropPositions.AboveSelectedNode
				: pt.Y >= bounds.Bottom - EdgeSensitivityAtBottom ? TreeViewDropPositions.BelowSelectedNode
				: TreeViewDropPositions.OnSelectedNode;
			QueryAllowedPositionsEventArgs args = new QueryAllowedPositionsEventArgs(node, wanted);
			if (QueryAllowedPositionsForNode != null)
			{
				QueryAllowedPositionsForNode(this, args);
			}
			DropPosition = Nearest(wanted, args.AllowedPositions, pt.Y < bounds.Top + bounds.Height / 2);
			HighlightNode = DropPosition == TreeViewDropPositions.None ? null : node;
			if (args.ShowSelectionHighlight && HighlightNode != null)
			{
				_tree.SelectedNode = HighlightNode;
			}
		}

		public void ClearHighlightNode()
		{
			HighlightNode = null;
			DropPosition = TreeViewDropPositions.None;
		}

		private static TreeViewDropPositions Nearest(TreeViewDropPositions wanted, TreeViewDropPositions allowed, bool upperHalf)
		{
			if ((allowed & wanted) != 0)
				return wanted;
			if ((allowed & TreeViewDropPositions.OnSelectedNode) != 0)
				return TreeViewDropPositions.OnSelectedNode;
			TreeViewDropPositions edge = upperHalf ? TreeViewDropPositions.AboveSelectedNode : TreeViewDropPositions.BelowSelectedNode;
			if ((allowed & edge) != 0)
				return edge;
			return allowed & (TreeViewDropPositions.AboveSelectedNode | TreeViewDropPositions.BelowSelectedNode);
		}
	}
}
