// 058 and 085 import Sage.Data.MetaData.ObjectFormat, but no type they use lives there; this empty
// marker lets the namespace exist.
namespace Sage.Data.MetaData.ObjectFormat
{
	internal static class NamespaceDoc
	{
	}
}
