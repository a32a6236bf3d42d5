using System;
using Sage.Diagnostics;

namespace Sage.Messaging
{
	/// <summary>
	/// This class is a MarshalByRefObject that implements IMessageChannel and
	/// ITargetCache.  It is able to be configured to send messages to a LOCAL target
	/// or a REMOTE target.  This class is meant to be sub-classed to define the Type
	/// of message board this instance will use to send/receive local messages.
	/// 
	/// In this manner a RemoteMessageChannel instance can behave like a proxy 
	/// ala the RemoteTargetCacheProxy used by RemoteMessageChannel.  
	/// 
	/// see RemoteTargetServiceClientProxy.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]	
	public class RemoteMessageChannel : MarshalByRefObject, ITargetCache, IMessageChannel
	{
		private IMessageBoard _mb = null;

		/// <summary>
		/// Creates an empty RemoteMessageChannel
		/// </summary>
		public RemoteMessageChannel()
		{
		}

		/// <summary>
		/// Never expires, so no lease is needed
		/// </summary>
		/// <returns>null</returns>
		public override object InitializeLifetimeService()
		{
			// Returning null gives this remoted object an unlimited lease, so remoting never
			// disconnects it for being idle.
			return null;
		}

		/// <summary>
		/// Default implementation of CreateCatalogFactoryMethod returns
		/// 
		/// MessageBoardFactory.Make();
		/// </summary>
		protected virtual IMessageBoard CreateCatalogFactoryMethod()
		{
			return MessageBoardFactory.Make();
		}

		/// <summary>
		/// Creates (if necessary) and returns a LocalMessageBoard created by a call to 
		/// CreateCatalogFactoryMethod().  This is inheritor defined.
		/// 
		/// Sub-classes may override this base method to chain to the base singleton factory
		/// method if necessary, in the case when a MessageBoardFactory does not define
		/// a routing catalog folder.
		/// </summary>
		protected IMessageBoard LocalMessageBoard
		{
			get
			{
				// The board is built on first use, so the virtual factory method runs after a
				// subclass constructor has finished rather than during base construction.
				if ( _mb == null )
				{
					// Subclasses choose the board here; RemoteTargetDispatcher loads its board
					// from a catalog folder.
					_mb = CreateCatalogFactoryMethod();
					VerboseTrace.WriteLine(
						this,
						Strings.CreatingLocalMessageBoardFormat,
						_mb.Id );
				}

				return _mb;
			}
		}

		/// <summary>
		/// Returns value of "LocalMessageBoard.TargetCache"
		/// </summary>
		protected ITargetCache LocalTargetCache
		{
			get
			{
				return LocalMessageBoard.TargetCache;
			}
		}

		#region IMessageTargetCache Members

		/// <summary>
		/// Every ITargetCache member only forwards to the local board's target cache, so this
		/// channel keeps no target state of its own.
		/// </summary>
		void ITargetCache.RemoveUniversalTargets()
		{
			LocalTargetCache.RemoveUniversalTargets();
		}

		void ITargetCache.AddRunningTarget(string msgId, object target)
		{
			LocalTargetCache.AddRunningTarget( msgId, target );
		}

		void ITargetCache.RemoveRunningTargets(string msgId)
		{
			LocalTargetCache.RemoveRunningTargets( msgId );
		}

		void ITargetCache.RemoveRunningTarget(string msgId, object target)
		{
			LocalTargetCache.RemoveRunningTarget ( msgId, target );
		}

		void ITargetCache.AddUniversalTarget(object target)
		{
			LocalTargetCache.AddUniversalTarget( target );
		}

		void ITargetCache.RemoveUniversalTarget(object target)
		{
			LocalTargetCache.RemoveUniversalTarget( target );
		}

		#endregion

		#region IMessageBoard Members

		string IMessageChannel.SendMessage(string xmlMsgTypeDescriptor, object argument)
		{
			// The board Id is traced so a log shows which board instance a remote caller reached.
			VerboseTrace.WriteLine(this, "SendMessage MB Identity ={0}", LocalMessageBoard.Id);
			return LocalMessageBoard.SendMessage(xmlMsgTypeDescriptor, argument);
		}

		void IMessageChannel.PostMessage(string xmlMsgTypeDescriptor, object argument, IPostMessageReturn msgResponseSink)
		{
			VerboseTrace.WriteLine(this, "PostMessage MB Identity ={0}", LocalMessageBoard.Id);
			LocalMessageBoard.PostMessage(xmlMsgTypeDescriptor, argument, msgResponseSink);
		}

		#endregion
	}
}
