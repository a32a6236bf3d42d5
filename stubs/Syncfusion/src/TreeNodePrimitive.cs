// Stand-in for Syncfusion's Windows Forms controls: the parts a TreeNodeAdv draws (TreeNodePrimitive)
// and their kinds. The stand-in keeps them as plain values.
namespace Syncfusion.Windows.Forms.Tools
{
	public enum PredefinedPrimitiveTypes
	{
		CheckBox,
		LeftImages,
		Text,
		CustomControl
	}

	public class TreeNodePrimitive
	{
		public TreeNodePrimitive(int index, PredefinedPrimitiveTypes type)
		{
			Index = index;
			Type = type;
		}

		public int Index { get; private set; }
		public PredefinedPrimitiveTypes Type { get; private set; }
	}
}
