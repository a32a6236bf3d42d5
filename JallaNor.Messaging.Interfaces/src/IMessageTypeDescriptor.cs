namespace Sage.Messaging
{
	/// <summary>
	/// Builds a message: its id, named parameters and an extended XML payload.
	/// </summary>
	public interface IMessageTypeDescriptor
	{
		/// <summary>The id that routes the message.</summary>
		string MessageId { get; set; }

		/// <summary>The whole message as XML.</summary>
		string Xml { get; set; }

		/// <summary>The payload of the message, as XML.</summary>
		string ExtendedXml { get; set; }

		/// <summary>A named parameter; null when it is not set.</summary>
		string this[string name] { get; set; }
	}
}
