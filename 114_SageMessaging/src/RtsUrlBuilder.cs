/*
 * Builds the remoting addresses for publishing a client's message targets and for reaching the
 * dispatcher, with one abstract base and three transports. The base keeps a machine name and forms
 * the object URI from a message id and target id. Each subclass turns the same pair into a full
 * URL for its channel, registers the matching server channel, and names the dispatcher endpoint.
 */
using System;
using System.Collections.Specialized;
using s=Sage.Configuration;
using Sage.Remoting;


namespace Sage.Messaging
{
	/// <summary>
	/// Abstract base Url server builder.  Composed of a RemoteTargetService machine name
	/// </summary>
	internal abstract class RtsUrlBuilder
	{
		internal abstract string GetTargetUrl(string msgId, string targetId);

		internal abstract string GetDispatcherUrl();

		internal abstract void RegisterServerChannel();

		internal RtsUrlBuilder()
			: this( Environment.MachineName )
		{}

		internal RtsUrlBuilder(string machineName)
		{
			_machineName = machineName;
		}

		internal string GetTargetUri(string msgId, string targetId)
		{
			// For example, msgId "Save" and targetId "M_12_34" give "Save_M_12_34.rem", the same
			// tail that each subclass URL adds after its host part.
			return string.Format( "{0}_{1}.rem", msgId, targetId );
		}

		internal string MachineName
		{
			get { return _machineName; }
			set { _machineName = value; }
		}

		private string _machineName = null;
	}

	/// <summary>
	/// Tcp Client + Server URL Builder
	/// </summary>
	internal class RemoteTcpUrlBuilder : RtsUrlBuilder
	{
		internal RemoteTcpUrlBuilder()
		{}

		internal RemoteTcpUrlBuilder(string machineName)
			: base( machineName )
		{}

		internal override string GetTargetUrl(string msgId, string targetId)
		{
			// The host here is the local machine rather than MachineName, because this URL points
			// back at a target published by this process.
			return string.Format( 
				"tcp://{0}:{1}/{2}_{3}.rem", 
				Environment.MachineName,
				_portNum,
				msgId,
				targetId );
		}

		internal override void RegisterServerChannel()
		{
			ChannelRegistrar.RegisterTcpServerWithCallback("TargetChannel", _portNum);
		}

		internal override string GetDispatcherUrl()
		{
			return string.Format( 
				"tcp://{0}:9000/RemoteTargetDispatcher.rem",
				MachineName );
		}

		/// <summary>
		/// Set once per instance from GetFreePort(9001, 9999); GetTargetUrl and
		/// RegisterServerChannel both read this field, so published URLs and the listening port
		/// agree.
		/// </summary>
		private int _portNum = ChannelRegistrar.GetFreePort(9001, 9999);
	}

	/// <summary>
	/// Client + Server Remote IPC
	/// </summary>
	internal class RemotePipeUrlBuilder : RtsUrlBuilder
	{
		internal RemotePipeUrlBuilder()
		{}

		internal RemotePipeUrlBuilder(string machineName)
			: base( machineName )
		{}

		internal override string GetTargetUrl(string msgId, string targetId)
		{
			return string.Format( 
				@"pipe://{0}/RTS/{1}_{2}.rem",
				Environment.MachineName,
				msgId,
				targetId );
		}

		internal override void RegisterServerChannel()
		{
			ListDictionary dictionary = new ListDictionary();
			// The pipe named "RTS" matches the "/RTS/" segment that GetTargetUrl and
			// GetDispatcherUrl put into their URLs.
			dictionary.Add("machine", Environment.MachineName);
			dictionary.Add("name", "RTS");
			dictionary.Add("pipe", "RTS");
			ChannelRegistrar registrar = new ChannelRegistrar();
			registrar.RegisterServer( ChannelType.Ipc, dictionary );
		}

		internal override string GetDispatcherUrl()
		{
			return string.Format(
				@"pipe://{0}/RTS/RemoteTargetDispatcher.rem",
				MachineName );
		}
	}

	/// <summary>
	/// Local Client + Server Remote IPC
	/// </summary>
	internal class LocalPipeUrlBuilder : RtsUrlBuilder
	{
		internal LocalPipeUrlBuilder()
		{}

		internal LocalPipeUrlBuilder(string machineName)
			: base( machineName )
		{}

		internal override string GetTargetUrl(string msgId, string targetId)
		{
			return string.Format( 
				@"pipe://LOCAL/{0}_{1}.rem",
				msgId,
				targetId );
		}

		internal override void RegisterServerChannel()
		{
			ListDictionary dictionary = new ListDictionary();
			dictionary.Add("name", "LOCAL");
			dictionary.Add("pipe", "LOCAL");
			ChannelRegistrar registrar = new ChannelRegistrar();
			registrar.RegisterServer( ChannelType.Ipc, dictionary );
		}

		private static readonly string _dispatcherUrl = @"pipe://LOCAL/RemoteTargetDispatcher.rem";
		internal override string GetDispatcherUrl()
		{
			return _dispatcherUrl;
		}
	}
}
