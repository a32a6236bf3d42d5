/*
 * Contract that takes transform context in Initialize and turns data and a parameter string into a
 * value.
 */
namespace Sage.Business.Transportation
{
	public interface ITransformer
	{
		void Initialize(ITransformInformation migrator);
		object Transform(string parameters, params object[] data);
	}
}
