using System;

using Sage.Diagnostics;
using Sage.Formatting;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A section that will exist within the journal.
    /// </summary>
    public class SectionWithLines : ISection, ISectionWithLines
    {
        /// <summary>
        /// A single full-width column holds every line, so all journal code for columns applies
        /// unchanged.
        /// </summary>
        private SectionWithColumns section;
        private const string COLUMN_NAME = "line";

        /// <summary>
        /// Constructor.
        /// </summary>
        public SectionWithLines()
        {
            section = new SectionWithColumns();
            // A null format makes the column use its default format.
            section.AddColumn(COLUMN_NAME, 100, null);
        }

        [CLSCompliant(false)]
        public SectionWithLines(IFormattingService formattingService)
        {
            section = new SectionWithColumns(formattingService);
            section.AddColumn(COLUMN_NAME, 100, null);
        }

        public IColumnCollection Columns
        {
            get
            {
                return section.Columns;
            }
        }

        public int GetRowCount()
        {
            return section.GetRowCount();
        }

        /// <summary>
        /// This method will allow you to add a line to the section.
        /// </summary>
        /// <param name="line">The line to be added to the section.</param>
        public void AddLine(string line)
        {
            section.Columns[COLUMN_NAME].AddText(line);
        }

        /// <summary>
        /// This method will allow you to add a line to the section with special formatting.
        /// </summary>
        /// <param name="line">The line to be added to the section.</param>
        /// <param name="format">The JournalStringFormat to be applied to the entire line.</param>
        public void AddLine(string line, JournalStringFormat format)
        {
            section.Columns[COLUMN_NAME].AddText(line, format);
        }

        /// <summary>
        /// This method will allow you to add a blank line to the section.
        /// </summary>
        public void AddBlankLine()
        {
            // A single space, not an empty string, so the line still counts as text and produces a
            // line in text output.
            AddLine(" ");
        }

        /// <summary>
        /// This method will allow you to insert a line to the section.
        /// </summary>
        /// <param name="index">The index location to insert the line.</param>
        /// <param name="line">The line to be inserted to the section.</param>
        public void InsertLine(int index, string line)
        {
            // Index must be non-negative; an index past the end fails in the underlying
            // ArrayList.Insert.
            ArgumentValidator.ValidateMinIntegerValue(index, "index", this.GetType().Name, 0);
            section.Columns[COLUMN_NAME].InsertText(index, line);
        }

        /// <summary>
        /// This method will allow you to insert a line to the section with special formatting.
        /// </summary>
        /// <param name="index">The index location to insert the line.</param>
        /// <param name="line">The line to be inserted to the section.</param>
        /// <param name="format">The JournalStringFormat to be applied to the entire line.</param>
        public void InsertLine(int index, string line, JournalStringFormat format)
        {
            ArgumentValidator.ValidateMinIntegerValue(index, "index", this.GetType().Name, 0);
            section.Columns[COLUMN_NAME].InsertText(index, line, format);
        }

        /// <summary>
        /// This method will allow you to add a blank line to the section.
        /// </summary>
        /// <param name="index">The index location to insert the line.</param>
        public void InsertBlankLine(int index)
        {
            InsertLine(index, " ");
        }


        /// <summary>
        /// This method will set the first line of the section as a title that will
        /// be printed before the first line on the page and if needed a continue title
        /// will also be printed.
        /// </summary>
        /// <param name="title">
        /// The text that will be the title.  
        /// </param>
        /// <param name="setContinueTitle">
        /// If true, the set title will also be set as the continue title.
        /// </param>
        public void SetTitle(string title, bool setContinueTitle)
        {
            // The title is the heading of the single column, so it prints before the lines, and
            // the continue title prints when the section resumes on a later page.
            section.Columns[COLUMN_NAME].SetHeading(title, setContinueTitle);
        }

        /// <summary>
        /// This method will set the first line of the section as a title that will
        /// be printed before the first line on the page and if needed a continue title
        /// will also be printed.
        /// </summary>
        /// <param name="title">
        /// The text that will be the title.  
        /// </param>
        /// <param name="setContinueTitle">
        /// If true, the set title will also be set as the continue title.
        /// </param>
        /// <param name="format">
        /// The formatting to be applied to the title.
        /// </param>
        public void SetTitle(string title, bool setContinueTitle, JournalStringFormat format)
        {
            section.Columns[COLUMN_NAME].SetHeading(title, setContinueTitle, format);
        }

        /// <summary>
        /// This method will set the continue title to be printed in the event the section
        /// breaks across a page.
        /// </summary>
        /// <param name="title">
        /// The text to be used as
        /// </param>
        public void SetContinueTitle(string title)
        {
            section.Columns[COLUMN_NAME].SetContinueHeading(title);
        }

        /// <summary>
        /// This method will set the continue title to be printed in the event the section
        /// breaks across a page.
        /// </summary>
        /// <param name="title">
        /// The text to be used as
        /// </param>
        /// <param name="format">
        /// The formatting to be applied to the title.
        /// </param>
        public void SetContinueTitle(string title, JournalStringFormat format)
        {
            section.Columns[COLUMN_NAME].SetContinueHeading(title, format);
        }
    }
}
