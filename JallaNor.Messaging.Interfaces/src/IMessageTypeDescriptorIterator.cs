namespace Sage.Messaging
{
	/// <summary>
	/// Iterates over the nodes selected from a message.
	/// </summary>
	public interface IMessageTypeDescriptorIterator
	{
		bool MoveNext();

		/// <summary>The outer XML of the current node.</summary>
		string Current { get; }

		/// <summary>The text value of the current node.</summary>
		string Value { get; }
	}
}
