using System;
using System.Collections;
using System.Collections.Generic;

namespace Sage.Messaging
{
	/// <summary>
	/// The targets of a routing catalog message, in order, one for each target id.
	/// </summary>
	[Serializable]
	public class RoutingCatalogTargetCollection : IRoutingCatalogTargets, IEnumerable
	{
		private readonly List<IRoutingCatalogTarget> _targets = new List<IRoutingCatalogTarget>();

		public IRoutingCatalogTarget Find(string targetId)
		{
			return _targets.Find(delegate(IRoutingCatalogTarget target) { return target.TargetId == targetId; });
		}

		/// <summary>Adds the target, in place of a target of the same id.</summary>
		public void Add(IRoutingCatalogTarget target)
		{
			Remove(target.TargetId);
			_targets.Add(target);
		}

		public void Remove(string targetId)
		{
			_targets.RemoveAll(delegate(IRoutingCatalogTarget target) { return target.TargetId == targetId; });
		}

		public int Count
		{
			get { return _targets.Count; }
		}

		public IEnumerator GetEnumerator()
		{
			return _targets.GetEnumerator();
		}
	}
}
