using System.Runtime.InteropServices;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// A task used to browse to a web address.
    /// </summary>
    /// <remarks>
    /// All file arguments will be interpreted as an absolute web address.  Program name arguments
    /// will still be program names.  InternetTask will not modify the web address in any way.  It
    /// is the users responsibility to store and seek websites; the InternetTask is simply a tool
    /// for navigating to it.
    /// </remarks>
    [ComVisible( false )]
    public class WebLinkTask : SDIDocumentWindowTask
    {
        public WebLinkTask()
        {
            
        }

        protected override string DocumentAttributeName
        {
            get
            {
                // The document value is tied to the attribute name URL.
                return "URL";
            }
        }

        /// <summary>
        /// Returns a string description of how this task behaves.
        /// </summary>
        /// <returns></returns>
        protected override string GetTypeDescription()
        {
            string description = AppShell.Strings.WebAddress;

            if (_document != null && _document.Length > 0)
            {
                description = string.Format(AppShell.Strings.WebAddressFormat, Document);
            }

            return description;
        }

        /// <summary>
        /// Put the correct icon.
        /// </summary>
        protected override void SetDefaultIcon()
        {

            // Without an image manager the icon index is left unchanged.
            if (_appshell.ImageManager == null)
				return;
            _iconIndex = _appshell.ImageManager.IndexOfIcon("Explorer");
        }

        /// <summary>
        /// Sets the short and long names of the task from the web address.
        /// </summary>
        protected override void InitializeTask()
        {
            if (_document != null)
            {
                string showName = System.IO.Path.GetFileNameWithoutExtension(_document);
                ShortName = showName.Length > 0 ? showName : _document;

                showName = System.IO.Path.GetFileName(_document);
                LongName = showName.Length > 0 ? showName : _document;

            }
        }
    }
}
