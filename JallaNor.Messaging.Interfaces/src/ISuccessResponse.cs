namespace Sage.Messaging
{
	/// <summary>
	/// A response of a target that handled the message, with its return parameters.
	/// </summary>
	public interface ISuccessResponse : IMessageResponse
	{
		IReturnParams ReturnParams { get; }
	}
}
