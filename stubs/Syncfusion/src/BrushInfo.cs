// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Drawing.BrushInfo, a fill described
// by a style and colors; the stand-in paints it as its first color.
using System.Drawing;

namespace Syncfusion.Drawing
{
	public enum GradientStyle
	{
		None,
		Vertical,
		Horizontal,
		Diagonal
	}

	public class BrushInfo
	{
		public BrushInfo()
			: this(Color.Empty)
		{
		}

		public BrushInfo(Color color)
		{
			BackColor = color;
			Style = GradientStyle.None;
		}

		public BrushInfo(GradientStyle style, Color color1, Color color2)
		{
			Style = style;
			BackColor = color1;
			ForeColor = color2;
		}

		public GradientStyle Style { get; private set; }
		public Color BackColor { get; private set; }
		public Color ForeColor { get; private set; }
	}
}
