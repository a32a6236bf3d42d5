namespace Sage.Messaging
{
	/// <summary>
	/// Identifies a message board.
	/// </summary>
	public interface IMessageBoardIdentifier
	{
		string Id { get; }
	}
}
