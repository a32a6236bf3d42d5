namespace Sage.Messaging
{
	/// <summary>
	/// A target that receives messages and gives no response of its own.
	/// </summary>
	public interface IMessageTarget
	{
		void ReceiveMessage(string xmlTypeDescriptor, object argument);
	}
}
