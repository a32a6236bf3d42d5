/*
 * Lets a user pick a Crystal report file and turns it into a shell task shown in a lazily built
 * viewer window. SelectTask runs an open-file dialog and then a ReportValidationForm, and wraps
 * the validated CrystalReportTask in a TaskReference. CrystalReportTask names its content window
 * by type and assembly strings, and hands that window the shell and the document path through
 * InitializeWithArguments. CrystalReportViewerWindow creates its InternalReportWindow only when
 * Window is first used, for example by Show or GetWindow. InitializeWithArguments must therefore
 * run first. Settings XML set before the form exists is cached in _strXML and applied when the
 * form is built, and settings events are re-raised with the wrapper as sender.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using Sage.Configuration;
using Sage.UI.WindowsAPI;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Factory the shell uses to let a user choose a report file; AllowReportParameters from the
	/// base class is passed on to the validation form and decides whether reports with parameters
	/// are accepted.
	/// </summary>
	public class CrystalUserSelectTaskFactory : TaskCreatorBase
	{
        /// <summary>
        /// Folder set through DefaultFolder; when null or empty, SelectTask falls back to the last
        /// report location in the hosted app settings.
        /// </summary>
        private string _defaultFolder;

        #region TaskCreatorBase Members

        public override string TaskTypeDescription
        {
            get { return Strings.CrystalReportsFileTypes; }
        }
        
        public override bool FileBasedTask
        {
            get { return true; }
        }

        public override string DefaultFolder
        {
            set { _defaultFolder = value; }
        }

        /// <summary>
        /// Compares the exact runtime type, so a subclass of CrystalReportTask is not claimed; a
        /// null task throws on GetType.
        /// </summary>
        public override bool IsFactoryTypeofTask(ITask task)
        {
            bool b = false;
            if (task.GetType() == typeof(CrystalReportTask))
                b = true;

            return (b);
        }
        
        /// <summary>
        /// Runs two modal steps owned by the parent window, the file dialog and then the validation
        /// form, and returns null when either one is cancelled.
        /// </summary>
        public override ITask SelectTask(IntPtr parentWindowHandle)
        {
            ITask retValue = null;
            OpenFileDialog openFileDlg = new OpenFileDialog();

            openFileDlg.Title = Strings.SelectReport;
            openFileDlg.Filter = Strings.CrystalReportFilesFilter;

            HostedAppSettings appSettings = new HostedAppSettings(_appshell);
            // Example: a DefaultFolder of "" falls back to LastCrystalReportLocation, the same as
            // never setting it.
            openFileDlg.InitialDirectory = (_defaultFolder != null && _defaultFolder != String.Empty)
                ? _defaultFolder
                : appSettings.LastCrystalReportLocation;

            Win32Window win32Window = new Win32Window((int)parentWindowHandle);

            if (DialogResult.OK == openFileDlg.ShowDialog(win32Window))
            {
                ReportValidationForm form = new ReportValidationForm(_appshell);
                form.ReportFile = openFileDlg.FileName;
                form.AllowReportParameters = AllowReportParameters;

                if (DialogResult.OK == form.ShowDialog(win32Window))
                    retValue = new TaskReference(form.ValidatedReportTask);
            }

            return (retValue);
        }
        
        protected override void LoadIcon()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Loads the icon from an embedded resource by its manifest name, so moving or renaming
            // the .ico changes the name this lookup needs.
            _creatorIcon = new Icon(assembly.GetManifestResourceStream("Sage.UI.AppShell.Res.Crystal.ico"));
        }

        #endregion
    }

    /// <summary>
    /// Document window task for one report file; _document holds its path.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CrystalReportTask : SDIDocumentWindowTask
    {
        #region SDIWindowTask overrides

        protected override string DocumentAttributeName
        {
            get { return "Report"; }
        }

        private void Refresh()
        {
            if (_contentWindow is CrystalReportViewerWindow)
            {
                CrystalReportViewerWindow window = _contentWindow as CrystalReportViewerWindow;
                window.Refresh();
            }
        }

        /// <summary>
        /// Uses the plain label when no document is set; otherwise it formats the label with the
        /// path passed through Paths.ResolveUrl.
        /// </summary>
        protected override string GetTypeDescription()
        {
            string desc = Strings.CrystalReport;
            if (!String.IsNullOrEmpty(_document))
                desc = String.Format(Strings.CrystalReportFormat, Paths.ResolveUrl(_document));

            return (desc);
        }

        /// <summary>
        /// The viewer type is named as a string and resolved from the tsShellReportWindow assembly
        /// in the folder of the executing assembly, so both must be deployed side by side.
        /// </summary>
        protected override void InitializeDefaultWindowType()
        {
            _contentWindowType     = "Sage.UI.AppShell.CrystalReportViewerWindow";
            _contentWindowAssembly = "tsShellReportWindow";
            _contentWindowCodeBase = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// Example: "C:\Reports\Sales.rpt" gives ShortName "Sales" and LongName "Sales.rpt";
        /// ReportValidatorWorker sets both to the report title after calling Initialize.
        /// </summary>
        protected override void InitializeTask()
        {
            if (_document != null)
            {
                ShortName = Path.GetFileNameWithoutExtension(_document);
                LongName = Path.GetFileName(_document);
            }
        }

        /// <summary>
        /// The viewer needs the shell and the path before it can build its inner form; a null
        /// window throws instead of leaving _contentWindow unset.
        /// </summary>
        protected override void InitializeContentWindow(IContentWindow window)
        {
            if (window != null)
            {
                window.InitializeWithArguments(_appshell, Document);
                _contentWindow = window;
            }
            else
            {
                string msg = Strings.AttemptingToInitializeNullCrystalReportViewer;
                throw new System.InvalidOperationException(msg);
            }
        }

        /// <summary>
        /// Leaves _iconIndex unchanged when the shell has no image manager.
        /// </summary>
        protected override void SetDefaultIcon()
        {
            if (_appshell.ImageManager != null)
                _iconIndex = _appshell.ImageManager.IndexOfIcon("Report");
        }
        #endregion
    }

    /// <summary>
    /// Wrapper the shell talks to. The real form is created lazily in Window, so most members work
    /// before anything is shown and return defaults until then.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CrystalReportViewerWindow : IContentWindow, ISettings
    {
        private IAppShell _appshell;
        private string _arguments;
        private InternalReportWindow _internalWindow;
        /// <summary>
        /// New GUID for each viewer instance, passed to the inner form as its content window ID.
        /// </summary>
        private string _id = Guid.NewGuid().ToString();

        /// <summary>
        /// Cache for settings XML. It holds a value set before the inner form exists, Window
        /// applies it when the form is created, and Close clears it.
        /// </summary>
        public string _strXML = "";

        #region ID

        public string ID { get { return _id; } }

        #endregion

        #region IContentWindow members

        public CrystalReportViewerWindow()
        {
        }

        public void Refresh()
        {
            this._internalWindow.Refresh();
        }

        /// <summary>
        /// Always throws, because the viewer cannot work without a report path; callers must use
        /// InitializeWithArguments instead.
        /// </summary>
        public void Initialize(IAppShell appshell)
        {
            string msg = Strings.CrystalReportViewerWindowRequiresReportDocument;
            throw new System.InvalidOperationException(msg);
        }
        
        /// <summary>
        /// Both checks run before any field is assigned, so a call that fails leaves the earlier
        /// shell and path in place.
        /// </summary>
        public void InitializeWithArguments(IAppShell appshell, string arguments)
        {
            ValidateAppShell(appshell);
            ValidateArguments(arguments);

            _appshell = appshell;
            _arguments = arguments;
        }
        
        public string GetDocumentName()
        {
            return (_arguments);
        }

        /// <summary>
        /// Going through Window builds the inner form if needed, so asking for the handle also
        /// creates the viewer.
        /// </summary>
        public int GetWindow()
        {
            return ((int)Window.Handle);
        }
        
        public string GetName()
        {
            return Strings.ReportViewer;
        }
        
        public int GetIcon()
        {
            return -1;
        }
        
        public void Show()
        {
            Window.Show();
        }
        
        public void Hide()
        {
            // Tests the field rather than Window, so hiding a viewer that was never shown does not
            // create the form.
            if (_internalWindow != null)
                Window.Hide();
        }
        
        public bool CanClose()
        {
            return true;
        }
        
        public bool CanHide()
        {
            return true;
        }
        
        /// <summary>
        /// After Close the field is null, so a later Show builds a fresh form, and because _strXML
        /// is cleared, earlier settings are not restored.
        /// </summary>
        public void Close()
        {
            if (CanClose())
            {
                if (_internalWindow != null)
                {
                    _internalWindow.Close();
                    _internalWindow.Dispose();
                    _internalWindow = null;
                    _strXML = String.Empty;
                }
            }
        }
        
        /// <summary>
        /// Needs _appshell and a non-empty _arguments from InitializeWithArguments, or the inner
        /// constructor rejects them. A new form starts hidden, forwards settings events, and
        /// receives the cached XML only when it is non-empty.
        /// </summary>
        private InternalReportWindow Window
        {
            get
            {
                if (_internalWindow == null)
                {
                    _internalWindow = new InternalReportWindow(_appshell, _arguments, _id);
                    _internalWindow.Visible = false;

                    _internalWindow.SettingsChanged += new EventHandler<SettingsChangedEventArguments>(_internalWindow_SettingsChanged);

                    if (!String.IsNullOrEmpty(_strXML))
                    {
                        _internalWindow.XML = _strXML;
                    }
                }

                return (_internalWindow);
            }
        }

        /// <summary>
        /// Re-raises the event with this wrapper as sender, so listeners never see the inner form.
        /// </summary>
        void _internalWindow_SettingsChanged(object sender, SettingsChangedEventArguments args)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, args);
        }
        
        private void ValidateAppShell(IAppShell appshell)
        {
            if (appshell == null)
            {
                string msg = Strings.NullAppShellInterfacePasssedToCrystalReportViewer;
                throw new System.ArgumentNullException("appshell", msg);
            }
        }

        /// <summary>
        ///  Checks to make sure the string isn't null or empty string
        /// </summary>
        /// <param name="arguments"></param>
        private void ValidateArguments(string arguments)
        {
            if ((arguments == null) || (arguments.Length == 0))
            {
                string msg = Strings.EmptyOrNullArgumentsStringPassedToCrystalReportViewer;
                throw new System.ArgumentNullException("arguments", msg);
            }
        }

        #endregion

        #region ISettings Members

        /// <summary>
        /// The getter returns false when there is no inner form, and the setter is dropped then,
        /// unlike XML, which is cached.
        /// </summary>
        public bool IsUsable
        {
            get
            {
                return _internalWindow != null && _internalWindow.IsUsable;
            }
            set
            {
                if (_internalWindow != null)
                    _internalWindow.IsUsable = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return _internalWindow != null && _internalWindow.IsActive;
            }
            set
            {
                if (_internalWindow != null)
                    _internalWindow.IsActive = value;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no inner form; a title set in that state is lost.
        /// </summary>
        public String DocumentTitle
        {
            get
            {
                if (_internalWindow != null)
                    return (_internalWindow.DocumentTitle);
                else
                    return ("");
            }
            set
            {
                if (_internalWindow != null)
                    _internalWindow.DocumentTitle = value;
            }
        }

        /// <summary>
        /// The getter falls back to the cache when there is no form. The setter always updates the
        /// cache and forwards to the form if it exists, so the value survives until Close.
        /// </summary>
        public String XML
        {
            get
            {
                if (_internalWindow != null)
                    return (_internalWindow.XML);
                else
                    return this._strXML;
            }
            set
            {
                this._strXML = value;
                if (_internalWindow != null)
                    _internalWindow.XML = this._strXML;
            }
        }

        public event EventHandler<SettingsChangedEventArguments> SettingsChanged;

        #endregion

   }
}
