using System;

using Sage.Diagnostics;
using Sage.Formatting;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A section that will exist within the journal.
    /// </summary>
    public class SectionWithColumns : ISection, ISectionWithColumns
    {
        /// <summary>
        /// The Columns instance holds every column and its cells; GetRowCount and the journal read
        /// cells through it.
        /// </summary>
        private Columns _columns;

        /// <summary>
        /// Constructor.
        /// </summary>
        public SectionWithColumns()
        {
            IFormattingService formattingService = new FormattingService();
            _columns = new Columns(formattingService);
        }

        [CLSCompliant(false)]
        public SectionWithColumns(IFormattingService formattingService)
        {
            ArgumentValidator.ValidateNonNullReference(formattingService, "IFormattingService", this.GetType().Name);
            _columns = new Columns(formattingService);
        }

        /// <summary>
        /// Gets a collection of Columns
        /// </summary>
        public IColumnCollection Columns
        {
            get
            {
                return _columns;
            }
        }
        
        /// <summary>
        /// This method will return the highest rows in any of the columns.
        /// </summary>
        /// <returns>
        /// The highest Cell count in all the of the columns.
        /// </returns>
        public int GetRowCount()
        {
            // Columns may hold different cell counts; the longest decides the row count, and a
            // section with no columns has 0.
            int rowCount = 0;

            for (int i = 0; i < _columns.Count; i++)
            {
                Column column = (Column)_columns[i];
                if (rowCount < column.Cells.Count)
                {
                    rowCount = column.Cells.Count;
                }
            }

            return rowCount;
        }

        public void AddColumn(string id, float percentage)
        {
            // A default format is used so every cell in the column starts with a non-null format.
            _columns.Add(id, percentage, new JournalStringFormat());
        }

        public void AddColumn(string id, float percentage, JournalStringFormat format)
        {
            _columns.Add(id, percentage, format);
        }
    }
}
