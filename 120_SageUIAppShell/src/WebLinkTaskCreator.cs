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
    public class WebLinkTaskCreator : TaskCreatorBase
    {
        public override string TaskTypeDescription
        {
            get
            {
                return AppShell.Strings.WebLink;
            }
        }

        public override bool FileBasedTask
        {
            get
            {
                // Web links are typed in, not picked from a file.
                return false;
            }
        }

        public override string DefaultFolder
        {
            // There is no folder to browse, so the value is ignored.
            set
            {
            }
        }

        public override bool IsFactoryTypeofTask(ITask task)
        {
            bool acceptTask = false;

            // Exact type match only; subclasses are not claimed.
            if (task.GetType() == typeof(WebLinkTask))
            {
                if (((WebLinkTask)task) is IDocumentBasedTask)
                {
                    // Only documents starting with http, https or www count.
                    // WebPageUserSelectTaskFactory claims the rest.
                    if (IsWebLink(((WebLinkTask)task).Document))
                    {
                        acceptTask = true;
                    }
                }
            }    
            
            return  acceptTask;
        }

        /// <summary>
        /// Shows the web link dialog and lets the user enter a web address.
        /// </summary>
        /// <param name="parentWindowHandle">Handle to a .Net Windows or Control.</param>
        /// <returns>
        /// A reference to a new web link task, or <c>null</c> when the dialog is cancelled.
        /// </returns>
        public override ITask SelectTask(IntPtr parentWindowHandle)
        {
            ITask task = null;
            AddWebLinkForm dlg = new AddWebLinkForm( _appshell );

            string url = URL;

            // An InformationCenter.htm address is never offered as the default; a fixed home
            // address is shown instead.
            if ( url.Contains("InformationCenter.htm"))
                dlg.URL = @"www.vendor-home.example";
            else 
                dlg.URL = url;
                
            Win32Window parent = new Win32Window(parentWindowHandle.ToInt32());
            // A cancelled dialog returns null and leaves the remembered address unchanged.
            if (dlg.ShowDialog(parent) == System.Windows.Forms.DialogResult.OK)
            {
                WebLinkTask webTask = new WebLinkTask();
                webTask.Initialize(_appshell, dlg.URL);

                task = new TaskReference(webTask);

                // Remember for next time.
                _url = dlg.URL;
            }

            return task;
        }

        private string URL
        {
            get
            {
                // Try to initialize variable with last entered URL
                if ( _url == string.Empty )
                {
                    // Since we can't get at the last entered URL from the Windows Registry and didn't set it on a
                    // previous call, it's possible that we can still get the last palce we went to from the 
                    // current task on the taskbar.

                    ITask startupTask = _appshell.TaskBar.StartupTask;

                    if ( startupTask != null )
                    {
                        // The startup task is expected to be a reference; the cast throws
                        // otherwise.
                        ITask task = ((ITaskReference)startupTask).ReferencedTask;

                        if ( task is WebLinkTask )
                        {
                            _url = ((WebLinkTask)task).Document;
                        }
                    }
                }
                return _url;
            }
        }

        private bool IsWebLink(string url)
        {
            bool result = false;

            if (url != null && url != string.Empty)
            {
                string testStr = url.ToLower();
                // A case-insensitive prefix test only; the rest of the text is not checked.
                if (testStr.StartsWith("http") || testStr.StartsWith("https") || testStr.StartsWith("www"))
                {
                    result = true;
                }
            }

            return result;
        }

        /// <summary>
        /// Empty until a dialog succeeds or the startup task supplies an address. Kept per creator
        /// instance.
        /// </summary>
        string _url = string.Empty;

        protected override void LoadIcon()
        {
            Assembly me = Assembly.GetExecutingAssembly();
            // The name must match the icon's full manifest resource name.
            _creatorIcon = new Icon( me.GetManifestResourceStream( "Sage.UI.AppShell.Res.WebLink.ico" ) );
        }
    }
}
