// 095 and 098 import Sage.Windows.Forms.Controls.Elements, but no type they use lives there; this
// empty marker lets the namespace exist.
namespace Sage.Windows.Forms.Controls.Elements
{
	internal static class NamespaceDoc
	{
	}
}
