using System;
using System.Collections;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;

using Sage.Diagnostics;
using Sage.Remoting;

namespace Sage.Messaging
{
	/// <summary>
	/// Publishes the host's message board over .NET Remoting on this machine: on the IPC pipe named
	/// after the host, at the host id, i.e. ipc://&lt;name&gt;/&lt;hostId&gt;, which the controller
	/// finds through the host id in the registry.
	/// </summary>
	internal class RemoteHost
	{
		private readonly string _name;
		private readonly string _hostId;
		private MarshalByRefObject _messageBoard;

		public RemoteHost(string name, string hostId)
		{
			_name = name;
			_hostId = hostId;
		}

		public void Configure()
		{
			IDictionary properties = new Hashtable();
			properties["name"] = _name;
			properties["pipe"] = _name;
			new ChannelRegistrar().RegisterServer(ChannelType.Ipc, properties);

			_messageBoard = (MarshalByRefObject)MessageBoardFactory.Make();
			RemotingServices.Marshal(_messageBoard, _hostId, typeof(IMessageBoard));
			VerboseTrace.WriteLine(this, "Published ipc://{0}/{1}", _name, _hostId);
		}

		public void UnConfigure()
		{
			if (_messageBoard != null)
			{
				RemotingServices.Disconnect(_messageBoard);
				((IDisposable)_messageBoard).Dispose();
				_messageBoard = null;
			}

			IChannel channel = ChannelServices.GetChannel(_name);
			if (channel != null)
			{
				ChannelServices.UnregisterChannel(channel);
			}
		}
	}
}
