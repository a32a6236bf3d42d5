using System;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// The response of one target, as XML: a &lt;SuccessResponse TargetId=".."&gt; with its
	/// &lt;ReturnParam&gt; elements, or an &lt;ErrorResponse TargetId=".."&gt; with its &lt;Message&gt;.
	/// The responses of a message are a &lt;MessageResponses&gt; collection of these.
	/// </summary>
	[Serializable]
	public abstract class MessageResponse : IMessageResponse
	{
		internal const string CollectionElement = "MessageResponses";
		internal const string TargetIdAttribute = "TargetId";

		private string _targetId = String.Empty;

		public string TargetId
		{
			get { return _targetId; }
			set { _targetId = value ?? String.Empty; }
		}

		public string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				document.AppendChild(ToElement(document));
				return document.OuterXml;
			}
		}

		internal abstract XmlElement ToElement(XmlDocument document);

		/// <summary>True when the XML is a response collection.</summary>
		public static bool IsMessageResponseCollection(string xml)
		{
			XmlElement root = TryLoad(xml);
			return root != null && root.Name == CollectionElement;
		}

		/// <summary>
		/// The response that the XML holds, for the target <paramref name="targetId"/> when it names
		/// none: an empty answer is a success, an answer that is no response is an error.
		/// </summary>
		public static IMessageResponse Create(string targetId, string xml)
		{
			MessageResponse response;
			XmlElement root = TryLoad(xml);
			if (String.IsNullOrEmpty(xml))
			{
				response = new SuccessResponse(targetId);
			}
			else if (root == null || (response = FromElement(root)) == null)
			{
				response = new ErrorResponse(targetId, String.Format("Unexpected response: {0}", xml));
			}
			if (response.TargetId.Length == 0)
			{
				response.TargetId = targetId;
			}
			return response;
		}

		internal static MessageResponse FromElement(XmlElement element)
		{
			if (element.Name == SuccessResponse.Element)
			{
				return new SuccessResponse(element);
			}
			if (element.Name == ErrorResponse.Element)
			{
				return new ErrorResponse(element);
			}
			return null;
		}

		internal static XmlElement TryLoad(string xml)
		{
			if (String.IsNullOrEmpty(xml))
			{
				return null;
			}
			try
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(xml);
				return document.DocumentElement;
			}
			catch (XmlException)
			{
				return null;
			}
		}
	}
}
