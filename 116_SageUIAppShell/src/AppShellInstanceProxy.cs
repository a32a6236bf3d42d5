using System;
using Sage.Messaging;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Reaches one running desktop by its ID from another process, and sends shell messages to it
	/// through the message board that desktop publishes (see AppShellClientActivator).
	/// </summary>
	public class AppShellInstanceProxy
	{
		private IMessageBoard _board;

		/// <summary>
		/// Connects to the desktop with the given ID.
		/// </summary>
		/// <exception cref="ApplicationException">No desktop with that ID answers.</exception>
		public void Connect(string appShellId)
		{
			IMessageBoard board = new AppShellClientActivator(new InstanceFormatter(appShellId)).BroadcastChannel;
			try
			{
				// The proxy is only built by GetObject; asking its Id is the first call to reach
				// the desktop.
				string id = board.Id;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message, ex);
			}
			_board = board;
		}

		/// <summary>
		/// Sends a message (message type descriptor XML) to the connected desktop.
		/// </summary>
		public string SendShellMessage(string messageTypeDescriptorXml, object argument)
		{
			if (_board == null)
			{
				throw new InvalidOperationException("Connect has not been called.");
			}
			return _board.SendMessage(messageTypeDescriptorXml, argument);
		}

		/// <summary>
		/// Puts one desktop's ID into the shell's pipe names.
		/// </summary>
		private class InstanceFormatter : Sage.Remoting.IFormatter
		{
			private readonly string _appShellId;

			public InstanceFormatter(string appShellId)
			{
				_appShellId = appShellId;
			}

			public string Format(string uri)
			{
				return string.Format(uri, _appShellId);
			}
		}
	}
}
