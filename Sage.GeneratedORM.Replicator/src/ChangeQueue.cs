using System;
using Sage.PersistentStorage.Interfaces;

namespace Sage.GeneratedORM.Replicator
{
    /// <summary>
    /// A request to replicate a data file, or one row of its table: a row of [Replicator].[ChangeQueue].
    /// </summary>
    public class ChangeQueue
    {
        public string Filename { get; set; }

        public DateTime When { get; set; }

        /// <summary>Created, Modified or Deleted.</summary>
        public string Type { get; set; }

        /// <summary>The row to replicate; null for the whole table.</summary>
        public Guid? RowId { get; set; }

        /// <summary>The table; null when only the file is known.</summary>
        public string Table { get; set; }

        /// <summary>Reads the columns Filename, When, Type, RowId, Table from index on, leaving index after them.</summary>
        public static void Read(IReader reader, ChangeQueue item, ref int index)
        {
            item.Filename = Value<string>(reader, index++);
            item.When = Value<DateTime>(reader, index++);
            item.Type = Value<string>(reader, index++);
            object rowId = reader.GetValue(index++);
            item.RowId = rowId == null || rowId == DBNull.Value ? (Guid?)null : rowId is Guid guid ? guid : Guid.Parse(rowId.ToString());
            item.Table = Value<string>(reader, index++);
        }

        private static T Value<T>(IReader reader, int index)
        {
            object value = reader.GetValue(index);
            return value == null || value == DBNull.Value ? default(T) : (T)value;
        }
    }
}
