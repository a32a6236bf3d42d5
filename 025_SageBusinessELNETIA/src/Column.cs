using System.Collections;

using Sage.Diagnostics;
using Sage.Formatting;
using Sage.Formatting.Formatters;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// This is a collection of rows
    /// </summary>
    public class Column : IColumn
    {
        private string _id = string.Empty;
        private float _percentage;
        private Cells _cells = new Cells();
        private Cell _heading;
        private Cell _continueHeading;
        private JournalStringFormat _columnFormat = new JournalStringFormat();
        private IFormattingService _formattingService;

        internal Column(string id, float percentage, JournalStringFormat columnFormat, IFormattingService formattingService)
        {
            _id = id;
            _percentage = percentage;
            
            // A null format falls back to the default JournalStringFormat so headings and cells
            // always have one.
            if (columnFormat != null)
            {
                _columnFormat = columnFormat;
            }

            // Headings start empty; the journal still measures and prints an empty heading row.
            _heading = new Cell(string.Empty, _columnFormat);
            _continueHeading = new Cell(string.Empty, _columnFormat);

            _formattingService = formattingService;
        }

        internal string ID
        {
            get
            {
                return _id;
            }
        }

        internal float Percentage
        {
            get
            {
                return _percentage;
            }
        }

        /// <summary>
        /// This method will set the heading of the column.
        /// </summary>
        /// <param name="heading">
        /// The text to be the heading for the column.
        /// </param>
        /// <param name="setContinueHeading">
        /// Sets the continue heading as the heading
        /// </param>
        public void SetHeading(string heading, bool setContinueHeading)
        {
            SetHeading(heading, setContinueHeading, _columnFormat);
        }

        /// <summary>
        /// This method will set the heading of the column.
        /// </summary>
        /// <param name="heading">
        /// The text to be the heading for the column.
        /// </param>
        /// <param name="format">
        /// The JournalStringFormat to be applied to the text.
        /// </param>
        /// <param name="setContinueHeading">
        /// Sets the continue heading as the heading
        /// </param>
        public void SetHeading(string heading, bool setContinueHeading, JournalStringFormat format)
        {
            ArgumentValidator.ValidateNonNullReference(format, "format", this.GetType().Name);

            // Text goes through the formatting service at entry time, so the stored cell holds the
            // replaced text; #PageNumber# is substituted only when the cell is rendered.
            heading = _formattingService.ReplaceDescriptions(heading);
            _heading = new Cell(heading, format);

            // With setContinueHeading false, any continue heading set earlier is left as it was.
            if (setContinueHeading)
            {
                SetContinueHeading(heading, format);
            }
        }

        internal Cell GetHeading()
        {
            return _heading;
        }

        /// <summary>
        /// This method will set the continue heading of the column, to be used by
        /// braeking section will go.
        /// </summary>
        /// <param name="heading">
        /// The text to be the continue heading for the column.
        /// </param>
        public void SetContinueHeading(string heading)
        {
            SetContinueHeading(heading, _columnFormat);
        }

        /// <summary>
        /// This method will set the continue heading of the column, to be used by
        /// braeking section will go.
        /// </summary>
        /// <param name="heading">
        /// The text to be the continue heading for the column.
        /// </param>
        /// <param name="format">
        /// The JournalStringFormat to be applied to the text.
        /// </param>
        public void SetContinueHeading(string heading, JournalStringFormat format)
        {
            ArgumentValidator.ValidateNonNullReference(format, "format", this.GetType().Name);

            heading = _formattingService.ReplaceDescriptions(heading);
            _continueHeading = new Cell(heading, format);
        }

        internal Cell GetContinueHeading()
        {
            return _continueHeading;
        }

        /// <summary>
        /// This method allows you to add text to the column
        /// </summary>
        /// <param name="text">
        /// The text to be added to the column.
        /// </param>
        public void AddText(string text)
        {
            AddText(text, _columnFormat);
        }

        /// <summary>
        /// This method allows you to add text to the column
        /// </summary>
        /// <param name="text">
        /// The text to be added to the column.
        /// </param>
        /// <param name="format">
        /// The JournalStringFormat to be applied to the text.
        /// </param>
        public void AddText(string text, JournalStringFormat format)
        {
            ArgumentValidator.ValidateNonNullReference(format, "format", this.GetType().Name);

            text = _formattingService.ReplaceDescriptions(text);
            // Cells are appended; row i of a section is the i-th cell of each column.
            _cells.AddCell(text, format);
        }
        /// <summary>
        /// This method allows you to insert text into a column
        /// </summary>
        /// <param name="index">
        /// The index location to add the text to.
        /// </param>
        /// <param name="text">
        /// The text to be inserted to the column.
        /// </param>
        public void InsertText(int index, string text)
        {
            InsertText(index, text, _columnFormat);
        }

        /// <summary>
        /// This method allows you to insert text into a column
        /// </summary>
        /// <param name="index">
        /// The index location to add the text to.
        /// </param>
        /// <param name="text">
        /// The text to be inserted to the column.
        /// </param>
        /// <param name="format">
        /// The JournalStringFormat to be applied to the text.
        /// </param>
        public void InsertText(int index, string text, JournalStringFormat format)
        {
            ArgumentValidator.ValidateNonNullReference(format, "format", this.GetType().Name);

            text = _formattingService.ReplaceDescriptions(text);
            _cells.InsertCell(index, text, format);
        }

        internal Cells Cells
        {
            get
            {
                return _cells;
            }
        }
    }

    /// <summary>
    /// This is a collection of rows
    /// </summary>
    internal class Cells 
    {
        private ArrayList _cells = new ArrayList();

        internal Cells()
        {
        }

        internal void AddCell(string text, JournalStringFormat format)
        {
            _cells.Add(new Cell(text, format));
        }

        internal void InsertCell(int index, string text, JournalStringFormat format)
        {
            // Inserting shifts later cells of this column only, so rows in other columns no longer
            // line up the same way.
            _cells.Insert(index, new Cell(text, format));
        }

        internal Cell this[int index]
        {
            get
            {
                return _cells[index] as Cell;
            }
        }

        internal int Count
        {
            get
            {
                return _cells.Count;
            }
        }
    }

    /// <summary>
    /// This is the basic writing element for the Journal objects.
    /// </summary>
    internal class Cell
    {
        private string _text;
        private JournalStringFormat _format;

        internal Cell(string text, JournalStringFormat format)
        {
            _text = text;
            _format = format;
        }

        internal string Text
        {
            get 
            {
                return _text;
            }
        }

        internal JournalStringFormat Format
        {
            get 
            {
                return _format;
            }
        }
    }
}
