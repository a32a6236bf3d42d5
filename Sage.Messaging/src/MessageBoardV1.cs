using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

using Sage.Activation;
using Sage.Diagnostics;

namespace Sage.Messaging
{
	/// <summary>
	/// The message board. A message reaches every target that the routing catalog registers for
	/// its id (created through Sage.Activation, or reached at its URI when it is remote) and every
	/// running target of the target cache for that id, then the universal targets; the responses
	/// of all of them come back as one response collection. A message that no target takes gets
	/// an empty collection. A target that throws answers with an error response.
	/// </summary>
	public class MessageBoardV1 : MarshalByRefObject, IMessageBoard
	{
		private readonly string _id = Guid.NewGuid().ToString();
		private IRoutingCatalog _routingCatalog;
		private readonly TargetCache _targetCache = new TargetCache();
		private readonly Dictionary<IRoutingCatalogTarget, object> _cachedTargets = new Dictionary<IRoutingCatalogTarget, object>();

		public MessageBoardV1()
			: this(new RoutingCatalog())
		{
		}

		public MessageBoardV1(IRoutingCatalog routingCatalog)
		{
			_routingCatalog = routingCatalog;
		}

		/// <summary>The board lives as long as its process; the lifetime service never releases it.</summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public string Id
		{
			get { return _id; }
		}

		public string SendMessage(IMessageTypeDescriptor typeDescriptor, object argument)
		{
			return SendMessage(typeDescriptor.Xml, argument);
		}

		public string SendMessage(string messageTypeDescriptorAsXml, object argument)
		{
			string messageId = new MessageTypeDescriptorReader(messageTypeDescriptorAsXml).MessageId;
			MessageResponseCollection responses = new MessageResponseCollection();

			IRoutingCatalogMessage message = _routingCatalog.RoutingCatalogMessages.Find(messageId);
			if (message != null)
			{
				foreach (IRoutingCatalogTarget catalogTarget in new List<IRoutingCatalogTarget>(Targets(message)))
				{
					object target;
					try
					{
						target = CatalogTarget(catalogTarget);
					}
					catch (Exception e)
					{
						responses.Add(new ErrorResponse(catalogTarget.TargetId, e));
						continue;
					}
					Deliver(responses, target, catalogTarget.TargetId, catalogTarget.HasReturnParams != "false", messageTypeDescriptorAsXml, argument);
				}
			}

			foreach (object target in _targetCache.TargetsFor(messageId))
			{
				MessageTargetDispatcher.DispatchedTarget dispatched = target as MessageTargetDispatcher.DispatchedTarget;
				string targetId = dispatched != null ? dispatched.TargetId : target.GetType().FullName;
				Deliver(responses, target, targetId, true, messageTypeDescriptorAsXml, argument);
			}

			VerboseTrace.WriteLine(this, "Message '{0}' on board '{1}': {2} response(s)", messageId, _id, responses.Count);
			return responses.Xml;
		}

		public void PostMessage(IMessageTypeDescriptor typeDescriptor, object argument, IPostMessageReturn retObj)
		{
			PostMessage(typeDescriptor.Xml, argument, retObj);
		}

		/// <summary>Sends the message on a pool thread and hands the responses to the sink.</summary>
		public void PostMessage(string messageTypeDescriptorAsXml, object argument, IPostMessageReturn messageResponseSink)
		{
			ThreadPool.QueueUserWorkItem(delegate
			{
				string response;
				try
				{
					response = SendMessage(messageTypeDescriptorAsXml, argument);
				}
				catch (Exception e)
				{
					MessageResponseCollection error = new MessageResponseCollection();
					error.Add(new ErrorResponse(_id, e));
					response = error.Xml;
				}
				if (messageResponseSink != null)
				{
					messageResponseSink.MessageResponse = response;
				}
			});
		}

		public IRemoteServerInfo RemoteServerInfo
		{
			get { return null; }
		}

		public IRoutingCatalog RoutingCatalog
		{
			get { return _routingCatalog; }
			set { _routingCatalog = value; }
		}

		public IRoutingCatalogPersist RoutingCatalogPersist
		{
			get { return _routingCatalog as IRoutingCatalogPersist; }
		}

		public ITargetCache TargetCache
		{
			get { return _targetCache; }
		}

		public void Dispose()
		{
			lock (_cachedTargets)
			{
				_cachedTargets.Clear();
			}
		}

		/// <summary>
		/// The target of a catalog entry: a proxy of a remote one, else a new instance (a ProgID for
		/// an unmanaged one), which the board keeps when the entry says CacheTarget="true".
		/// </summary>
		private object CatalogTarget(IRoutingCatalogTarget catalogTarget)
		{
			bool cache = catalogTarget.CacheTarget == "true";
			lock (_cachedTargets)
			{
				object target;
				if (cache && _cachedTargets.TryGetValue(catalogTarget, out target))
				{
					return target;
				}
				if (catalogTarget.Location == "remote")
				{
					target = new TypeFactory(new TypeReader(catalogTarget.QualifiedTypeName, catalogTarget.Assembly, null, catalogTarget.URI)).GetRemoteObject();
				}
				else if (catalogTarget.ExecutionEnvironment == "unmanaged")
				{
					target = TypeFactory.CreateCOMComponent(catalogTarget.QualifiedTypeName);
				}
				else
				{
					target = TypeFactory.CreateDotNetComponent(catalogTarget.Assembly, catalogTarget.QualifiedTypeName);
				}
				if (cache)
				{
					_cachedTargets[catalogTarget] = target;
				}
				return target;
			}
		}

		private static IEnumerable<IRoutingCatalogTarget> Targets(IRoutingCatalogMessage message)
		{
			foreach (IRoutingCatalogTarget target in (IEnumerable)message.RoutingCatalogTargets)
			{
				yield return target;
			}
		}

		private static void Deliver(MessageResponseCollection responses, object target, string targetId, bool hasReturnParams, string messageTypeDescriptorAsXml, object argument)
		{
			try
			{
				IMessageTargetWithReturn withReturn = target as IMessageTargetWithReturn;
				IMessageTarget withoutReturn = target as IMessageTarget;
				if (withReturn != null && (hasReturnParams || withoutReturn == null))
				{
					string response = withReturn.ReceiveMessage(messageTypeDescriptorAsXml, argument);
					if (MessageResponse.IsMessageResponseCollection(response))
					{
						((IMessageResponses2)responses).Merge(new MessageResponseCollection(response));
					}
					else
					{
						responses.Add(MessageResponse.Create(targetId, response));
					}
				}
				else if (withoutReturn != null)
				{
					withoutReturn.ReceiveMessage(messageTypeDescriptorAsXml, argument);
					responses.Add(new SuccessResponse(targetId));
				}
				else
				{
					responses.Add(new ErrorResponse(targetId, String.Format("'{0}' is no message target.", target.GetType().FullName)));
				}
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null)
				{
					e = e.InnerException;
				}
				ErrorTrace.WriteLine(target, "Target '{0}' failed: {1}", targetId, e.Message);
				responses.Add(new ErrorResponse(targetId, e));
			}
		}
	}
}
