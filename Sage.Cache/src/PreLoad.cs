using System;
using System.Collections.Generic;

namespace Sage.Cache
{
    /// <summary>
    /// A cache filled all at once, by its preload action, on the first lookup after it was made or
    /// cleared. A key the action did not add gives the default value.
    /// </summary>
    public class PreLoad<TKey, TValue>
    {
        private readonly object _lock = new object();
        private Dictionary<TKey, TValue> _items;
        private Action<Dictionary<TKey, TValue>> _preLoad;

        public void SetPreLoadAction(Action<Dictionary<TKey, TValue>> preLoad)
        {
            lock (_lock)
            {
                _preLoad = preLoad;
            }
        }

        public TValue Get(TKey key)
        {
            lock (_lock)
            {
                if (_items == null)
                {
                    var items = new Dictionary<TKey, TValue>();
                    _preLoad?.Invoke(items);
                    _items = items;
                }
                TValue value;
                return _items.TryGetValue(key, out value) ? value : default(TValue);
            }
        }

        public void Clear()
        {
            lock (_lock)
            {
                _items = null;
            }
        }
    }
}
