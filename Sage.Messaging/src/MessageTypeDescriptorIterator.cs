/*
 * Adapts an XPath node iterator to the messaging iterator interface, exposing each selected node's
 * markup and text.
 */
using System.Xml.XPath;

namespace Sage.Messaging
{
	/// <summary>
	/// Iterates over the nodes that <see cref="MessageTypeDescriptorReader.Select"/> found.
	/// </summary>
	internal class MessageTypeDescriptorIterator : IMessageTypeDescriptorIterator
	{
		private readonly XPathNodeIterator _iterator;

		public MessageTypeDescriptorIterator(XPathNodeIterator iterator)
		{
			_iterator = iterator;
		}

		public bool MoveNext()
		{
			return _iterator.MoveNext();
		}

		public string Current
		{
			// Valid only after MoveNext has returned true. Current gives the node's markup, and
			// Value gives its text content.
			get { return _iterator.Current.OuterXml; }
		}

		public string Value
		{
			get { return _iterator.Current.Value; }
		}
	}
}
