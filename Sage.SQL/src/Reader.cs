using System;
using System.Data.SqlClient;
using Sage.PersistentStorage.Interfaces;

namespace Sage.SQL
{
	/// <summary>
	/// The rows a command returned.
	/// </summary>
	public class Reader : IReader, IDisposable
	{
		private readonly SqlDataReader _reader;

		public Reader(SqlDataReader reader)
		{
			_reader = reader;
		}

		public bool HasRows
		{
			get { return _reader.HasRows; }
		}

		public int FieldCount
		{
			get { return _reader.FieldCount; }
		}

		public string ColumnName(int index)
		{
			return _reader.GetName(index);
		}

		public bool Read()
		{
			return _reader.Read();
		}

		public object GetValue(int index)
		{
			return _reader.GetValue(index);
		}

		public string GetString(int index)
		{
			return _reader.GetString(index);
		}

		public long GetInt64(int index)
		{
			return _reader.GetInt64(index);
		}

		/// <summary>The rows as a framework reader, for a bulk copy.</summary>
		public System.Data.IDataReader IDataReader
		{
			get { return _reader; }
		}

		public void Dispose()
		{
			_reader.Dispose();
		}
	}
}
