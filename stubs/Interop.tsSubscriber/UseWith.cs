// Stand-in for the product's subscriber interfaces (interop assembly Interop.tsSubscriber), which are
// not available here. What a subscribing object is used with; the members are the stand-in's own.
namespace Interop.tsSubscriber
{
	public enum UseWith
	{
		None = 0,
		All = 1
	}
}
