// Stand-in for the product's data file resolver COM server (interop assembly Interop.tsDataFileResolver), which is
// not available here: the resolver of data file names, the interface of objects that need one, and its
// initializer. The stand-in's data files are the tables of the active data connection's folder, so there
// is nothing to resolve.
using System.Runtime.InteropServices;
using Interop.tsObjectFactory;

namespace Interop.tsDataFileResolver
{
	public interface IDataFileResolver
	{
	}

	public interface IRequireDataFileResolver
	{
		void SetDataFileResolver(IDataFileResolver resolver);
	}

	public interface IDataFileResolverInitializer
	{
		IDataFileResolver DataFileResolver { get; set; }
	}

	[ProgId("Solvinor.tsDataFileResolver.DataFileResolver")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataFileResolverClass : IDataFileResolver
	{
	}

	[ProgId("Solvinor.tsDataFileResolver.DataFileResolverInitializer")]
	[ClassInterface(ClassInterfaceType.None)]
	public class DataFileResolverInitializerClass : IDataFileResolverInitializer, IObjectInitializer
	{
		public IDataFileResolver DataFileResolver { get; set; }
	}
}
