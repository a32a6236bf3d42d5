namespace Sage.Messaging
{
	/// <summary>
	/// The names that the messaging host process (TSMessagingHostProcess) shares with its controller:
	/// the mutex that the controller holds while it runs, and the registry key (under
	/// HKEY_CURRENT_USER) where the host publishes its host id.
	/// </summary>
	public static class MessagingHostProcessController
	{
		public const string HOST_PROCESS_MTX = "_TSMessagingHostProcessController3_";

		public const string HOST_ID_KEY = @"Software\Solvinor\Messaging\HostProcess";
	}
}
