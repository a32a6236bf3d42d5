namespace Sage.Messaging
{
	/// <summary>
	/// The remote server that a message board forwards to. No caller reads a member of it.
	/// </summary>
	public interface IRemoteServerInfo
	{
	}
}
