using System.Drawing;
using System.Windows.Forms;

namespace Sage.UI.Help
{
    /// <summary>
    /// A small window at a screen point that shows one page of an HTML help file.
    /// </summary>
    public class PopupHelpWindow : Form
    {
        public PopupHelpWindow(Point screenLocation, string helpFile, string helpPage)
        {
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Location = screenLocation;
            Size = new Size(400, 300);
            AutoScroll = true;
            Text = helpPage;

            var browser = new WebBrowser { Dock = DockStyle.Fill };
            Controls.Add(browser);
            // A compiled help file is opened through its MSITStore address; a page of a plain
            // html folder is opened as a file.
            browser.Navigate(helpFile.EndsWith(".chm", System.StringComparison.OrdinalIgnoreCase)
                ? "mk:@MSITStore:" + helpFile + "::/" + helpPage
                : System.IO.Path.Combine(helpFile, helpPage));
        }
    }
}
