using System;
using System.Collections;
using Sage.Messaging;

namespace Sage.AOF
{
	/// <summary>
	/// Holds values by key and scope. A value added at scope Self stays in this working set; a
	/// value added at any wider scope is shared with every working set of the process. Reads look
	/// in this working set first, then (unless the scope is Self) in the shared context.
	/// </summary>
	[Serializable]
	public class WorkingSet : WorkingSetV1
	{
		private static readonly Hashtable _shared = Hashtable.Synchronized(new Hashtable());
		private static MessageBoardV1 _sharedMessageBoard;
		private readonly Hashtable _values = new Hashtable();
		[NonSerialized]
		private MessageBoardV1 _messageBoard;

		public WorkingSet()
		{
		}

		private Hashtable Store(WorkingSetScope scope)
		{
			return scope == WorkingSetScope.Self ? _values : _shared;
		}

		/// <summary>Adds a value to this working set; throws if the key is already here.</summary>
		public void AddValue(string key, object value)
		{
			AddValue(key, value, WorkingSetScope.Self);
		}

		public void AddValue(string key, object value, WorkingSetScope scope)
		{
			Store(scope).Add(key, value);
		}

		/// <summary>Adds the value or replaces the one held under the key.</summary>
		public void SetValue(string key, object value)
		{
			_values[key] = value;
		}

		/// <summary>Adds the value at the scope, or replaces the one held there under the key.</summary>
		public void SetValue(string key, object value, WorkingSetScope scope)
		{
			Store(scope)[key] = value;
		}

		public void UpdateValue(string key, object value)
		{
			if (!_values.ContainsKey(key))
				throw new ArgumentException(key, "key");
			_values[key] = value;
		}

		/// <summary>Drops the set's own values; the shared ones stay.</summary>
		public void Dispose()
		{
			_values.Clear();
		}

		public void RemoveValue(string key)
		{
			_values.Remove(key);
		}

		public object GetValue(string key)
		{
			return GetValue(key, WorkingSetScope.Local);
		}

		public T GetValue<T>(string key)
		{
			return (T)GetValue(key);
		}

		public object GetValue(string key, WorkingSetScope scope)
		{
			if (_values.ContainsKey(key) || scope == WorkingSetScope.Self)
				return _values[key];
			return _shared[key];
		}

		public bool Contains(string key)
		{
			return Contains(key, WorkingSetScope.Local);
		}

		public bool Contains(string key, WorkingSetScope scope)
		{
			return _values.ContainsKey(key) || (scope != WorkingSetScope.Self && _shared.ContainsKey(key));
		}

		/// <summary>Copies the named values, as this working set reads them, into a table.</summary>
		public Hashtable ExportValues(string[] keys)
		{
			Hashtable values = new Hashtable();
			foreach (string key in keys)
				if (Contains(key))
					values[key] = GetValue(key);
			return values;
		}

		public void ImportValues(Hashtable values)
		{
			foreach (DictionaryEntry entry in values)
				_values[entry.Key] = entry.Value;
		}

		public MessageBoardV1 MessageBoard()
		{
			return MessageBoard(WorkingSetScope.Local);
		}

		/// <summary>
		/// The message board of the scope, on the default routing catalog: at Self this working
		/// set's own board, at any wider scope the one board that all working sets of the process
		/// share, so a target registered there is reached from every working set.
		/// </summary>
		public MessageBoardV1 MessageBoard(WorkingSetScope scope)
		{
			lock (_shared.SyncRoot)
			{
				if (scope == WorkingSetScope.Self)
					return _messageBoard ?? (_messageBoard = (MessageBoardV1)MessageBoardFactory.CreateMessageBoardFromDefaultCatalogFile());
				return _sharedMessageBoard ?? (_sharedMessageBoard = (MessageBoardV1)MessageBoardFactory.CreateMessageBoardFromDefaultCatalogFile());
			}
		}
	}
}
