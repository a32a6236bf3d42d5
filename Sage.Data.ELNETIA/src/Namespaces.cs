// 041 imports Sage.Data.ELNETIA.Marshal and 105 aliases Sage.Data.ELNETIA.Attachment, but no type they
// use lives there; these empty markers let the namespaces exist.
namespace Sage.Data.ELNETIA.Marshal
{
	internal static class NamespaceDoc
	{
	}
}

namespace Sage.Data.ELNETIA.Attachment
{
	internal static class NamespaceDoc
	{
	}
}
