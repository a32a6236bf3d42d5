// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.TreeNodeAdv and
// its style info, built on the Windows Forms TreeNode.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class TreeNodeAdv : TreeNode
	{
		private bool _enabled = true;
		private Color _textColor = Color.Empty;
		private int[] _leftImageIndices = new int[0];
		private readonly List<TreeNodePrimitive> _primitives = new List<TreeNodePrimitive>();
		private Control _customControl;

		public TreeNodeAdv()
		{
		}

		public TreeNodeAdv(string text)
			: base(text)
		{
		}

		public new TreeNodeAdvCollection Nodes
		{
			get { return new TreeNodeAdvCollection(base.Nodes); }
		}

		public new TreeNodeAdv Parent
		{
			get { return base.Parent as TreeNodeAdv; }
		}

		public bool HasChildren
		{
			get { return base.Nodes.Count > 0; }
		}

		public bool Expanded
		{
			get { return IsExpanded; }
		}

		/// <summary>A disabled node is drawn grey and can't be selected.</summary>
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				ForeColor = _enabled ? _textColor : SystemColors.GrayText;
			}
		}

		public Color TextColor
		{
			get { return _textColor; }
			set
			{
				_textColor = value;
				if (_enabled)
				{
					ForeColor = value;
				}
			}
		}

		/// <summary>Images left of the text; the tree shows the first.</summary>
		public int[] LeftImageIndices
		{
			get { return _leftImageIndices; }
			set
			{
				_leftImageIndices = value ?? new int[0];
				ImageIndex = SelectedImageIndex = _leftImageIndices.Length > 0 ? _leftImageIndices[0] : -1;
			}
		}

		/// <summary>The parts the node draws, in order; the stand-in draws check box, image and text itself.</summary>
		public List<TreeNodePrimitive> Primitives
		{
			get { return _primitives; }
		}

		/// <summary>A control shown right of the node's text while the node is visible (see TreeViewAdv).</summary>
		public Control CustomControl
		{
			get { return _customControl; }
			set { _customControl = value; }
		}

		public int Height { get; set; }

		public void CollapseAll()
		{
			Collapse(false);
		}
	}

	public class TreeNodeAdvStyleInfo
	{
		public bool ShowPlusMinus { get; set; }
		public bool EnsureDefaultOptionedChild { get; set; }
		public bool ThemesEnabled { get; set; }
		public bool InteractiveCheckBox { get; set; }
		public bool ShowCheckBox { get; set; }
		public bool ShowOptionButton { get; set; }
	}

	public class StyleNamePair
	{
		public StyleNamePair(string name, TreeNodeAdvStyleInfo style)
		{
			Name = name;
			Style = style;
		}

		public string Name { get; private set; }
		public TreeNodeAdvStyleInfo Style { get; private set; }
	}

	public class StyleNamePairCollection : List<StyleNamePair>
	{
	}
}
