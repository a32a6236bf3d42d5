// Stand-in for Microsoft.Office.Interop.Excel (Excel is a host program that is not here). It holds only the
// types and members that the spreadsheet exporter calls on the running Excel it gets from COM; nothing here
// implements them, so without Excel installed the exporter's own "Excel is not installed" path is taken.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat
    {
        xlWorkbookNormal = -4143
    }

    public interface Application
    {
        string Version { get; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public interface Workbooks
    {
        Workbook Open(string Filename);
    }

    public interface Workbook
    {
        void SaveAs(object Filename, object FileFormat);
        void Close(object SaveChanges);
    }
}
