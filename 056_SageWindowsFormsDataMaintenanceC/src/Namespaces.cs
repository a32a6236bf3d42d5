// 056 imports Sage.Data.Querying and Sage.Windows.Forms.MenuItemExtensions, but no type it uses lives there;
// these empty markers let the namespaces exist.
namespace Sage.Data.Querying
{
	internal static class NamespaceDoc
	{
	}
}

namespace Sage.Windows.Forms.MenuItemExtensions
{
	internal static class NamespaceDoc
	{
	}
}
