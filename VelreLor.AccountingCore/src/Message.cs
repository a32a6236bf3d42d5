namespace VelreLor.AccountingCore
{
	/// <summary>A message that a service gives about what it did, at a level.</summary>
	public class Message
	{
		public enum MessageLevelEnum
		{
			Information,
			Informational = Information,
			Warning,
			Error
		}

		public Message(MessageLevelEnum messageLevel, string messageText)
		{
			MessageLevel = messageLevel;
			MessageText = messageText;
		}

		public MessageLevelEnum MessageLevel { get; private set; }

		public string MessageText { get; private set; }
	}
}
