using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Sage.Activation
{
	/// <summary>
	/// Raises events one subscriber at a time, so that a subscriber that fails (such as a remoted
	/// subscriber whose process has gone) neither stops the others nor stays subscribed.
	/// </summary>
	public static class EventsHelper
	{
		/// <summary>
		/// Calls each delegate of <paramref name="handler"/>; those that throw are handed back in
		/// <paramref name="badDelegates"/>.
		/// </summary>
		public static void Notify<T>(EventHandler<T> handler, object sender, T e, out ReadOnlyCollection<Delegate> badDelegates)
			where T : EventArgs
		{
			List<Delegate> failed = new List<Delegate>();
			if (null != handler)
			{
				foreach (Delegate subscriber in handler.GetInvocationList())
				{
					try
					{
						((EventHandler<T>)subscriber)(sender, e);
					}
					catch (Exception)
					{
						failed.Add(subscriber);
					}
				}
			}

			badDelegates = failed.AsReadOnly();
		}

		/// <summary>
		/// Removes <paramref name="delegates"/> from <paramref name="handler"/>.
		/// </summary>
		public static void RemoveDelegatesFromEventHandler<T>(ref EventHandler<T> handler, ReadOnlyCollection<Delegate> delegates)
			where T : EventArgs
		{
			foreach (Delegate subscriber in delegates)
			{
				handler = (EventHandler<T>)Delegate.Remove(handler, subscriber);
			}
		}
	}
}
