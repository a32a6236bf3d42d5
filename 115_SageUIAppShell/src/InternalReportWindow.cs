/*
 * WinForms form that hosts a WPF report control through an ElementHost. InitializeComponent builds
 * the control from the report path and from data folder, user ID and password values read from the
 * shell's global data store. The constructor registers the form for DATA_FOLDER_CHANGED, and
 * Dispose unregisters it; receiving that message calls LoadReport. The ISettings members forward
 * to the WPF control, and its SettingsChanged event is re-raised with the form as sender. If the
 * shell is closing during construction, no control is built and those members return defaults.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

using Sage.Diagnostics;
using Sage.Messaging;

namespace Sage.UI.AppShell
{
    /// <summary>
    /// This internal form is wrapped by the CrystalReportViewerWindow.
    /// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
    class InternalReportWindow : System.Windows.Forms.Form, ISettings, Sage.Messaging.IMessageTargetWithReturn
    {
        #region Private fields
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Integration.ElementHost _ehWPFReportWindowHost;
        private ELNETIA300.Shell.ReportUserControl _winWPFReportWindow;
        #endregion

        #region Public properties
        private IAppShell AppShell { get; set; }
        private string ContentWindowID { get; set; }
        public String ReportFilename { get; set; }

        /// <summary>
        /// Read from the global data store; this is the only lookup that shows a message box when
        /// it throws.
        /// </summary>
        private string DataFolder
        {
            get
            {
                return GetGlobalPropertyValue("DataFolder", true);
            }
        }
        private string UserID
        {
            get
            {
                return GetGlobalPropertyValue("UserID", false);
            }
        }
        /// <summary>
        /// UserID and Password are read silently and come back empty when the key is absent.
        /// </summary>
        private string Password
        {
            get
            {
                return GetGlobalPropertyValue("Password", false);
            }
        }

        /// <summary>
        /// When no control exists because the shell was closing, the getters return false, "" or
        /// null and the setters do nothing.
        /// </summary>
        public bool IsUsable
        {
            get
            {
                return _winWPFReportWindow != null && _winWPFReportWindow.IsUsable;
            }
            set
            {
                if (_winWPFReportWindow != null)
                    _winWPFReportWindow.IsUsable = value;
            }
        }

        public bool IsActive
        {
            get
            {
                return _winWPFReportWindow != null && _winWPFReportWindow.IsActive;
            }
            set
            {
                if (_winWPFReportWindow != null)
                    _winWPFReportWindow.IsActive = value;
            }
        }

        public String DocumentTitle
        {
            get
            {
                if (_winWPFReportWindow != null)
                    return (_winWPFReportWindow.DocumentTitle);
                else
                    return ("");
            }
            set
            {
                if (_winWPFReportWindow != null)
                    _winWPFReportWindow.DocumentTitle = value;
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when there is no control.
        /// </summary>
        public String XML
        {
            get
            {
                if (_winWPFReportWindow != null)
                    return (_winWPFReportWindow.XML);
                else
                    return null;
            }
            set
            {
                if (_winWPFReportWindow != null)
                    _winWPFReportWindow.XML = value;
            }
        }

        public event EventHandler<SettingsChangedEventArguments> SettingsChanged;
        #endregion

        #region Public methods
        /// <summary>
        /// Initializes the WinForms content window with parameters.
        /// </summary>
        public InternalReportWindow(IAppShell iAppShell, string strReportFilename, string strContentWindowID)
            : base()
        {
            // Rejects a null shell or an empty report path before any field is assigned.
            ArgumentValidator.ValidateNonNullReference(iAppShell, "iAppShell", "InternalReportWindow");
            ArgumentValidator.ValidateNonEmptyString(strReportFilename, "strReportFilename", "InternalReportWindow");
            AppShell = iAppShell;
            ReportFilename = strReportFilename;
            ContentWindowID = strContentWindowID;
            // InitializeComponent reads DataFolder, UserID, Password and ReportFilename, so
            // AppShell and ReportFilename must be set before this call.
            InitializeComponent();

            // Registration happens only after the form and its control are built.
            RegisterMessages();
        }
        #endregion

        #region Protected methods

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            if ( bDisposing )
            {
                // Unregistering first stops the message board from delivering messages to a form
                // that is being torn down.
                UnregisterMessages();

                if ( components != null )
                {
                    components.Dispose();
                }
                    
                if (_winWPFReportWindow != null)
                {
                    _winWPFReportWindow.Dispose();
                    _winWPFReportWindow = null;
                }
            }
            base.Dispose( bDisposing );
        }

        #endregion
        #region Private methods

        /// <summary>
        /// Form derives from MarshalByRefObject, and a null lease keeps a remoted instance alive
        /// without expiry.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
        
        #region Register/UnRegister Messages
        private void RegisterMessages()
        {
            AppShell.LocalMessageBoard.TargetCache.AddRunningTarget("DATA_FOLDER_CHANGED", this);
        }
        private void UnregisterMessages()
        {
            AppShell.LocalMessageBoard.TargetCache.RemoveRunningTarget("DATA_FOLDER_CHANGED", this);
        }
        #endregion
        #endregion

        #region IMessageTarget Members

        /// <summary>
        /// Every message gets a success response; only DATA_FOLDER_CHANGED triggers work, and other
        /// IDs are ignored.
        /// </summary>
        public string ReceiveMessage(string strXMLTypeDescriptor, object argument)
        {
            IMessageResponse response = new SuccessResponse();

            IMessageTypeDescriptorReader reader = new MessageTypeDescriptorReader(strXMLTypeDescriptor);

            if (reader.MessageId == "DATA_FOLDER_CHANGED")
            {
                OnDataFolderChange();
            }

            return response.Xml;
        }

        #endregion
        #region Private Members

        private void LoadReport()
        {
        }

        private void OnDataFolderChange()
        {
            LoadReport();
            return;
        }

        private void InternalReportWindow_Load(object sender, System.EventArgs e)
        {
            LoadReport();
        }

        /// <summary>
        /// The key is the shell ID followed by the name, so ID "7" and "UserID" give "7UserID". A
        /// missing key gives an empty string, and a non-string value gives null through the as
        /// cast. Exceptions are swallowed, with a message box only when bShowError is true.
        /// </summary>
        private string GetGlobalPropertyValue(string strPropertyName, bool bShowError)
        {
            string strReturnValue = String.Empty;

            try
            {
                string key = AppShell.ID + strPropertyName;
                if (AppShell.GlobalDataStore.Contains(key))
                    strReturnValue = AppShell.GlobalDataStore.GetData(key) as string;
            }
            catch (Exception e)
            {
                if (bShowError)
                {
                    string strErrMsg = string.Format("Could not get global property value:  {0}", e.Message);
                    MessageBox.Show(strErrMsg);
                }
            }
            return strReturnValue;
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// When the shell is already closing, neither the ElementHost nor the WPF control is
        /// created, but the form is still made borderless, kept off the taskbar and hooked to Load.
        /// The content-pane flag passed to the control is false when there is no shell.
        /// </summary>
        private void InitializeComponent()
        {
            bool shutDownInProcess = AppShell != null && AppShell.IsClosing;
            if (!shutDownInProcess)
            {
                _ehWPFReportWindowHost = new System.Windows.Forms.Integration.ElementHost();
                _winWPFReportWindow = new ELNETIA300.Shell.ReportUserControl(DataFolder, UserID, Password, ReportFilename, AppShell != null ? AppShell.CrystalReportsFromContentPaneAllowed : false);
                _winWPFReportWindow.SettingsChanged += new EventHandler<SettingsChangedEventArguments>(_winWPFReportWindow_SettingsChanged);

                _ehWPFReportWindowHost.Location = new System.Drawing.Point(0, 0);
                _ehWPFReportWindowHost.Name = "_ehWPFReportWindowHost";
                _ehWPFReportWindowHost.Dock = System.Windows.Forms.DockStyle.Fill;
                _ehWPFReportWindowHost.TabIndex = 0;
                _ehWPFReportWindowHost.Text = "_ehWPFReportWindowHost";
                _ehWPFReportWindowHost.Child = _winWPFReportWindow;         
            }
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InternalReportWindow));

            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "InternalReportWindow";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.InternalReportWindow_Load);
            if (!shutDownInProcess)
            {                           
                this.Controls.Add(_ehWPFReportWindowHost);
            }            
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Re-raises the event with this form as sender; the wrapper then re-raises it again with
        /// itself as sender.
        /// </summary>
        void _winWPFReportWindow_SettingsChanged(object sender, SettingsChangedEventArguments args)
        {
            if (SettingsChanged != null)
                SettingsChanged(this, args);
        }
        #endregion
        #endregion
    }
}
