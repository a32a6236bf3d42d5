/*
 * Parses a message once in the constructor and answers queries against that document: id,
 * parameters, payload and arbitrary XPath selections. Each property searches the document anew on
 * every call.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// Reads a message written by <see cref="MessageTypeDescriptor"/>.
	/// </summary>
	public class MessageTypeDescriptorReader : IMessageTypeDescriptorReader
	{
		private readonly XmlDocument _document = new XmlDocument();

		/// <exception cref="XmlException">The message is no XML.</exception>
		public MessageTypeDescriptorReader(string messageTypeDescriptorAsXml)
		{
			_document.LoadXml(messageTypeDescriptorAsXml);
		}

		public string MessageId
		{
			get
			{
				// Looks only at direct children of the root. With no Id element, the id is empty
				// rather than null.
				XmlNode id = _document.DocumentElement.SelectSingleNode(MessageTypeDescriptor.IdElement);
				return id == null ? String.Empty : id.InnerText;
			}
		}

		public string this[string name]
		{
			get
			{
				// Returns the first parameter of that name, whereas MessageTypeDescriptor's Xml
				// setter keeps the last one. Null means there is no such parameter.
				foreach (XmlElement param in Params)
				{
					if (param.GetAttribute(MessageTypeDescriptor.NameAttribute) == name)
					{
						return param.InnerText;
					}
				}
				return null;
			}
		}

		public string ExtendedXml
		{
			get
			{
				XmlNode extended = _document.DocumentElement.SelectSingleNode(MessageTypeDescriptor.ExtendedElement);
				return extended == null ? String.Empty : extended.InnerXml;
			}
		}

		public IMessageTypeDescriptorIterator Select(string xpath)
		{
			// The navigator starts at the document node, so absolute paths such as
			// /MessageTypeDescriptor/Param work.
			return new MessageTypeDescriptorIterator(_document.CreateNavigator().Select(xpath));
		}

		internal IEnumerable<XmlElement> Params
		{
			get
			{
				foreach (XmlNode node in _document.DocumentElement.SelectNodes(MessageTypeDescriptor.ParamElement))
				{
					yield return (XmlElement)node;
				}
			}
		}
	}
}
