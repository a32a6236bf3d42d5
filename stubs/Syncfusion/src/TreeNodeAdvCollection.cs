// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.TreeNodeAdvCollection,
// the TreeNodeAdv children of a tree or node, over the Windows Forms node collection.
using System.Collections;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class TreeNodeAdvCollection : IEnumerable
	{
		private readonly TreeNodeCollection _nodes;

		internal TreeNodeAdvCollection(TreeNodeCollection nodes)
		{
			_nodes = nodes;
		}

		public int Count
		{
			get { return _nodes.Count; }
		}

		public TreeNodeAdv this[int index]
		{
			get { return (TreeNodeAdv)_nodes[index]; }
		}

		public int Add(TreeNodeAdv node)
		{
			return _nodes.Add(node);
		}

		public void Insert(int index, TreeNodeAdv node)
		{
			_nodes.Insert(index, node);
		}

		public void Remove(TreeNodeAdv node)
		{
			_nodes.Remove(node);
		}

		public void Clear()
		{
			_nodes.Clear();
		}

		public IEnumerator GetEnumerator()
		{
			return _nodes.GetEnumerator();
		}
	}
}
