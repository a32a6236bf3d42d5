using System;
using System.Collections;
using System.Collections.Generic;

namespace Sage.Messaging
{
	/// <summary>
	/// The messages of a routing catalog, one for each message id.
	/// </summary>
	[Serializable]
	public class RoutingCatalogMessageCollection : IRoutingCatalogMessages, IEnumerable
	{
		private readonly List<IRoutingCatalogMessage> _messages = new List<IRoutingCatalogMessage>();

		public IRoutingCatalogMessage Find(string messageId)
		{
			return _messages.Find(delegate(IRoutingCatalogMessage message) { return message.MessageId == messageId; });
		}

		/// <summary>Adds the message, in place of a message of the same id.</summary>
		public void Add(IRoutingCatalogMessage message)
		{
			Remove(message.MessageId);
			_messages.Add(message);
		}

		public void Remove(string messageId)
		{
			_messages.RemoveAll(delegate(IRoutingCatalogMessage message) { return message.MessageId == messageId; });
		}

		public int Count
		{
			get { return _messages.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _messages.GetEnumerator();
		}
	}
}
