namespace Sage.Messaging
{
	/// <summary>
	/// Receives the responses of a posted message.
	/// </summary>
	public interface IPostMessageReturn
	{
		/// <summary>The responses (XML) of the targets of the posted message.</summary>
		string MessageResponse { set; }
	}
}
