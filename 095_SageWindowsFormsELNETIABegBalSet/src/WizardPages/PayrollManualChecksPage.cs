/*
 * Runs the payroll manual checks step of the beginning-balance wizard. A CommonPagePlugin offers a
 * main button for entering checks, a button for a check activity report and a button for voiding
 * checks. On first display, InitializeControlText pulls every caption, tip, help page, provider
 * file and task ID from the working set's text service, choosing the report text, task XML and one
 * help page by the thread's culture name. The three button handlers hand the working set and those
 * stored values back to the plugin. While the page is active the PR interface warning setting is
 * switched off, and it is restored on leaving. Leaving outside preview mode also posts checks
 * silently when a matching print file exists.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Threading;

using Sage.AOF;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;


namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
    /// <summary>
    /// Setup wizard page to handle entering of manual checks...
    /// </summary>
    public class PayrollManualChecksPage : UIElementsBase
    {
        /// <summary>
        /// Never assigned, so it stays null; only pagePlugin is disposed explicitly.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private WorkingSet _wSet;
        private CommonPagePlugin pagePlugin;

        /// <summary>
        /// Filled by InitializeControlText and handed to the plugin by the button handlers. They
        /// stay null until OnOneTimePreActivate has run with a text service available.
        /// </summary>
        private string _sProviderFile = null;
        private string _sEnterChecksTaskId = null;
        private string _sVoidChecksTaskId = null;
        private string _sCheckActivityXml = null;
        /// <summary>
        /// Holds whatever DisableInterfaceWarning returned on activation, so the same value can be
        /// restored on deactivation.
        /// </summary>
        private string _sInterfaceWarnings = null;

        /// <summary>
        /// Compared exactly with the current culture's Name to choose localized report text and
        /// task keys.
        /// </summary>
        private const string ENGLISH_AUSTRALIA = "en-AU";
        private const string ENGLISH_CANADA = "en-CA";

        private PayrollManualChecksPage()
        {
            InitializeComponent();
        }
        /// <summary> Parameterized Constructor</summary> 
        public PayrollManualChecksPage(object workingSet):base(workingSet)
        {
            _wSet = WorkingSetReference();

            //required for basic clean up or activation...
            InitializeComponent();
        }
        public override bool OnElementActivate() 
        {
            // Each activation overwrites the saved value, so activation and deactivation must
            // alternate for the earlier setting to come back.
            _sInterfaceWarnings = SharedStaticHelpers.DisableInterfaceWarning("PR");
            return base.OnElementActivate (); 
        }

        /// <summary>
        /// The cast requires PreviewMode to be stored in the working set as a bool.
        /// </summary>
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection) 
        {
            //Fire Print Checks....
            if((((bool)(_wSet.GetValue(@"PreviewMode"))) == false) 
                && SharedStaticHelpers.FileExists(_wSet, "new", "prt"))
            {
                // Runs only outside preview mode and only when FileExists reports a file for the
                // name "new" with extension "prt".
                PRSilentPostCheckElement siletPostElement =
                    new PRSilentPostCheckElement(_wSet);
                siletPostElement.Activate();
            }
            // Restored on every exit, whether or not checks were posted.
            SharedStaticHelpers.RestoreInterfaceWarningOption("PR",_sInterfaceWarnings);
            return base.OnElementDeactivate (eDirection) ;
        }

        public override bool OnOneTimePreActivate() 
        {
            InitializeControlText();
            return base.OnOneTimePreActivate();
        }

        public override bool OnOneTimeInitialization() 
        {
            return base.OnOneTimeInitialization();
        }
        /// <summary>Dispose </summary> 
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                pagePlugin.Dispose();

                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>InitializeControlText </summary> 
        private void InitializeControlText()
        {   
            Sage.Business.ELNETIA.TextService oTextService
                = _wSet.GetValue("TextService") as Sage.Business.ELNETIA.TextService;			
            // Without a text service nothing is set, and the handlers return null provider file,
            // task IDs and task XML.
            if(oTextService != null)
            {
                pagePlugin.MainTaskButtonText
                    = oTextService.GetText(@"//PRPages//ManualChecksPage//ECButtonText");
                pagePlugin.VerificationGroupTitle
                    = oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//GroupBoxTitle");
                pagePlugin.VerificationLabel2AsRtf
                    = oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//VoidChecksText");
                pagePlugin.VerficationButton1Text 
                    = oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADButtonText");
                pagePlugin.VerficationButton2Text
                    = oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//VCButtonText");

                pagePlugin.TipControl1.SetHoverTipText
                    (Sage.Business.ELNETIA.GlobalUtilities.ReplaceCustomTokens(oTextService.GetText("//PRPages//ManualChecksPage//Verification//CADInfoHoverTip")));
                pagePlugin.TipControl2.SetHoverTipText
                    (Sage.Business.ELNETIA.GlobalUtilities.ReplaceCustomTokens(oTextService.GetText("//PRPages//ManualChecksPage//Verification//VCInfoHoverTip")));

                string sChmSource = System.IO.Path.Combine(
                    Business.ELNETIA.SetupCentral.ConfigurationService.SetupCentralSupportingFilesFolder,
                    "BegBalInfo.chm");

                pagePlugin.MainTipControl.TipWindowFilePath = sChmSource;
                pagePlugin.MainTipControl.TipWindowHelpPage 
                    = (string)SharedStaticHelpers.GetPageUrlWithoutPath(
                    _wSet,
                    oTextService.GetText(@"//PRPages//ManualChecksPage//PageSteps"));

                pagePlugin.TipControl2.TipWindowFilePath = sChmSource;
                pagePlugin.TipControl2.TipWindowHelpPage
                    = (string)SharedStaticHelpers.GetPageUrlWithoutPath(
                    _wSet,
                    oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//VCInfoPopup"));

                // The first tip's file path is shared by all cultures, but its help page is chosen
                // per culture below.
                pagePlugin.TipControl1.TipWindowFilePath = sChmSource;

                // Names are matched exactly. en-AU uses the AUS keys for report text, task XML and
                // help page. en-CA uses the default report text and help page with its own task
                // XML key, CADTaskXMLKeyCAN. Any other name, for example en-US, takes all the
                // defaults.
                if (Thread.CurrentThread.CurrentCulture.Name.Equals(ENGLISH_AUSTRALIA)) {
                    pagePlugin.VerificationLabel1AsRtf
                        = oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADReportTextAUS");
                    _sCheckActivityXml
                        = SharedStaticHelpers.GetTaskXML(_wSet, 
                        oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADTaskXMLKeyAUS"));
                    pagePlugin.TipControl1.TipWindowHelpPage
                        = (string)SharedStaticHelpers.GetPageUrlWithoutPath(
                        _wSet,
                        oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADInfoPopupAUS"));
                }
                else if (Thread.CurrentThread.CurrentCulture.Name.Equals(ENGLISH_CANADA)) {
                    pagePlugin.VerificationLabel1AsRtf
                        = oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADReportText");
                    _sCheckActivityXml
                        = SharedStaticHelpers.GetTaskXML(_wSet, 
                        oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADTaskXMLKeyCAN"));
                    pagePlugin.TipControl1.TipWindowHelpPage
                        = (string)SharedStaticHelpers.GetPageUrlWithoutPath(
                        _wSet,
                        oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADInfoPopup"));
                }
                else {
                    pagePlugin.VerificationLabel1AsRtf
                        = oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADReportText");
                    _sCheckActivityXml
                        = SharedStaticHelpers.GetTaskXML(_wSet, 
                        oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADTaskXMLKey"));
                    pagePlugin.TipControl1.TipWindowHelpPage
                        = (string)SharedStaticHelpers.GetPageUrlWithoutPath(
                        _wSet,
                        oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//CADInfoPopup"));
                }
                pagePlugin.ScreenTextControl.SetHtmlFileSource(
                    SharedStaticHelpers.GetPathFromChm(_wSet,
                    "BegBalInfo.chm",
                    oTextService.GetText(@"//PRPages//ManualChecksPage//PageTextLink")));
                this.Description 
                    = (string)oTextService.GetText(@"//PRPages//ManualChecksPage//PageDescription");

                // Entering and voiding checks share one provider file and differ only in task ID.
                _sProviderFile = (string)oTextService.GetText(@"//PRPages//ManualChecksPage//ProviderFile");
                _sEnterChecksTaskId  = (string)oTextService.GetText(@"//PRPages//ManualChecksPage//ECTaskID");
                _sVoidChecksTaskId = (string)oTextService.GetText(@"//PRPages//ManualChecksPage//Verification//VCTaskID");				
            }
        }

        /// <summary>
        /// Wires the main button to OnEnterChecks, the second verification button to OnVoidChecks,
        /// and the first, as a report task, to OnDetailCheckActivity. All tips and both
        /// verification buttons are shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.pagePlugin = new Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin();
            this.SuspendLayout();
            // 
            // pagePlugin
            // 
            this.pagePlugin.Dock = System.Windows.Forms.DockStyle.Top;
            this.pagePlugin.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pagePlugin.Location = new System.Drawing.Point(0, 0);
            this.pagePlugin.MainTaskButtonText = "";
            this.pagePlugin.Name = "pagePlugin";
            this.pagePlugin.ShowEntryTip1 = true;
            this.pagePlugin.ShowEntryTip2 = true;
            this.pagePlugin.ShowMainEntryTip = true;
            this.pagePlugin.ShowVerificationGroup = true;
            this.pagePlugin.ShowVerifyButton1 = true;
            this.pagePlugin.ShowVerifyButton2 = true;
            this.pagePlugin.Size = new System.Drawing.Size(536, 376);
            this.pagePlugin.TabIndex = 0;
            this.pagePlugin.VerficationButton1Text = "";
            this.pagePlugin.VerficationButton2Text = "";
            this.pagePlugin.VerificationGroupTitle = "";
            this.pagePlugin.VerificationLabel1 = "";
            this.pagePlugin.VerificationLabel1AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
                "{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.VerificationLabel2 = "";
            this.pagePlugin.VerificationLabel2AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
                "{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.MainTaskButtonClicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(OnEnterChecks);
            this.pagePlugin.VerificationTaskButton2Clicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(OnVoidChecks);
            this.pagePlugin.VerificationButton1AsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(OnDetailCheckActivity);
            // 
            // PayrollManualChecksPage
            // 
            this.Controls.Add(this.pagePlugin);
            this.Name = "PayrollManualChecksPage";
            this.Size = new System.Drawing.Size(536, 376);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Method called by event from inner task to launch manual checks task...
        /// 'out' variables are off the inner control context...
        /// Not needed - Page context is better.
        ///</summary>
        private void OnEnterChecks(out WorkingSet wSet, out string sProviderFile, out string sTaskID)
        {
            // Returns values captured during InitializeControlText rather than reading the text
            // service again.
            wSet = _wSet;
            sProviderFile = _sProviderFile;
            sTaskID = _sEnterChecksTaskId;
        }

        private void OnDetailCheckActivity(out WorkingSet wSet, out string sTaskXml)
        {
            // The report button receives task XML instead of a provider file and task ID.
            wSet = _wSet;
            sTaskXml = _sCheckActivityXml;
        }

        private void OnVoidChecks(out WorkingSet wSet, out string sProviderFile, out string sTaskID)
        {
            // Uses the same provider file as OnEnterChecks, with the void-checks task ID.
            wSet = _wSet;
            sProviderFile = _sProviderFile;
            sTaskID = _sVoidChecksTaskId;
        }
    }
}
