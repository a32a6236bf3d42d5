/*
 * Holds a message id, named string parameters and a free-form payload, and converts them to and
 * from the XML form shown in the summary. Reading Xml builds a fresh document from the fields each
 * time. Setting Xml parses through MessageTypeDescriptorReader and replaces all fields.
 */
using System;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// Builds a message as XML:
	/// &lt;MessageTypeDescriptor&gt;&lt;Id&gt;id&lt;/Id&gt;&lt;Param Name="name"&gt;value&lt;/Param&gt;...&lt;Extended&gt;payload&lt;/Extended&gt;&lt;/MessageTypeDescriptor&gt;
	/// </summary>
	[Serializable]
	public class MessageTypeDescriptor : IMessageTypeDescriptor
	{
		internal const string RootElement = "MessageTypeDescriptor";
		internal const string IdElement = "Id";
		internal const string ParamElement = "Param";
		internal const string NameAttribute = "Name";
		internal const string ExtendedElement = "Extended";

		private string _messageId = String.Empty;
		/// <summary>
		/// Ordered, so parameters are written in the order their names were first set. Setting an
		/// existing name changes its value in place, and reading a missing name gives null.
		/// </summary>
		private readonly System.Collections.Specialized.OrderedDictionary _params = new System.Collections.Specialized.OrderedDictionary();
		private string _extendedXml = String.Empty;

		public MessageTypeDescriptor()
		{
		}

		public MessageTypeDescriptor(string messageId)
		{
			_messageId = messageId;
		}

		public string MessageId
		{
			get { return _messageId; }
			set { _messageId = value; }
		}

		public string this[string name]
		{
			get { return (string)_params[name]; }
			set { _params[name] = value; }
		}

		public string ExtendedXml
		{
			get { return _extendedXml; }
			set { _extendedXml = value ?? String.Empty; }
		}

		public string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement root = document.CreateElement(RootElement);
				document.AppendChild(root);
				root.AppendChild(document.CreateElement(IdElement)).InnerText = _messageId;
				foreach (System.Collections.DictionaryEntry param in _params)
				{
					XmlElement element = document.CreateElement(ParamElement);
					element.SetAttribute(NameAttribute, (string)param.Key);
					// A null parameter value is written as an empty element.
					element.InnerText = (string)param.Value ?? String.Empty;
					root.AppendChild(element);
				}
				XmlElement extended = document.CreateElement(ExtendedElement);
				// A payload that parses as XML becomes child nodes; anything else, such as "a <
				// b", is stored as escaped text.
				SetInnerXml(extended, _extendedXml);
				root.AppendChild(extended);
				return document.OuterXml;
			}
			set
			{
				// The reader parses before any field is touched, so malformed XML throws and
				// leaves this descriptor unchanged.
				MessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(value);
				_messageId = reader.MessageId;
				_params.Clear();
				foreach (XmlElement param in reader.Params)
				{
					// When two Param elements share a name, the later one's value wins.
					_params[param.GetAttribute(NameAttribute)] = param.InnerText;
				}
				_extendedXml = reader.ExtendedXml;
			}
		}

		/// <summary>Sets a payload as XML, or as text when it is no XML.</summary>
		private static void SetInnerXml(XmlElement element, string xml)
		{
			try
			{
				element.InnerXml = xml;
			}
			catch (XmlException)
			{
				element.InnerText = xml;
			}
		}
	}
}
