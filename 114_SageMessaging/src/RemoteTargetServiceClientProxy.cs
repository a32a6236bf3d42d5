using System;
using Sage.Diagnostics;

using Sage.Activation;
using Sage.Remoting;

namespace Sage.Messaging
{
	/// <summary>
	/// Concrete Proxy to obtain/create an IMessageChannel or ITargetCache for a remotely hosted RTS service
	/// 
	/// This class takes the machine name of the target RTS to connect to and set classwide static/singleton
	/// References to IMessageChannel objects and the ITargetCache object so that all usages within this
	/// appdomain can share the same remoting connection since they are the same type.
	/// </summary>
	public class RemoteTargetServiceClientProxy
	{
		/// <summary>
		/// With no argument, the proxy connects to the service on this machine.
		/// </summary>
		public RemoteTargetServiceClientProxy() 
			: this( Environment.MachineName ) 
		{}

		Sage.Remoting.DataStoreUrlReader _reader = new DataStoreUrlReader();

		public RemoteTargetServiceClientProxy(string machineName)
		{
			// Current impl to explicitly supply the remote machine name.
			_urlBuilder = new RemoteTcpUrlBuilder( machineName );
		}

		/// <summary>
		/// If this property returns a non-null value; it is guaranteed to return the same instance for the 
		/// lifetime of the application domain.
		/// </summary>
		public IMessageChannel LocalHostMessageChannel
		{
			get
			{
				// _localChannel is an instance field, so only the same proxy instance returns the
				// same channel.
				if ( _localChannel == null )
				{
					// The local channel URL comes from the data store under "LocalChannel.rem",
					// not from the URL builder, so the machine name given has no effect on it.
					string url = _reader.GetUrl("LocalChannel.rem");
					_localChannel = CreateMessageChannel( url );

				}
				return _localChannel;
			}
		}

		/// <summary>
		/// If this property returns a non-null value; it is guaranteed to return the same instance for the 
		/// lifetime of the application domain.
		/// </summary>
        public IMessageChannel RemoteMessageChannel
	    {
	        get
	        {
	            if (_rtsChannel == null)
	            {
	                _rtsChannel = CreateMessageChannel(_urlBuilder.GetDispatcherUrl());
	            }
	            return _rtsChannel;
	        }
	    }

	    /// <summary>
		/// If this property returns a non-null value; it is guaranteed to return the same instance for the 
		/// lifetime of the application domain.
		/// </summary>
		public ITargetCache LocalHostTargetCache
		{
			get
			{
				// _localCache and _rtsCache are static, so every proxy in the app domain shares
				// them. The first instance to create _rtsCache decides its machine, and later
				// instances get it whatever machine they were given.
				if ( _localCache == null )
				{
					_localCache = 
						new RemoteTargetCacheProxy( new LocalPipeUrlBuilder() );
				}
				return _localCache;
			}
		}

		/// <summary>
		/// If this property returns a non-null value; it is guaranteed to return the same instance for the 
		/// lifetime of the application domain.
		/// </summary>
	    public ITargetCache RemoteTargetCache
	    {
	        get
	        {
	            if (_rtsCache == null)
	            {
	                _rtsCache = new RemoteTargetCacheProxy(_urlBuilder);
	            }
	            return _rtsCache;
	        }
	    }

	    /// <summary>
		/// If this property returns a non-null value; it is guaranteed to return the same instance for the 
		/// lifetime of the application domain.
		/// </summary>
	    public ITargetCache RemoteTargetCache2
	    {
	        get
	        {
	            // Unlike RemoteTargetCache, this activates an ITargetCache directly at the
	            // dispatcher URL and is cached per instance.
	            if (_rtsCache2 == null)
	            {
	                _rtsCache2 = CreateTargetCache(_urlBuilder.GetDispatcherUrl());
	            }
	            return _rtsCache2;
	        }
	    }

		private ITargetCache CreateTargetCache(string url)
		{
			// The TCP client channel is registered before the remote object is activated;
			// CreateMessageChannel does not register one.
			ChannelRegistrar.RegisterTcpClient();
			TypeReader reader = new TypeReader( "Sage.Messaging.ITargetCache", 
				@"JallaNor.Messaging.Interfaces,Version=12.1.0.0,Culture=neutral,PublicKeyToken=3e78b2cabf12f868", "", url );
			TypeFactory factory = new TypeFactory(reader);
			return (ITargetCache)factory.GetRemoteObject();
		}

		private IMessageChannel CreateMessageChannel(string url)
		{
			TypeReader reader = new TypeReader(
				"Sage.Messaging.IMessageChannel",
				"JallaNor.Messaging.Interfaces,Version=12.1.0.0,Culture=neutral,PublicKeyToken=3e78b2cabf12f868",
				"",
				url );
			VerboseTrace.WriteLine( this, "Channel Url={0}", url );
			TypeFactory factory = new TypeFactory(reader);
			return (IMessageChannel)factory.GetRemoteObject();
		}

		RtsUrlBuilder _urlBuilder = null;
		IMessageChannel _rtsChannel = null;
		IMessageChannel _localChannel = null;
		static ITargetCache _rtsCache = null;
		static ITargetCache _localCache = null;
		ITargetCache _rtsCache2 = null;
	}
}
