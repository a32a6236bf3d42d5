/*
 * Keeps the responses in the order they arrive, whether through Add, by parsing XML in the
 * constructor, or through Merge. The success count is recounted on each call by scanning for
 * ISuccessResponse, and every other response counts as an error. Xml writes every response back
 * into one MessageResponses element, which the XML constructor reads again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Sage.Messaging
{
	/// <summary>
	/// The responses of all targets of a message; its XML is a &lt;MessageResponses&gt; element
	/// holding each response (see <see cref="MessageResponse"/>).
	/// </summary>
	[Serializable]
	public class MessageResponseCollection : IMessageResponses, IMessageResponses2
	{
		private readonly List<IMessageResponse> _responses = new List<IMessageResponse>();

		public MessageResponseCollection()
		{
		}

		/// <summary>
		/// The responses of the XML: a response collection, or one response. Empty XML gives no
		/// responses.
		/// </summary>
		/// <exception cref="XmlException">The XML is no response.</exception>
		public MessageResponseCollection(string xml)
		{
			if (String.IsNullOrEmpty(xml))
			{
				return;
			}
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			// LoadXml succeeded, so DocumentElement is set; a collection and a single response are
			// the two shapes accepted.
			if (document.DocumentElement.Name == MessageResponse.CollectionElement)
			{
				foreach (XmlNode node in document.DocumentElement.ChildNodes)
				{
					// Inside a collection, non-element nodes such as whitespace or comments, and
					// elements that are no known response, are skipped rather than rejected.
					MessageResponse response = node is XmlElement ? MessageResponse.FromElement((XmlElement)node) : null;
					if (response != null)
					{
						_responses.Add(response);
					}
				}
			}
			else
			{
				MessageResponse response = MessageResponse.FromElement(document.DocumentElement);
				if (response == null)
				{
					throw new XmlException(String.Format("'{0}' is no message response.", document.DocumentElement.Name));
				}
				_responses.Add(response);
			}
		}

		public void Add(IMessageResponse response)
		{
			_responses.Add(response);
		}

		public int Count
		{
			get { return _responses.Count; }
		}

		public int SuccessCount
		{
			get { return SuccessList.Count; }
		}

		public ISuccessResponses Successes
		{
			get { return new SuccessResponseCollection(SuccessList); }
		}

		public int ErrorCount
		{
			// Anything that is not an ISuccessResponse counts as an error; for example, 3
			// responses with 1 success give 2.
			get { return _responses.Count - SuccessCount; }
		}

		public void ThrowExceptionIfErrorExists()
		{
			StringBuilder messages = new StringBuilder();
			foreach (IMessageResponse response in _responses)
			{
				IErrorResponse error = response as IErrorResponse;
				if (error != null)
				{
					// Only IErrorResponse entries are listed, one "TargetId: Message" line each,
					// joined by new lines; for example, errors from A and B give "A: …" and "B: …"
					// on two lines.
					messages.AppendFormat("{0}{1}: {2}", messages.Length > 0 ? Environment.NewLine : String.Empty, error.TargetId, error.Message);
				}
			}
			if (messages.Length > 0)
			{
				throw new ApplicationException(messages.ToString());
			}
		}

		void IMessageResponses2.Merge(IMessageResponses responses)
		{
			// A collection of another type is copied by reading back its XML, so only what that
			// XML holds is merged.
			MessageResponseCollection other = responses as MessageResponseCollection ?? new MessageResponseCollection(responses.Xml);
			_responses.AddRange(other._responses);
		}

		public string Xml
		{
			get
			{
				XmlDocument document = new XmlDocument();
				XmlElement root = document.CreateElement(MessageResponse.CollectionElement);
				document.AppendChild(root);
				foreach (IMessageResponse response in _responses)
				{
					// Responses of other IMessageResponse types are rebuilt from their TargetId
					// and Xml through Create, which turns XML that is no response into an error
					// response, so that ToElement can write each of them.
					MessageResponse own = response as MessageResponse ?? MessageResponse.Create(response.TargetId, response.Xml) as MessageResponse;
					root.AppendChild(own.ToElement(document));
				}
				return document.OuterXml;
			}
		}

		private List<ISuccessResponse> SuccessList
		{
			// Built anew on each access, so SuccessCount and Successes reflect the responses held
			// at that moment.
			get
			{
				List<ISuccessResponse> successes = new List<ISuccessResponse>();
				foreach (IMessageResponse response in _responses)
				{
					if (response is ISuccessResponse)
					{
						successes.Add((ISuccessResponse)response);
					}
				}
				return successes;
			}
		}
	}
}
