using System.Drawing.Printing;

namespace Sage.Business.ELNETIA
{
    /// <summary>
    /// A journal built from a header, sections and a footer, printed or saved as TXT or PDF.
    /// </summary>
    public interface IJournalService
    {
        int PageWidthInCharacters { set; }

        void Print(PrinterSettings settings);

        string SaveToFile(string path, bool renameWhenInUse);

        void AddHeader(ISection header);

        void AddFooter(ISection footer);

        void AddSection(ISection section);

        string NewUniquePath(string path);
    }
}
