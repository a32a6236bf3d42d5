namespace Sage.Messaging
{
	/// <summary>
	/// The responses of all targets of a message.
	/// </summary>
	public interface IMessageResponses
	{
		void Add(IMessageResponse response);

		int SuccessCount { get; }

		ISuccessResponses Successes { get; }

		int ErrorCount { get; }

		/// <summary>Throws an exception with the messages of the error responses, if there are any.</summary>
		void ThrowExceptionIfErrorExists();

		string Xml { get; }
	}
}
