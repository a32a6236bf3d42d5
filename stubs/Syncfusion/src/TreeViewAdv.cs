// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.TreeViewAdv,
// built on the Windows Forms TreeView. Its nodes are TreeNodeAdv; the designer's look-and-feel
// settings are kept as plain values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	public delegate void TreeNodeAdvEventHandler(object sender, TreeNodeAdvEventArgs e);

	public class TreeNodeAdvEventArgs : EventArgs
	{
		public TreeNodeAdvEventArgs(TreeNodeAdv node)
		{
			Node = node;
		}

		public TreeNodeAdv Node { get; private set; }
	}

	public class TreeViewAdv : TreeView, ISupportInitialize
	{
		private readonly StyleNamePairCollection _baseStylePairs = new StyleNamePairCollection();
		private readonly TreeViewAdvToolTip _toolTip = new TreeViewAdvToolTip();
		private readonly TreeViewAdvToolTip _helpText = new TreeViewAdvToolTip();

		public TreeViewAdv()
		{
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		/// <summary>Raised after a node is selected, with no node arguments.</summary>
		public new event EventHandler AfterSelect;

		/// <summary>Raised after a node's check box changes.</summary>
		public new event TreeNodeAdvEventHandler AfterCheck;

		public TreeViewAdvToolTip ToolTipControl { get { return _toolTip; } }
		public TreeViewAdvToolTip HelpTextControl { get { return _helpText; } }
		public StyleNamePairCollection BaseStylePairs { get { return _baseStylePairs; } }

		public BrushInfo BackgroundColor { get; set; }
		public BrushInfo SelectedNodeBackground { get; set; }
		public BrushInfo InactiveSelectedNodeBackground { get; set; }
		public Color SelectedNodeForeColor { get; set; }
		public Color InactiveSelectedNodeForeColor { get; set; }
		public Color BorderColor { get; set; }
		public Border3DStyle Border3DStyle { get; set; }
		public ButtonBorderStyle BorderSingle { get; set; }
		public bool AllowKeyboardSearch { get; set; }
		public bool AllowMouseBasedSelection { get; set; }
		public bool EnableIntelliMouse { get; set; }
		public bool HorizontalThumbTrack { get; set; }
		public bool VerticalThumbTrack { get; set; }
		public bool ShowDragNodeCue { get; set; }
		public bool SmartSizeBox { get; set; }
		public bool TransparentControls { get; set; }
		public bool ThemesEnabled { get; set; }
		/// <summary>
		/// In this stub VScrollPos only stores the number and leaves the view where it is, whereas
		/// in Syncfusion it reads and sets the tree's vertical scroll position.
		/// </summary>
		public int VScrollPos { get; set; }

		/// <summary>
		/// Both this and ShowCheckBoxes read and write the one Windows Forms CheckBoxes flag, so
		/// setting either changes the other; in Syncfusion they are separate settings, one showing
		/// the boxes and one letting the user toggle them.
		/// </summary>
		public bool InteractiveCheckBoxes
		{
			get { return CheckBoxes; }
			set { CheckBoxes = value; }
		}

		public bool ShowCheckBoxes
		{
			get { return CheckBoxes; }
			set { CheckBoxes = value; }
		}

		public ImageList LeftImageList
		{
			get { return ImageList; }
			set { ImageList = value; }
		}

		public new TreeNodeAdvCollection Nodes
		{
			get { return new TreeNodeAdvCollection(base.Nodes); }
		}

		public new TreeNodeAdv SelectedNode
		{
			get { return base.SelectedNode as TreeNodeAdv; }
			set { base.SelectedNode = value; }
		}

		/// <summary>The checked nodes at every level, in tree order.</summary>
		public List<TreeNodeAdv> CheckedNodes
		{
			get
			{
				List<TreeNodeAdv> nodes = new List<TreeNodeAdv>();
				AddChecked(base.Nodes, nodes);
				return nodes;
			}
		}

		private static void AddChecked(TreeNodeCollection level, List<TreeNodeAdv> nodes)
		{
			foreach (TreeNode node in level)
			{
				if (node.Checked && node is TreeNodeAdv)
				{
					nodes.Add((TreeNodeAdv)node);
				}
				AddChecked(node.Nodes, nodes);
			}
		}

		/// <summary>Shows each visible node's custom control right of its text, and hides the others'.</summary>
		private void PlaceCustomControls(TreeNodeCollection level)
		{
			foreach (TreeNode node in level)
			{
				Control control = node is TreeNodeAdv ? ((TreeNodeAdv)node).CustomControl : null;
				if (control != null)
				{
					Point location = new Point(node.Bounds.Right + 8, node.Bounds.Top);
					bool visible = node.IsVisible && !node.Bounds.IsEmpty;
					if (control.Parent != this)
					{
						control.Parent = this;
					}
					if (control.Visible != visible || control.Location != location)
					{
						control.Visible = visible;
						control.Location = location;
					}
				}
				PlaceCustomControls(node.Nodes);
			}
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout(levent);
			PlaceCustomControls(base.Nodes);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PlaceCustomControls(base.Nodes);
		}

		protected override void OnAfterExpand(TreeViewEventArgs e)
		{
			base.OnAfterExpand(e);
			PlaceCustomControls(base.Nodes);
		}

		protected override void OnAfterCollapse(TreeViewEventArgs e)
		{
			base.OnAfterCollapse(e);
			PlaceCustomControls(base.Nodes);
		}

		/// <summary>The node at a point of the client area, or null.</summary>
		public TreeNodeAdv PointToNode(Point pt)
		{
			return GetNodeAt(pt) as TreeNodeAdv;
		}

		/// <summary>Where the mouse last was, in client coordinates.</summary>
		public Point LastMousePositionToClient()
		{
			return PointToClient(Control.MousePosition);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (AfterSelect != null)
			{
				AfterSelect(this, EventArgs.Empty);
			}
		}

		protected override void OnAfterCheck(TreeViewEventArgs e)
		{
			base.OnAfterCheck(e);
			if (AfterCheck != null)
			{
				AfterCheck(this, new TreeNodeAdvEventArgs(e.Node as TreeNodeAdv));
			}
		}

		protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
		{
			// A disabled node can't be chosen.
			TreeNodeAdv node = e.Node as TreeNodeAdv;
			if (node != null && !node.Enabled)
			{
				e.Cancel = true;
			}
			base.OnBeforeSelect(e);
		}
	}

	/// <summary>The tree's tooltip and help-text areas: a label with a popup host.</summary>
	public class TreeViewAdvToolTip : Label
	{
		private readonly PopupHost _popupHost = new PopupHost();

		public TreeViewAdvToolTip()
		{
			Visible = false;
		}

		public event EventHandler Popup;

		public PopupHost PopupHost { get { return _popupHost; } }
		public BrushInfo BackgroundColor { get; set; }
		public Border3DStyle Border3DStyle { get; set; }
		public ButtonBorderStyle BorderSingle { get; set; }
		public bool IgnoreKeys { get; set; }
		public bool IgnoreMouseMessages { get; set; }
		public int RestrictWidth { get; set; }

	}

	/// <summary>Where a tooltip pops up, and whether it shows; the stand-in never pops one up.</summary>
	public class PopupHost
	{
		private bool _showing;

		public Point Location { get; set; }

		public bool IsShowing()
		{
			return _showing;
		}

		public void HidePopup()
		{
			_showing = false;
		}
	}
}
