namespace Sage.Messaging
{
	/// <summary>
	/// The message target dispatchers of a host, by name (e.g. "BROADCAST").
	/// </summary>
	public interface IMessageTargetDispatchers
	{
		IMessageTargetDispatcher this[string name] { get; }
	}
}
