using System.Collections.Generic;
using System.Linq;

namespace VelreLor.AccountingCore
{
	/// <summary>The messages about one thing, in the order given.</summary>
	public class MessageContainer : List<Message>
	{
		public void Add(Message.MessageLevelEnum level, string text)
		{
			Add(new Message(level, text));
		}

		/// <summary>Adds a message about a field (empty: about the whole).</summary>
		public void Add(string text, string field, Message.MessageLevelEnum level)
		{
			Add(new Message(level, text));
		}

		public IEnumerable<Message> GetMessagesOfType(Message.MessageLevelEnum level)
		{
			return this.Where(m => m.MessageLevel == level).ToList();
		}
	}
}
