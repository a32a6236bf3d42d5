using Microsoft.Win32;
using Sage.Configuration;

namespace Sage.Messaging
{
	/// <summary>
	/// Fills the placeholder of a well-known object URI with the id of the running messaging host, the one that
	/// TSMessagingHostProcess publishes under HKEY_CURRENT_USER; so the objects of one host, and their
	/// clients, agree on their names. With no host published the placeholder is left empty.
	/// </summary>
	public class MessagingHostFormatter : Sage.Remoting.IFormatter
	{
		public string Format(string uri)
		{
			object hostId = new RegistryHelper(RegistryHive.CurrentUser, MessagingHostProcessController.HOST_ID_KEY).GetKeyValue("TSMessagingHostProcess3");
			return string.Format(uri, hostId ?? string.Empty);
		}
	}
}
