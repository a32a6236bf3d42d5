// Stand-in for Microsoft.Office.Interop.Word (Word is a host program that is not here). It keeps a document in
// memory: the selection's range, the content controls and the tables added at it, so the add-in's code runs.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Word
{
    public enum WdContentControlType
    {
        wdContentControlRichText = 0
    }

    public class Range
    {
        /// <summary>
        /// Text starts as null in this stub, unlike Word, where a range's Text is always a string.
        /// </summary>
        public string Text { get; set; }
    }

    public class Selection
    {
        public Selection() { Range = new Range(); }
        public Range Range { get; set; }
    }

    public class Application
    {
        public Application() { Selection = new Selection(); }
        public Selection Selection { get; private set; }
    }

    public class ContentControl
    {
        public WdContentControlType Type { get; set; }
        public string Tag { get; set; }
        public Range Range { get; set; }
    }

    public class ContentControls : IEnumerable<ContentControl>
    {
        private readonly List<ContentControl> _items = new List<ContentControl>();

        /// <summary>Adds a control at the range; the control gets a range of its own.</summary>
        public ContentControl Add(WdContentControlType Type, object Range)
        {
            // The Range argument is ignored, so the control gets a fresh Range whose Text is null,
            // unlike Word, which places the control at the range it is given.
            ContentControl control = new ContentControl { Type = Type, Range = new Range() };
            _items.Add(control);
            return control;
        }

        public int Count { get { return _items.Count; } }

        public IEnumerator<ContentControl> GetEnumerator() { return _items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Table
    {
        public Range Range { get; set; }
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
    }

    public class Tables : IEnumerable<Table>
    {
        private readonly List<Table> _items = new List<Table>();

        public Table Add(Range Range, int NumRows, int NumColumns)
        {
            Table table = new Table { Range = Range, RowCount = NumRows, ColumnCount = NumColumns };
            _items.Add(table);
            return table;
        }

        public int Count { get { return _items.Count; } }

        public IEnumerator<Table> GetEnumerator() { return _items.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Document
    {
        public Document()
        {
            Application = new Application();
            ContentControls = new ContentControls();
            Tables = new Tables();
        }

        public Application Application { get; private set; }
        public ContentControls ContentControls { get; private set; }
        public Tables Tables { get; private set; }
    }
}
