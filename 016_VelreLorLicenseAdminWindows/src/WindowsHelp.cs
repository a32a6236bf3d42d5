/*
 * Opens a help file page through one HelpProvider, created per instance and reused by every
 * ShowHelp call.
 */
using System.Windows;
using Sage.UI.Help;

namespace VelreLor.LicenseAdmin.Windows
{
    public class WindowsHelp
    {
        private readonly HelpProvider helpProvider;

        public WindowsHelp()
        {
            helpProvider = new HelpProvider();
        }

        public void ShowHelp(string helpFile, string helpPage)
        {
            // The cast fixes which ShowHelpPage overload the null argument binds to.
            helpProvider.ShowHelpPage((System.Windows.Forms.Control)null, helpFile, helpPage);
        }
    }
}
