// Stand-in for Syncfusion: 058 imports Syncfusion.Windows.Tools.Controls but uses no type of it; this
// empty marker lets the namespace exist.
namespace Syncfusion.Windows.Tools.Controls
{
	internal static class NamespaceDoc
	{
	}
}
