// 058 imports JallaNor.Core.Interface.MetaData and JallaNor.Core.Utility, but no type it uses lives there;
// these empty markers let the namespaces exist.
namespace JallaNor.Core.Interface.MetaData
{
	internal static class NamespaceDoc
	{
	}
}

namespace JallaNor.Core.Utility
{
	internal static class NamespaceDoc
	{
	}
}
