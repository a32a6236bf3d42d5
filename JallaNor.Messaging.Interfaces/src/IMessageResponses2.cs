namespace Sage.Messaging
{
	/// <summary>
	/// A response collection that takes in the responses of another.
	/// </summary>
	public interface IMessageResponses2
	{
		void Merge(IMessageResponses responses);
	}
}
