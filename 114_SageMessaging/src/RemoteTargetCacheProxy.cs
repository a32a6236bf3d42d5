using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Remoting;

using Sage.Diagnostics;

namespace Sage.Messaging
{
	/// <summary>
	/// Concrete Proxy used by a remote message board user to communicate with a Remote Target Service
	/// 
	/// This class may be used to manipulate the target cache in the remote RTS.
	/// </summary>
	internal sealed class RemoteTargetCacheProxy : ITargetCache
	{
		/// <summary>
		/// The server channel is registered before any target exists, so targets marshalled later
		/// already have a channel to be published on.
		/// </summary>
		internal RemoteTargetCacheProxy(RtsUrlBuilder urlBuilder)
		{
			_urlBuilder = urlBuilder;
			_urlBuilder.RegisterServerChannel();
		}

		#region ITargetCache Members

		public void AddRunningTarget(string msgId, object target)
		{
			// The lock serializes every change to the container, which has no locking of its own
			// and also reuses a shared descriptor for each send.
			lock(this)
			{
				// The service calls running targets back expecting a return value, so any other
				// target is rejected before remoting work starts.
				if ( !(target is IMessageTargetWithReturn) )
				{
					string error = Strings.RemoteTargetDoesNotImplementIMessageTargetWithReturn;
					throw new ArgumentException( error );
				}

				// The as-cast gives null for a target that is not a MarshalByRefObject, and Add
				// then rejects it with ArgumentException.
				InternalTargets.Add( msgId, target as MarshalByRefObject );
			}
		}

		public void RemoveRunningTargets(string msgId)
		{
			lock(this)
			{
				InternalTargets.Remove( msgId );
			}
		}

		public void RemoveRunningTarget(string msgId, object target)
		{
			lock(this)
			{
				// A non-MarshalByRefObject target becomes null and is rejected; an unknown msgId
				// is ignored.
				InternalTargets.Remove( msgId, target as MarshalByRefObject );
			}
		}

		/// <summary>
		/// This method shouldn't to be used under normal circumstances.  Please use IRoutingCatalogs to 
		/// publish universal targets to the RTS.
		/// </summary>
		public void AddUniversalTarget(object target)
		{
			ThrowNotImplementedException("RemoteTargetCacheProxy.AddUniversalTarget");
		}

		/// <summary>
		/// This method shouldn't to be used under normal circumstances.  Please use IRoutingCatalogs to 
		/// publish universal targets to the RTS.
		/// </summary>
		public void RemoveUniversalTarget(object target)
		{
			ThrowNotImplementedException("RemoteTargetCacheProxy.RemoveUniversalTarget");
		}

		/// <summary>
		/// This method shouldn't to be used under normal circumstances.  Please use IRoutingCatalogs to 
		/// publish universal targets to the RTS.
		/// </summary>
		public void RemoveUniversalTargets()
		{
			ThrowNotImplementedException("RemoteTargetCacheProxy.RemoveUniversalTargets");
		}

		#endregion

		/// <summary>
		/// Created on first use; the shown members reach it only inside lock(this), so a single
		/// container is built.
		/// </summary>
		private RemoteTargetContainer InternalTargets
		{
			get
			{
				if ( _targets == null )
					_targets = new RemoteTargetContainer( _urlBuilder );

				return _targets;
			}
		}

		private void ThrowNotImplementedException(string method)
		{
			string error = string.Format( Strings.IsNotImplementedFormat, method );
			throw new NotImplementedException( error );
		}

		RtsUrlBuilder _urlBuilder = null;
		RemoteTargetContainer _targets = null;
	}

	// utilized by RemoteTargetCacheProxy to marshal additions/removals 
	// of remote targets between this appdomain and the RTS
	internal class RemoteTargetContainer
	{
		RemoteTargetContainer()
		{}

		internal RemoteTargetContainer(RtsUrlBuilder urlBuilder)
		{
			_urlBuilder = urlBuilder;
			_msgDictionary = new ListDictionary();
		}

		internal void Add(string msgId, MarshalByRefObject realTarget)
		{
			ValidateMbrTarget(realTarget);

			// Each message id maps to its own ListDictionary of published targets, keyed by target
			// hash key.
			ListDictionary targetDict = 
				_msgDictionary[msgId] as ListDictionary;
			if ( targetDict == null )
			{
				targetDict = new ListDictionary();
				// use instance instead of name since we may have multiple remote targets
				_msgDictionary[msgId] = targetDict;
			}

			// The key joins machine name, process id and hash code, e.g. "HOST_1234_5678", so
			// targets from different processes get distinct URIs. Two targets with equal hash
			// codes in one process share a key.
			string targetId = BuildTargetHashKey(realTarget);
			string targetUri = _urlBuilder.GetTargetUri(msgId, targetId);

			VerboseTrace.WriteLine(this, Strings.PublishingTargetAtUriFormat, targetUri);

			// The target is published at its URI before the service is told about it, so the
			// service can reach it as soon as the route exists.
			ObjRef targetObject =
				RemotingServices.Marshal( realTarget, 
				targetUri );

			SendMessage("AddRunningTarget", 
				msgId, 
				targetId);

			// The target is recorded only after marshalling and the send both succeed; if either
			// throws, it is not tracked.
			targetDict[ targetId ] = realTarget;
		}

		internal void Remove(string msgId, MarshalByRefObject realTarget)
		{
			ValidateMbrTarget(realTarget);

			ListDictionary targetDict = 
				_msgDictionary[msgId] as ListDictionary;
			if ( targetDict != null )
			{
				string targetId = BuildTargetHashKey(realTarget);

				if ( realTarget != null )
				{
					// The service drops the route before the object is disconnected, so routing to
					// it stops first.
					SendMessage("RemoveRunningTarget", 
						msgId, 
						targetId);

					RemotingServices.Disconnect( realTarget );				
				
					targetDict.Remove( targetId );

					// An empty message entry is removed, so a later Add starts a fresh dictionary.
					if ( targetDict.Count == 0 )
						_msgDictionary.Remove (msgId);
				}
			}
		}

		internal void Remove(string msgId)
		{
			ListDictionary targetDict = 
				_msgDictionary[msgId] as ListDictionary;

			if ( targetDict != null )
			{
				foreach( MarshalByRefObject mbrTarget in targetDict.Values )
				{
					SendMessage("RemoveRunningTarget", 
						msgId, 
						BuildTargetHashKey(mbrTarget));

					RemotingServices.Disconnect( mbrTarget );				
				}

				// Entries cannot be removed while enumerating Values, so the dictionary is cleared
				// after the loop.
				targetDict.Clear();
				_msgDictionary.Remove(msgId);
			}
		}

		string BuildTargetHashKey(object target)
		{
			return string.Format( "{0}_{1}_{2}", 
				Environment.MachineName,
				Process.GetCurrentProcess().Id,
				target.GetHashCode() );
		}

		void ValidateMbrTarget(MarshalByRefObject realTarget)
		{
			if ( realTarget == null )
			{
				string error = Strings.MessageTargetDoesNotDeriveFromMarshalByRefObject;
				throw new ArgumentException( error );
			}
		}

		void SendMessage(string addRemoveMsg, string msgIdForTarget, string targetId)
		{
			// The one descriptor is overwritten field by field on each send, so two sends from
			// this container must not overlap.
			_mtd["Method"] = addRemoveMsg;
			_mtd["TargetMsgId"] = msgIdForTarget;
			_mtd["TargetId"] = targetId;
			_mtd["Url"] = _urlBuilder.GetTargetUrl(msgIdForTarget, targetId);

			VerboseTrace.WriteLine(this, Strings.SendingTargetAtUrlFormat, _mtd["Url"]);

			MessageBoard.SendMessage(_mtd.Xml, null );
		}

		MessageTypeDescriptor _mtd = new MessageTypeDescriptor( "RemoteTargetCache" );
		RtsUrlBuilder _urlBuilder = null;
		ListDictionary _msgDictionary = null;

		/// <summary>
		/// The RemoteTargetCache route is added as soon as the board is created, so the very first
		/// add or remove message already has a destination.
		/// </summary>
		private IMessageBoard MessageBoard
		{
			get
			{
				if ( _mb == null )
				{
					_mb = MessageBoardFactory.Make();
					CreateRtsClientTargetEntry();
				}
				return _mb;
			}
		}

		/// <summary>
		/// Routes "RemoteTargetCache" messages to the dispatcher URL as a remote target that
		/// returns a value; the assembly version follows the executing assembly.
		/// </summary>
		private void CreateRtsClientTargetEntry()
		{
			RoutingCatalogTarget target = new RoutingCatalogTarget();
			target.TargetId = "RtsCallback";
			target.ExecutionEnvironment = "managed";
			target.QualifiedTypeName = "Sage.Messaging.IMessageTargetWithReturn";
			target.Assembly = "JallaNor.Messaging.Interfaces,Culture=neutral,PublicKeyToken=3e78b2cabf12f868,Version=" +
							Assembly.GetExecutingAssembly().GetName().Version;			
			target.Location = "remote";
			target.URI = _urlBuilder.GetDispatcherUrl();
			target.HasReturnParams = "true";
			target.CacheTarget = "false";

			IRoutingCatalogMessage msg = new RoutingCatalogMessage();
			msg.MessageId = "RemoteTargetCache";
			msg.RoutingCatalogTargets.Add( target );

			_mb.RoutingCatalog.RoutingCatalogMessages.Add( msg );

		}

		IMessageBoard _mb = null;
	}
}
