namespace Sage.Desktop
{
	/// <summary>
	/// Puts this desktop's ID into the names of the services it publishes for its clients
	/// (AppShellClientActivator, AppShellInstanceProxy), e.g. "TMBS_APPLICATION{0}_BROADCAST_CHANNEL.REM".
	/// </summary>
	internal class ShellIdFormatter : Sage.Remoting.IFormatter
	{
		private readonly string _shellId;

		public ShellIdFormatter(string shellId)
		{
			_shellId = shellId;
		}

		public string Format(string uri)
		{
			return string.Format(uri, _shellId);
		}
	}
}
