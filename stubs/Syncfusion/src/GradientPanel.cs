// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.GradientPanel,
// a Windows Forms Panel that fills itself with its BrushInfo's colours.
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Syncfusion.Drawing;

namespace Syncfusion.Windows.Forms.Tools
{
	public class GradientPanel : Panel, ISupportInitialize
	{
		public void BeginInit() { }
		public void EndInit() { }

		private BrushInfo _background;

		public BrushInfo BackgroundColor
		{
			get { return _background; }
			set { _background = value; Invalidate(); }
		}

		/// <summary>
		/// BorderColor and Border3DStyle are only stored, and no border is drawn, whereas
		/// Syncfusion's panel paints its border with them.
		/// </summary>
		public Color BorderColor { get; set; }
		public Border3DStyle Border3DStyle { get; set; }

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			base.OnPaintBackground(e);
			if (_background == null || _background.BackColor.IsEmpty || ClientRectangle.Width <= 0 || ClientRectangle.Height <= 0)
			{
				return;
			}
			if (_background.Style == GradientStyle.None || _background.ForeColor.IsEmpty)
			{
				using (Brush brush = new SolidBrush(_background.BackColor))
					e.Graphics.FillRectangle(brush, ClientRectangle);
				return;
			}
			LinearGradientMode mode = _background.Style == GradientStyle.Horizontal ? LinearGradientMode.Horizontal
				: _background.Style == GradientStyle.Vertical ? LinearGradientMode.Vertical : LinearGradientMode.ForwardDiagonal;
			using (Brush brush = new LinearGradientBrush(ClientRectangle, _background.BackColor, _background.ForeColor, mode))
				e.Graphics.FillRectangle(brush, ClientRectangle);
		}
	}
}
