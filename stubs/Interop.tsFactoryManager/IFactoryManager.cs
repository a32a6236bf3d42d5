// Stand-in for the product's factory manager COM server (interop assembly Interop.tsFactoryManager), which is not
// available here: the interface by which the suite's object factory takes object initializers.
namespace Interop.tsFactoryManager
{
	public interface IFactoryManager
	{
		/// <summary>Registers the initializer (an IObjectInitializer) of the objects of a ProgID.</summary>
		void AddInitializer(string progId, object initializer);
	}
}
