/*
 * Defines a DataTable whose seven columns are added by name with the default string type; the
 * migrate screen fills it during an attachment run and then shows it in a form.
 */
using System.Data;

namespace AdminUI.ViewModels
{
    public class AttachmentsDataTable : System.Data.DataTable
    {
        public AttachmentsDataTable()
        {
            this.Columns.Add("SelectColumn");
            this.Columns.Add("OldAttachmentPath");
            this.Columns.Add("NewAttachmentPath");
            this.Columns.Add("OldPathIsNotUNC");
            this.Columns.Add("OldPathIsNotAccessible");
            this.Columns.Add("ApplicableDataFolders");
            this.Columns.Add("HideThisRow");
        }
    }
}
