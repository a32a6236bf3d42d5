// The parts import Sage.AOF.ClientMarkets, Sage.AOF.Attributes and Sage.AOF.Serialization, but no
// type they use lives there; these empty markers let the namespaces exist.
namespace Sage.AOF.ClientMarkets
{
	internal static class NamespaceDoc
	{
	}
}

namespace Sage.AOF.Attributes
{
	internal static class NamespaceDoc
	{
	}
}

namespace Sage.AOF.Serialization
{
	internal static class NamespaceDoc
	{
	}
}
