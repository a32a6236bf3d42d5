using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.UI.Help
{
    /// <summary>
    /// Shows pages of HTML help files. A form gives it its help file and page (FormHelpFile,
    /// FormHelpTopicPage); controls may be given their own with SetHelpFile and SetHelpPage, and
    /// F1 on such a control shows its page. A control's null file or page falls back to the
    /// form's.
    /// </summary>
    public class HelpProvider : Component
    {
        private readonly Dictionary<Control, string> _helpFiles = new Dictionary<Control, string>();
        private readonly Dictionary<Control, string> _helpPages = new Dictionary<Control, string>();

        public HelpProvider()
        {
        }

        public HelpProvider(IContainer container)
            : this()
        {
            if (container != null)
            {
                container.Add(this);
            }
        }

        /// <summary>
        /// The help file of the form; controls without their own file use it.
        /// </summary>
        public string FormHelpFile { get; set; }

        /// <summary>
        /// The page that ShowFormHelp shows; controls without their own page use it.
        /// </summary>
        public string FormHelpTopicPage { get; set; }

        /// <summary>
        /// The window that owns the help shown by ShowFormHelp; null gives it no owner.
        /// </summary>
        public Control Parent { get; set; }

        public void SetHelpFile(Control control, string helpFile)
        {
            _helpFiles[control] = helpFile;
            Attach(control);
        }

        public void SetHelpPage(Control control, string helpPage)
        {
            _helpPages[control] = helpPage;
            Attach(control);
        }

        /// <summary>
        /// Shows the form's help page.
        /// </summary>
        public void ShowFormHelp()
        {
            ShowHelpPage(Parent, FormHelpFile, FormHelpTopicPage);
        }

        /// <summary>
        /// Shows a page of a help file; with no page the file opens at its start.
        /// </summary>
        public void ShowHelpPage(Control parent, string helpFile, string helpPage)
        {
            if (string.IsNullOrEmpty(helpPage))
            {
                System.Windows.Forms.Help.ShowHelp(parent, helpFile);
            }
            else
            {
                System.Windows.Forms.Help.ShowHelp(parent, helpFile, HelpNavigator.Topic, helpPage);
            }
        }

        private void Attach(Control control)
        {
            // One handler per control however many times its file or page is set.
            control.HelpRequested -= OnHelpRequested;
            control.HelpRequested += OnHelpRequested;
        }

        private void OnHelpRequested(object sender, HelpEventArgs hlpevent)
        {
            var control = (Control)sender;
            string file;
            string page;
            _helpFiles.TryGetValue(control, out file);
            _helpPages.TryGetValue(control, out page);
            ShowHelpPage(control, file ?? FormHelpFile, page ?? FormHelpTopicPage);
            hlpevent.Handled = true;
        }
    }
}
