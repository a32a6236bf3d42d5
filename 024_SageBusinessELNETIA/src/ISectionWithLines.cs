/*
 * Declares a journal section built line by line: lines and blank lines are added at the end or
 * inserted at an index, and a title and its continue title are set, each optionally with a
 * JournalStringFormat.
 */
namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A journal section of full-width lines under a title.
    /// </summary>
    public interface ISectionWithLines : ISection
    {
        void AddLine(string line);

        void AddLine(string line, JournalStringFormat format);

        void AddBlankLine();

        void InsertLine(int index, string line);

        void InsertLine(int index, string line, JournalStringFormat format);

        void InsertBlankLine(int index);

        void SetTitle(string title, bool setContinueTitle);

        void SetTitle(string title, bool setContinueTitle, JournalStringFormat format);

        void SetContinueTitle(string title);

        void SetContinueTitle(string title, JournalStringFormat format);
    }
}
