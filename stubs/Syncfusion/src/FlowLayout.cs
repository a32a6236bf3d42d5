// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.FlowLayout, a
// layout component that lines up a container's children left to right, wrapping as needed.
using System.ComponentModel;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public enum FlowAlignment
	{
		Near,
		Center,
		Far
	}

	public class FlowLayout : Component, ISupportInitialize
	{
		private Control _container;

		public void BeginInit() { }
		public void EndInit() { }

		public FlowLayout(IContainer container)
		{
			container.Add(this);
		}

		public FlowAlignment Alignment { get; set; }

		public Control ContainerControl
		{
			get { return _container; }
			set
			{
				if (_container != null)
				{
					_container.Layout -= OnLayout;
				}
				_container = value;
				if (_container != null)
				{
					_container.Layout += OnLayout;
				}
			}
		}

		private void OnLayout(object sender, LayoutEventArgs e)
		{
			int width = _container.ClientSize.Width;
			int x = 0, y = 0, rowHeight = 0, rowStart = 0;
			Control[] children = new Control[_container.Controls.Count];
			_container.Controls.CopyTo(children, 0);
			for (int i = 0; i < children.Length; i++)
			{
				Control child = children[i];
				if (!child.Visible)
				{
					continue;
				}
				if (x > 0 && x + child.Width > width)
				{
					Align(children, rowStart, i, width - x);
					x = 0;
					y += rowHeight;
					rowHeight = 0;
					rowStart = i;
				}
				child.Location = new System.Drawing.Point(x, y);
				x += child.Width;
				rowHeight = System.Math.Max(rowHeight, child.Height);
			}
			Align(children, rowStart, children.Length, width - x);
		}

		private void Align(Control[] children, int from, int to, int spare)
		{
			int shift = Alignment == FlowAlignment.Center ? spare / 2 : Alignment == FlowAlignment.Far ? spare : 0;
			for (int i = from; i < to; i++)
			{
				if (children[i].Visible)
				{
					children[i].Left += shift;
				}
			}
		}
	}
}
