/*
 * A list of DbParameters in insertion order, holding the parameters of a tsDbCommand. Name lookups
 * strip leading '@' characters from both names and compare them ignoring case, so "@TableName"
 * finds a parameter named "tablename". Every method that takes an object casts it to DbParameter,
 * so any other type throws InvalidCastException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;

namespace Sage.Data.ELNETIA
{
	/// <summary>The parameters of a tsDbCommand, found by name with or without the leading '@'.</summary>
	public class tsDbParameterCollection : DbParameterCollection
	{
		private readonly List<DbParameter> _parameters = new List<DbParameter>();

		public override int Count
		{
			get { return _parameters.Count; }
		}

		public override object SyncRoot
		{
			get { return ((ICollection)_parameters).SyncRoot; }
		}

		public override int Add(object value)
		{
			_parameters.Add((DbParameter)value);
			// Returns the new parameter's index, its position at the end of the list.
			return _parameters.Count - 1;
		}

		public override void AddRange(Array values)
		{
			foreach (object value in values)
			{
				Add(value);
			}
		}

		public override void Clear()
		{
			_parameters.Clear();
		}

		public override bool Contains(object value)
		{
			return _parameters.Contains((DbParameter)value);
		}

		public override bool Contains(string value)
		{
			return IndexOf(value) >= 0;
		}

		public override void CopyTo(Array array, int index)
		{
			((ICollection)_parameters).CopyTo(array, index);
		}

		public override IEnumerator GetEnumerator()
		{
			return _parameters.GetEnumerator();
		}

		public override int IndexOf(object value)
		{
			return _parameters.IndexOf((DbParameter)value);
		}

		public override int IndexOf(string parameterName)
		{
			// A null name is taken as empty; with duplicates, the first match wins and -1 means
			// none.
			string name = (parameterName ?? "").TrimStart('@');
			return _parameters.FindIndex(delegate(DbParameter parameter)
			{
				return string.Equals((parameter.ParameterName ?? "").TrimStart('@'), name, StringComparison.OrdinalIgnoreCase);
			});
		}

		public override void Insert(int index, object value)
		{
			_parameters.Insert(index, (DbParameter)value);
		}

		public override void Remove(object value)
		{
			_parameters.Remove((DbParameter)value);
		}

		public override void RemoveAt(int index)
		{
			_parameters.RemoveAt(index);
		}

		public override void RemoveAt(string parameterName)
		{
			// An unknown name gives -1, and the list then throws ArgumentOutOfRangeException; the
			// same holds for SetParameter by name.
			RemoveAt(IndexOf(parameterName));
		}

		protected override DbParameter GetParameter(int index)
		{
			return _parameters[index];
		}

		protected override DbParameter GetParameter(string parameterName)
		{
			int index = IndexOf(parameterName);
			// Unlike the by-name setters, a by-name read of an unknown name gives null.
			return index < 0 ? null : _parameters[index];
		}

		protected override void SetParameter(int index, DbParameter value)
		{
			_parameters[index] = value;
		}

		protected override void SetParameter(string parameterName, DbParameter value)
		{
			_parameters[IndexOf(parameterName)] = value;
		}
	}
}
