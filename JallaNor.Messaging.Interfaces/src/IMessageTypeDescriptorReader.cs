namespace Sage.Messaging
{
	/// <summary>
	/// Reads a message (XML of a message type descriptor).
	/// </summary>
	public interface IMessageTypeDescriptorReader
	{
		string MessageId { get; }

		/// <summary>The payload of the message, as XML.</summary>
		string ExtendedXml { get; }

		/// <summary>A named parameter; null when it is not set.</summary>
		string this[string name] { get; }

		/// <summary>The nodes of the message that the XPath expression selects.</summary>
		IMessageTypeDescriptorIterator Select(string xpath);
	}
}
