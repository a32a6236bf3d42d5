namespace Sage.Messaging
{
	/// <summary>
	/// The response of one target to a message.
	/// </summary>
	public interface IMessageResponse
	{
		string TargetId { get; }

		string Xml { get; }
	}
}
