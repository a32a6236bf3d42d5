namespace Sage.Messaging
{
	/// <summary>
	/// A response of a target that failed.
	/// </summary>
	public interface IErrorResponse : IMessageResponse
	{
		string Message { get; }
	}
}
