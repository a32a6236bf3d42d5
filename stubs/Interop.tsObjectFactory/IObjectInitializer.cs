// Stand-in for the product's tsObjectFactory COM server (interop assembly Interop.tsObjectFactory), which is not
// available here: an initializer the factory manager keeps for the objects of a ProgID.
namespace Interop.tsObjectFactory
{
	public interface IObjectInitializer
	{
	}
}
