using System;
using System.Reflection;
using System.Drawing;
using System.Windows.Forms;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// A factory object used to CreateTasks around WebLinkTasks.
    /// </summary>
    /// <remarks>
    /// Clients should only need to know how to use the API exposed through the ITaskCreator interface.
    /// Use instances of TaskFactory to acquire Tasks.
    /// </remarks>
    public class WebPageUserSelectTaskFactory : TaskCreatorBase
    {
        private string _defaultFolder = null;

        public override string TaskTypeDescription
        {
            get
            {
                return AppShell.Strings.WebPageTypeDescription;
            }
        }


        public override bool FileBasedTask
        {
            get
            {
                // Pages are picked from disk through a file dialog.
                return true;
            }
        }

        public override string DefaultFolder
        {
            set
            {
                _defaultFolder = value;
            }
        }

        public override bool IsFactoryTypeofTask(ITask task)
        {
            bool acceptTask = false;

            if (task.GetType() == typeof(WebLinkTask))
            {
                if (((WebLinkTask)task) is IDocumentBasedTask)
                {
                    // The reverse of WebLinkTaskCreator's test. Only documents not starting with
                    // http, https or www are claimed, so a web task belongs to at most one of the
                    // two.
                    if (!IsWebLink(((WebLinkTask)task).Document))
                    {
                        acceptTask = true;
                    }
                }
            }    
            
            return  acceptTask;
        }

        /// <summary>
        /// Fires up a Windows open file dialog and looks for a web page.
        /// </summary>
        /// <param name="parentWindowHandle">Handle to a .Net Windows or Control.</param>
        /// <returns>
        /// A reference to a new web link task for the selected page, or <c>null</c> when no page is selected.
        /// </returns>
        public override ITask SelectTask(IntPtr parentWindowHandle)
        {
            ITask task = null;
            OpenFileDialog dlg = new OpenFileDialog();


            dlg.Title = AppShell.Strings.SelectWebPage;
            // Shortcut files are returned as themselves rather than their targets.
            dlg.DereferenceLinks = false;
            dlg.Filter = AppShell.Strings.WebPageFilter;

            HostedAppSettings hac = new HostedAppSettings(_appshell);

            // A set default folder wins; null or empty falls back to the last external file
            // location.
            dlg.InitialDirectory = _defaultFolder != null && _defaultFolder != string.Empty ? _defaultFolder : hac.LastExternalFileLocation;
           

            Win32Window parent = new Win32Window(parentWindowHandle.ToInt32());
            if (dlg.ShowDialog(parent) == System.Windows.Forms.DialogResult.OK)
            {
                WebLinkTask webTask = new WebLinkTask();
                // The chosen file path becomes the task's document as is.
                webTask.Initialize(_appshell, dlg.FileName);

                // Returns null when the dialog is cancelled.
                task = new TaskReference(webTask);
            }

            return task;
        }

        private bool IsWebLink(string url)
        {
            bool result = false;

            if (url != null && url != string.Empty)
            {
                string testStr = url.ToLower();
                if (testStr.StartsWith("http") || testStr.StartsWith("https") || testStr.StartsWith("www"))
                {
                    result = true;
                }
            }

            return result;
        }

        protected override void LoadIcon()
        {
            Assembly me = Assembly.GetExecutingAssembly();
            _creatorIcon = new Icon(me.GetManifestResourceStream("Sage.UI.AppShell.Res.WebLink.ico"));
        }

    }
}
