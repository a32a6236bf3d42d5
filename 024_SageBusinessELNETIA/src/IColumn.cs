namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A column of a journal section: a heading, a continue heading and its cells.
    /// </summary>
    public interface IColumn
    {
        void SetHeading(string heading, bool setContinueHeading);

        void SetHeading(string heading, bool setContinueHeading, JournalStringFormat format);

        void SetContinueHeading(string heading);

        void SetContinueHeading(string heading, JournalStringFormat format);

        void AddText(string text);

        void AddText(string text, JournalStringFormat format);

        void InsertText(int index, string text);

        void InsertText(int index, string text, JournalStringFormat format);
    }
}
