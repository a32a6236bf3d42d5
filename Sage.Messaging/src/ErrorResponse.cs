/*
 * An error response is built from a text, from an exception (its type name and message), or from
 * its own XML element. ToElement writes it back as an ErrorResponse element with a TargetId
 * attribute and a Message child.
 */
using System;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// The response of a target that failed, with the message of the failure.
	/// </summary>
	[Serializable]
	public class ErrorResponse : MessageResponse, IErrorResponse
	{
		internal const string Element = "ErrorResponse";
		private const string MessageElement = "Message";

		private string _message = String.Empty;

		public ErrorResponse()
		{
		}

		public ErrorResponse(string targetId, string message)
		{
			TargetId = targetId;
			Message = message;
		}

		/// <summary>
		/// For example, an InvalidOperationException with the message "Busy" gives
		/// "System.InvalidOperationException: Busy".
		/// </summary>
		public ErrorResponse(string targetId, Exception exception)
			: this(targetId, String.Format("{0}: {1}", exception.GetType().FullName, exception.Message))
		{
		}

		internal ErrorResponse(XmlElement element)
		{
			TargetId = element.GetAttribute(TargetIdAttribute);
			XmlNode message = element.SelectSingleNode(MessageElement);
			// A missing Message child reads as an empty message.
			Message = message == null ? String.Empty : message.InnerText;
		}

		public string Message
		{
			get { return _message; }
			set { _message = value ?? String.Empty; }
		}

		internal override XmlElement ToElement(XmlDocument document)
		{
			XmlElement element = document.CreateElement(Element);
			element.SetAttribute(TargetIdAttribute, TargetId);
			element.AppendChild(document.CreateElement(MessageElement)).InnerText = _message;
			return element;
		}
	}
}
