using System;
using System.Data;
using System.Data.Odbc;
using Sage.PersistentStorage.Interfaces;

namespace Sage.Pervasive
{
    /// <summary>
    /// The rows a Pervasive statement returned.
    /// </summary>
    public class Reader : IReader, IDisposable
    {
        private readonly OdbcDataReader _reader;

        public Reader(OdbcDataReader reader)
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

        /// <summary>The rows as a framework reader, for a bulk copy.</summary>
        public IDataReader IDataReader
        {
            get { return _reader; }
        }

        /// <summary>The rows the statement changed; -1 for a SELECT.</summary>
        public int RecordAffected
        {
            get { return _reader.RecordsAffected; }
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

        /// <summary>The value as text, whatever the column's type.</summary>
        public string GetString(int index)
        {
            return Convert.ToString(_reader.GetValue(index));
        }

        public void Dispose()
        {
            _reader.Dispose();
        }
    }
}
