// Stand-in for Syncfusion's Windows Forms controls: Syncfusion.Windows.Forms.Tools.ToolStripEx,
// the Windows Forms ToolStrip with the ribbon-style settings kept as plain values.
using System.Drawing;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Tools
{
	public class ToolStripEx : ToolStrip
	{
		public enum ColorScheme
		{
			Blue,
			Silver,
			Black,
			Managed
		}

		public enum ToolStripExState
		{
			Normal,
			Collapsed
		}

		public ColorScheme OfficeColorScheme { get; set; }
		public ToolStripExState State { get; set; }
		public bool ShowCaption { get; set; }
		public Image Image { get; set; }
		public Image CollapsedDropDownButtonImage { get; set; }
		public string CollapsedDropDownButtonText { get; set; }
	}
}
