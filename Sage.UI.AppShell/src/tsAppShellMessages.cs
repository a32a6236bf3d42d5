namespace Sage.UI.AppShell
{
	/// <summary>
	/// Message IDs the shell sends or answers on its message boards.
	/// </summary>
	public sealed class tsAppShellMessages
	{
		private tsAppShellMessages()
		{
		}

		/// <summary>Run the task whose XML is the message's extended XML.</summary>
		public const string EXECUTE_TASK = "EXECUTE_TASK";

		/// <summary>Sent while the shell closes.</summary>
		public const string APPSHELL_CLOSING = "APPSHELL_CLOSING";
	}
}
