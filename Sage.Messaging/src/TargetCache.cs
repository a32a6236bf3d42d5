/*
 * Keeps targets for each message id plus targets that receive every message, all guarded by
 * locking on the instance itself. Adding skips a target that is already present by Equals.
 * Removing the last target of an id drops the id, so no empty list remains. TargetsFor hands
 * callers a copy to work through outside the lock.
 */
using System;
using System.Collections.Generic;

namespace Sage.Messaging
{
	/// <summary>
	/// The running targets of a message board, by message id, and its universal targets.
	/// </summary>
	[Serializable]
	public class TargetCache : ITargetCache
	{
		private readonly Dictionary<string, List<object>> _targetsByMessageId = new Dictionary<string, List<object>>();
		private readonly List<object> _universalTargets = new List<object>();

		public void AddRunningTarget(string msgId, object target)
		{
			lock (this)
			{
				List<object> targets;
				// A null message id makes the dictionary throw ArgumentNullException.
				if (!_targetsByMessageId.TryGetValue(msgId, out targets))
				{
					targets = new List<object>();
					_targetsByMessageId[msgId] = targets;
				}
				if (!targets.Contains(target))
				{
					targets.Add(target);
				}
			}
		}

		public void RemoveRunningTarget(string msgId, object target)
		{
			lock (this)
			{
				List<object> targets;
				if (_targetsByMessageId.TryGetValue(msgId, out targets))
				{
					targets.Remove(target);
					if (targets.Count == 0)
					{
						_targetsByMessageId.Remove(msgId);
					}
				}
			}
		}

		public void RemoveRunningTargets(string msgId)
		{
			lock (this)
			{
				// Drops every running target of the id at once; an unknown id is ignored.
				_targetsByMessageId.Remove(msgId);
			}
		}

		public void AddUniversalTarget(object target)
		{
			lock (this)
			{
				if (!_universalTargets.Contains(target))
				{
					_universalTargets.Add(target);
				}
			}
		}

		public void RemoveUniversalTarget(object target)
		{
			lock (this)
			{
				_universalTargets.Remove(target);
			}
		}

		public void RemoveUniversalTargets()
		{
			lock (this)
			{
				_universalTargets.Clear();
			}
		}

		/// <summary>The running targets of the message id, then the universal targets.</summary>
		internal List<object> TargetsFor(string msgId)
		{
			lock (this)
			{
				List<object> targets = new List<object>();
				List<object> running;
				if (_targetsByMessageId.TryGetValue(msgId, out running))
				{
					targets.AddRange(running);
				}
				// A target registered both for the id and as universal appears twice in the
				// result.
				targets.AddRange(_universalTargets);
				return targets;
			}
		}
	}
}
