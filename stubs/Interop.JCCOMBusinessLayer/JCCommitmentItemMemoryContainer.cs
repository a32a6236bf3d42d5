// Stand-in for the product's Job Cost COM business layer (interop assembly Interop.JCCOMBusinessLayer), which is not
// available here: the items of a loaded commitment, walked as a set of business objects.
using System.Collections.Generic;
using Interop.tsMiddleLayerBusiness;

namespace Interop.JCCOMBusinessLayer
{
	public class JCCommitmentItemMemoryContainer : IJCCommitmentItemMemoryContainer, IPersistentObjectSet
	{
		private readonly List<IJCCommitmentItem> _items;

		public JCCommitmentItemMemoryContainer(List<IJCCommitmentItem> items)
		{
			_items = items;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public IPersistentObjectIterator Begin(out BeginEndResult result)
		{
			result = _items.Count == 0 ? BeginEndResult.BEGIN_EMPTY : BeginEndResult.BEGIN_NOT_EMPTY;
			return new Iterator(_items);
		}

		private sealed class Iterator : IPersistentObjectIterator
		{
			private readonly List<IJCCommitmentItem> _items;
			private int _position;

			public Iterator(List<IJCCommitmentItem> items)
			{
				_items = items;
			}

			public object Object
			{
				get { return _position < _items.Count ? _items[_position] : null; }
			}

			public bool Next()
			{
				return ++_position < _items.Count;
			}
		}
	}
}
