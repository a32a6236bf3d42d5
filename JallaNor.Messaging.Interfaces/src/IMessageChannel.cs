namespace Sage.Messaging
{
	/// <summary>
	/// A channel that carries messages to their targets. A message is a message type descriptor
	/// (see <c>MessageTypeDescriptor</c>) as XML; the response is a message response collection as XML.
	/// </summary>
	public interface IMessageChannel
	{
		/// <summary>Sends the message and returns the responses of its targets.</summary>
		string SendMessage(string messageTypeDescriptorAsXml, object argument);

		/// <summary>Posts the message; the responses are handed to <paramref name="messageResponseSink"/>, if given.</summary>
		void PostMessage(string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink);
	}
}
