using System.Data;
using System.Windows.Forms;

namespace Sage.MINOVIO.ServerDataMigrator
{
    /// <summary>Shows the attachment paths that a data folder migration found, and their new places.</summary>
    public class AttachmentPathListForm : Form
    {
        public AttachmentPathListForm(DataTable attachmentPathList)
        {
            Text = "Attachment Paths";
            Width = 700;
            Height = 400;
            Controls.Add(new DataGridView { Dock = DockStyle.Fill, DataSource = attachmentPathList, ReadOnly = true });
        }
    }
}
