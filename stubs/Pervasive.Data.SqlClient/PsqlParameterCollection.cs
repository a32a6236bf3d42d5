// Stand-in for Pervasive.Data.SqlClient.PsqlParameterCollection: the parameters of a PsqlCommand.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace Pervasive.Data.SqlClient
{
	public sealed class PsqlParameterCollection : DbParameterCollection
	{
		private readonly List<PsqlParameter> _items = new List<PsqlParameter>();

		public new PsqlParameter this[int index]
		{
			get { return _items[index]; }
		}

		public override int Count
		{
			get { return _items.Count; }
		}

		public override object SyncRoot
		{
			get { return ((ICollection)_items).SyncRoot; }
		}

		public override int Add(object value)
		{
			_items.Add((PsqlParameter)value);
			return _items.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
				Add(value);
		}

		public override void Clear()
		{
			_items.Clear();
		}

		public override bool Contains(object value)
		{
			return _items.Contains((PsqlParameter)value);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)_items).CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		public override int IndexOf(object value)
		{
			return _items.IndexOf((PsqlParameter)value);
		}

		public override int IndexOf(string parameterName)
		{
			return _items.FindIndex(p => p.ParameterName == parameterName);
		}

		public override void Insert(int index, object value)
		{
			_items.Insert(index, (PsqlParameter)value);
		}

		public override void Remove(object value)
		{
			_items.Remove((PsqlParameter)value);
		}

		public override void RemoveAt(int index)
		{
			_items.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			_items.RemoveAt(IndexOf(parameterName));
		}

		protected override DbParameter GetParameter(int index)
		{
			return _items[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			return _items[IndexOf(parameterName)];
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			_items[index] = (PsqlParameter)value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			_items[IndexOf(parameterName)] = (PsqlParameter)value;
		}
	}
}
