/*
 * Turns a method of any object, found by name with the signature (string, object), into a target
 * that the message board's target cache can run for a message id. Register wraps the object and
 * method in a DispatchedTarget, records the id and wrapper in a local list, and adds the wrapper
 * to the cache. The unregister methods walk that list to remove those same wrapper instances from
 * the cache, so the list must stay in step with what was added.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Sage.Messaging
{
	/// <summary>
	/// Registers methods of objects, by name, as running targets of a message board's target cache.
	/// </summary>
	public class MessageTargetDispatcher : IMessageTargetDispatcher
	{
		private readonly IMessageBoard _messageBoard;
		/// <summary>
		/// Each registration gets its own entry, even a repeated one for the same id, object and
		/// method. The entry's wrapper is the instance handed to the cache, so removing it from the
		/// cache needs this exact object.
		/// </summary>
		private readonly List<KeyValuePair<string, DispatchedTarget>> _registered = new List<KeyValuePair<string, DispatchedTarget>>();

		public MessageTargetDispatcher(IMessageBoard messageBoard)
		{
			_messageBoard = messageBoard;
		}

		public void RegisterMessageTargetDelegate(string msgId, object target, string methodName)
		{
			Register(msgId, target, methodName);
		}

		public void RegisterMessageTargetWithReturnDelegate(string msgId, object target, string methodName)
		{
			Register(msgId, target, methodName);
		}

		public void UnRegisterMessageTargetWithReturnDelegate(string msgId, object target, string methodName)
		{
			lock (_registered)
			{
				// Iterates over a copy so that matching entries can be removed from the list
				// inside the loop. Every entry whose id, object and method name match is removed,
				// not only the first.
				foreach (KeyValuePair<string, DispatchedTarget> entry in _registered.ToArray())
				{
					if (entry.Key == msgId && entry.Value.Is(target, methodName))
					{
						_messageBoard.TargetCache.RemoveRunningTarget(msgId, entry.Value);
						_registered.Remove(entry);
					}
				}
			}
		}

		public void UnRegisterAll()
		{
			lock (_registered)
			{
				foreach (KeyValuePair<string, DispatchedTarget> entry in _registered)
				{
					_messageBoard.TargetCache.RemoveRunningTarget(entry.Key, entry.Value);
				}
				_registered.Clear();
			}
		}

		/// <exception cref="ArgumentException">The object has no method of that name that takes (string, object).</exception>
		private void Register(string msgId, object target, string methodName)
		{
			// Both public and non-public instance methods qualify, but only one whose parameters
			// are exactly (string, object).
			MethodInfo method = target.GetType().GetMethod(methodName,
				BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new Type[] { typeof(string), typeof(object) }, null);
			if (method == null)
			{
				throw new ArgumentException(String.Format("'{0}' has no method '{1}(string, object)'.", target.GetType().FullName, methodName), "methodName");
			}
			DispatchedTarget dispatched = new DispatchedTarget(target, method);
			lock (_registered)
			{
				_registered.Add(new KeyValuePair<string, DispatchedTarget>(msgId, dispatched));
			}
			_messageBoard.TargetCache.AddRunningTarget(msgId, dispatched);
		}

		/// <summary>
		/// A registered method as a target: it answers with the method's response, or with success
		/// when the method returns nothing.
		/// </summary>
		internal sealed class DispatchedTarget : MarshalByRefObject, IMessageTargetWithReturn
		{
			private readonly object _target;
			private readonly MethodInfo _method;

			public DispatchedTarget(object target, MethodInfo method)
			{
				_target = target;
				_method = method;
			}

			public string TargetId
			{
				// For a method OnMessage of a type Shop.Handler this gives
				// "Shop.Handler.OnMessage".
				get { return _target.GetType().FullName + "." + _method.Name; }
			}

			public bool Is(object target, string methodName)
			{
				// Matches by object identity and by method name only, so an equal but distinct
				// object does not match.
				return ReferenceEquals(_target, target) && _method.Name == methodName;
			}

			public string ReceiveMessage(string xmlTypeDescriptor, object argument)
			{
				// The result is cast with as, so a method that returns nothing or a non-string
				// value yields null. An exception thrown by the method arrives wrapped in
				// TargetInvocationException.
				return _method.Invoke(_target, new object[] { xmlTypeDescriptor, argument }) as string;
			}
		}
	}
}
