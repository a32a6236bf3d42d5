namespace Sage.Messaging
{
	/// <summary>
	/// A target that receives messages and answers with a message response (XML).
	/// </summary>
	public interface IMessageTargetWithReturn
	{
		string ReceiveMessage(string xmlTypeDescriptor, object argument);
	}
}
