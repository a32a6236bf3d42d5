using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Sage.MINOVIO.Core;
using Sage.MINOVIO.Core.Reporting;
using Sage.MINOVIO.Core.Utilities;
using Sage.MINOVIO.Core.Utilities.MAPI;

namespace Sage.ELNETIA.CoreProxy.Reporting
{
    public partial class ReportForm : Form, IReportForm
    {
        /// <summary>
        /// Holds the one-second delay timer created in Shown; it is nulled once it fires so Dispose
        /// only stops a timer that is still pending.
        /// </summary>
        private Timer _timer = null;
        private string _strTitleText = "";

        /// <summary>
        /// Registered window message ids supplied by the caller; zero means "not set", and each use
        /// of them is skipped when zero.
        /// </summary>
        public Int32 ActivateFormMessage { get; set; }
        public Int32 ReportPrintedMessage { get; set; }
        public Int32 FormClosedMessage { get; set; }
        public Boolean IsFormClosed { get; set; }
        //----------------------------------------------------------------------
        public IntPtr GetWindowHandle()
        {
            return this.Handle;
        }
        //----------------------------------------------------------------------
        public String TitleText
        {
            get { return _strTitleText; }
            set
            {
                _strTitleText = value;
                UpdateTitle();
            }
        }
        //----------------------------------------------------------------------
        private void UpdateTitle()
        {
            // An explicit TitleText always wins; only when it is null or empty does the caption
            // fall back to the report's own title or file name.
            if (Report != null && String.IsNullOrEmpty(TitleText))
            {
                String str = Report.ReportTitle.Trim();

                if (str == "")
                {
                    str = Report.Filename;

                    // Takes the last path segment, so "C:\Reports\Sales.rpt" becomes "Sales.rpt".
                    // A name ending in a separator, or with none, is left whole.
                    Int32 nOffset = str.LastIndexOfAny(new Char[] { '/', '\\' });

                    if (((nOffset + 1) < str.Length) && (nOffset >= 0))
                        str = str.Substring(nOffset + 1);
                }

                // The same fallback rule is repeated in GetEmailSubjectText, so a change here
                // should be mirrored there.
                this.Text = "Print Preview - " + str;
            }
            else
            {
                this.Text = TitleText;
            }


        }
        //----------------------------------------------------------------------
        [DllImport("user32.dll", EntryPoint = "GetDesktopWindow", ExactSpelling = true, CharSet = CharSet.Auto)]
        public static extern IntPtr GetDesktopWindow();
        //----------------------------------------------------------------------
        protected override void WndProc(ref Message message)
        {
            //
            // This code uses some Windows messaging to make sure that the report form
            // always stays in front of other forms when it's opened and loses
            // any topmost status when a form that it calls (ie: printer setup) is closed.
            //

            // Look for the message that is sent after the form is fully opened and
            // displayed.
            if ((ActivateFormMessage != 0) && (message.Msg == ActivateFormMessage))
            {
                // Switching TopMost on and straight off again lifts the form above other topmost
                // windows without leaving it pinned there.
                TopMost = true;
                TopMost = false;
                Activate();
            }
            else
            {
                // Every message other than the registered activate message goes to the base
                // handler; a zero id never matches, so everything passes through.
                base.WndProc(ref message);
            }
        }
        //----------------------------------------------------------------------
        public ReportForm()
        {
            //
            // Required for Windows Form Designer support
            //
            EmailAddresses = new List<string>();
            // These defaults must exist before InitializeComponent and the event hookups, because
            // the e-mail handler reads them.
            EmailSubjectText = "";
            EmailBodyText = "Here's your report.";

            InitializeComponent();

            ctlReportUserControl.ReportPrinted += new EventHandler(ctlReportUserControl_ReportPrinted);
            ctlReportUserControl.EmailPDFButtonClicked += new EventHandler(ctlReportUserControl_EmailPDFButtonClicked);

            // Set after InitializeComponent, because the property forwards to the user control
            // that it creates.
            ShowEmailPDFButton = true;
        }
        //----------------------------------------------------------------------
        private Int32 CurrentPageNumber
        {
            get { return ctlReportUserControl.CurrentPageNumber; }
        }
        //----------------------------------------------------------------------
        public void SetReportSource()
        {
            ctlReportUserControl.SetReportSource();
        }
        //----------------------------------------------------------------------
        public IReport Report
        {
            get
            {
                return ctlReportUserControl.Report;
            }
            set
            {
                ctlReportUserControl.Report = value;
                // The title depends on the report, so it is recomputed whenever a new report is
                // assigned.
                UpdateTitle();
            }
        }
        //----------------------------------------------------------------------
        public Boolean ShowEmailPDFButton
        {
            get { return ctlReportUserControl.ShowEmailPDFButton; }
            set { ctlReportUserControl.ShowEmailPDFButton = value; }
        }
        //----------------------------------------------------------------------
        public Boolean Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; }
        }
        //----------------------------------------------------------------------
        public Double Opacity
        {
            get { return base.Opacity; }
            set { base.Opacity = value; }
        }
        //----------------------------------------------------------------------
        private void buttonPageSetup_Click(Object sender, EventArgs e)
        {
            // Uses the page now shown in the viewer, so page setup opens in context.
            Report.PrinterSetupEx(0, true, CurrentPageNumber);
        }
        //----------------------------------------------------------------------
        private void buttonClose_Click(Object sender, EventArgs e)
        {
            this.Close();
        }
        //----------------------------------------------------------------------
        public IntPtr ParentWindowHandle { get; set; }
        //----------------------------------------------------------------------
        public Boolean KillProxyOnClose { get; set; }
        //----------------------------------------------------------------------
        public void AddEmailAddress(String strEmailAddress)
        {
            EmailAddresses.Add(strEmailAddress);
        }
        //----------------------------------------------------------------------
        public List<string> EmailAddresses { get; set; }
        //----------------------------------------------------------------------
        public String EmailSubjectText { get; set; }
        //----------------------------------------------------------------------
        public string EmailBodyText { get; set; }
        //----------------------------------------------------------------------
        public String EmailAttachmentFilename { get; set; }
        //----------------------------------------------------------------------
        private void SendEmail(List<string> listEmailAddresses, string strEmailSubjectText, string strEmailBodyText, string strEmailAttachmentFilename)
        {
            try
            {
                Sage.MINOVIO.Core.Utilities.MAPI.MAPI map = new Sage.MINOVIO.Core.Utilities.MAPI.MAPI();

                if (!String.IsNullOrEmpty(strEmailAttachmentFilename))
                {
                    map.AddAttachment(strEmailAttachmentFilename);
                }

                foreach (string strEmailAddress in listEmailAddresses)
                {
                    map.AddRecipientTo(strEmailAddress);
                }

                // The desktop window is passed as the mail dialog's owner rather than this form.
                IntPtr hWnd = GetDesktopWindow();

                map.SendMailPopup(strEmailSubjectText, strEmailBodyText, hWnd);
            }
            catch (Exception ex)
            {
                // A user cancelling the mail dialog is recognised only by this exact message text
                // and is not reported; any other failure is shown to the user.
                if (ex.Message != "User cancelled process")
                    MessageBox.Show(String.Format("Could not send e-mail:  {0}\n\nPlease ensure that your e-mail program is properly configured and try again.", ex.Message));
            }
        }
        //----------------------------------------------------------------------
        private string GetEmailSubjectText()
        {
            String strEmailSubjectText;

            if (Report != null && String.IsNullOrEmpty(TitleText))
            {
                String strReportTitle = Report.ReportTitle.Trim();

                if (strReportTitle == "")
                {
                    strReportTitle = Report.Filename;

                    Int32 nOffset = strReportTitle.LastIndexOfAny(new Char[] { '/', '\\' });

                    if (((nOffset + 1) < strReportTitle.Length) && (nOffset >= 0))
                        strReportTitle = strReportTitle.Substring(nOffset + 1);
                }

                strEmailSubjectText = strReportTitle;
            }
            else
            {
                strEmailSubjectText = TitleText;
            }

            return strEmailSubjectText;
        }
        //----------------------------------------------------------------------
        private void ctlReportUserControl_ReportPrinted(Object sender, EventArgs e)
        {
            if (ParentWindowHandle != IntPtr.Zero)
            {
                if (ReportPrintedMessage != 0)
                {
                    // Posted rather than sent, so the parent handles it later and the print path
                    // is never blocked. It is skipped when either the parent handle or the message
                    // id is zero.
                    NativeFunctions.PostMessage(ParentWindowHandle, (uint)ReportPrintedMessage, 0, 0);
                }
            }
        }
        //----------------------------------------------------------------------
        private void ctlReportUserControl_EmailPDFButtonClicked(Object sender, EventArgs e)
        {
            try
            {
                EmailSubjectText = GetEmailSubjectText();

                // The subject becomes part of the temporary file name, so characters that are
                // illegal in file names are removed. An emptied subject still yields the name
                // ".pdf".
                foreach (Char c in Path.GetInvalidFileNameChars())
                {
                    EmailSubjectText = EmailSubjectText.Replace(c.ToString(), "");
                }

                // The attachment lives in the user's temp folder under the cleaned subject, so two
                // reports with the same title share one path.
                EmailAttachmentFilename = Path.GetTempPath() + EmailSubjectText + ".pdf";

                // This changes the report's own export settings, which stay set to disk and PDF
                // after the e-mail has gone.
                var exportOptions = Report.ExportOptions;

                exportOptions.DestinationType = ExportDestinationType.Disk;
                exportOptions.DiskFileName = EmailAttachmentFilename;
                exportOptions.FormatType = ExportFormatType.PortableDocFormat;

                // The PDF must be fully written before the mail program is given the file.
                Report.Export(false, 0, 0);

                SendEmail(EmailAddresses, EmailSubjectText, EmailBodyText, EmailAttachmentFilename);

                // The file is deleted only on success; if Export or SendEmail throws earlier, it
                // stays in the temp folder. SendEmail handles its own errors, so a mail failure
                // still reaches this delete.
                File.Delete(EmailAttachmentFilename);
            }
            catch (Exception ex)
            {
                // Failures in the subject, export or delete steps arrive here; failures inside
                // SendEmail were already handled there.
                MessageBox.Show(String.Format("Could not send e-mail:  {0}\n\nPlease ensure that your e-mail program is properly configured and try again.", ex.Message));
            }
        }
        //----------------------------------------------------------------------
        private void ReportForm_Shown(Object sender, EventArgs e)
        {
            //
            // This code uses a Timer to make sure that the report form
            // always stays in front of other forms when it's opened and loses
            // any topmost status when a form that it calls (ie: printer setup) is closed.
            //

            // Use a one second delay to make sure that the form
            // has fully completed its opening process and can accept the 
            // setting of the TopMost property.
            _timer = new Timer();
            // One-second delay in milliseconds before the topmost trick, so the form has finished
            // opening.
            _timer.Interval = 1000;
            _timer.Tick += new EventHandler(_timer_Tick);
            _timer.Start();
        }
        //----------------------------------------------------------------------
        private void _timer_Tick(Object sender, EventArgs e)
        {
            // Fires once: the timer is stopped and released on the first tick.
            _timer.Stop();
            _timer = null;

            // Bring the report form in front of any other forms
            // that are top-most.
            TopMost = true;
            // SetForegroundWindow below reuses this handle, so it must run while the form is still
            // alive.
            TopMost = false;
            Activate();

            //
            // StoreOffice has an issue whereby when a report is opened using the Cancel button
            // while the command center is open, when the report form is closed the focus always
            // is returned to the command center regardless.  To fix this issue the report form
            // requests the focus one more time, this time using a Windows API object to bring
            // it immediately forward and to have the focus.
            //
            NativeFunctions.SetForegroundWindow(this.Handle);
        }
        //----------------------------------------------------------------------
        private void ReportForm_Activated(Object sender, EventArgs e)
        {
        }
        //----------------------------------------------------------------------
        private void ReportForm_Deactivate(Object sender, EventArgs e)
        {
        }
        //----------------------------------------------------------------------
        private void ReportForm_FormClosed(Object sender, FormClosedEventArgs e)
        {
            // Set this flag so that we know that the form is closed or nearly closed.
            IsFormClosed = true;

            // Decrement the number of report forms open on this proxy.
            ProxyInformation.GlobalNumberReportFormsOpen -= 1;

            // Post a message (to our handler in the parent form) telling it that we're really really closed.
            if (ParentWindowHandle != IntPtr.Zero)
            {
                // Tells the parent the form has closed; skipped when no parent handle or message
                // id was given.
                if (FormClosedMessage != 0)
                {
                    NativeFunctions.PostMessage(ParentWindowHandle, (uint)FormClosedMessage, 0, 0);
                }
            }

            // Finally close the report, this is a neccessary step otherwise the proxy has a
            // habit of running forever.
            if (Report != null)
                ReportService.InternalClose(Report);

            // The order matters: the report is closed and the reference dropped before Dispose,
            // and the proxy shutdown comes last so the other cleanup has run first.
            ReportFormService.DereferenceObject(this);

            // Dispose of this form.
            this.Dispose();

            // Depending on how this form is being called it might be nessecary to kill
            // the entire proxy process after this form is closed.
            if (KillProxyOnClose == true)
            {
                // Runs only when the caller asked for it; it ends the whole proxy, not just this
                // form.
                MessagingForm.ShutDownProxy();
            }
        }
        //----------------------------------------------------------------------
        protected override void Dispose(Boolean bDisposing)
        {
            // The timer is stopped only along with the designer components, i.e. on an explicit
            // dispose when components exist.
            if (bDisposing && (components != null))
            {
                if (_timer != null)
                {
                    _timer.Stop();
                    _timer = null;
                }

                components.Dispose();
            }

            base.Dispose(bDisposing);
        }
        //----------------------------------------------------------------------
        void IReportForm.Activate()
        {
            this.Activate();
        }
        //----------------------------------------------------------------------
        void IReportForm.Close()
        {
            this.Close();
        }
        //----------------------------------------------------------------------
    } // End class ReportForm 
} // End namespace Sage.ELNETIA.CoreProxy.Reporting
