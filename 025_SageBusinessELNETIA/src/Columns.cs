using System;
using System.Collections;

using Sage.Formatting;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A collection of Column elements.
    /// </summary>
    public class Columns : IColumnCollection
    {
        /// <summary>
        /// Kept in insertion order; the order is left-to-right drawing order, and the string
        /// indexer returns the first match.
        /// </summary>
        private ArrayList _columns = new ArrayList();
        private IFormattingService _formattingService;

		[CLSCompliant(false)]
        public Columns(IFormattingService formattingService)
        {
            _formattingService = formattingService;
        }

        /// <summary>
        /// This method will add a column to the Column Collection
        /// </summary>
        internal void Add(string id, float percentage, JournalStringFormat format)
        {
            _columns.Add(new Column(id, percentage, format, _formattingService));
        }

        /// <summary>
        /// This property is used to get a column by ID.
        /// </summary>
        public IColumn this[string id]
        {
            // Returns null when no column has this id; comparison is case-sensitive.
            get
            {
                Column column = null;
                foreach (object obj in _columns)
                {
                    Column tempColumn = obj as Column;
                    if (id == tempColumn.ID)
                    {
                        column = tempColumn;
                        break;
                    }
                }

                return column;
            }
        }

        /// <summary>
        /// This property is used to get a column by index.
        /// </summary>
        public IColumn this[int id]
        {
            get
            {
                // Uses an ArrayList index, so an out-of-range index throws rather than returning
                // null.
                return _columns[id] as Column;
            }
        }

        /// <summary>
        /// This property will contain the number of columns in the column collection.
        /// </summary>
        public int Count
        {
            get
            {
                return _columns.Count;
            }
        }
    }
}
