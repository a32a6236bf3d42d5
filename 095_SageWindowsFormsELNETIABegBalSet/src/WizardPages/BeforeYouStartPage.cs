/*
 * Shows the beginning-balance wizard's first page: on-screen help text and a main task button,
 * both taken from the text service held in the shared WorkingSet, plus a checkbox asking whether
 * the old system was reconciled. The checkbox state is written to the working set under
 * ReconcileOldSystem on activation, on leaving and on each change, and OnReconciledOldSystem
 * listeners receive the new value. A Reconciled configuration flag under
 * BBSetup\ReconcileOldSystem locks the box on. A second flag, SubsequentLaunch, is written when
 * the page is finally left with the box checked, and it hides the panel on later activations. Text
 * is loaded once, in OnOneTimePreActivate.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;

using Sage.AOF;
using Sage.Windows.Forms.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
    //Page before you start
    public class BeforeYouStartPage : UIElementsBase
    {
        /// <summary>
        /// Never assigned in this class, so it stays null and Dispose checks for that.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Panel pnlOldSystem;
        private System.Windows.Forms.CheckBox chkReconcileOldSystem;
        private Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin pagePlugin;

        //WorkingSet reference;
        private Sage.AOF.WorkingSet _wSet;
        /// <summary>
        /// Raised with the checkbox's new Checked value, and only from the CheckedChanged handler.
        /// </summary>
        public event OnReconciledOldSystemEventHandler OnReconciledOldSystem;

        /// <summary>
        /// Builds the controls without a working set, which leaves _wSet null.
        /// </summary>
        private BeforeYouStartPage()
        {
            InitializeComponent();
        }
        /// <summary> Parameterized Constructor</summary> 
        public BeforeYouStartPage(object workingSet):base(workingSet)
        {
            // Reads the working set back from the base class, which received it through
            // base(workingSet).
            _wSet = WorkingSetReference();

            //required for basic clean up or activation...
            InitializeComponent();
        }

        /// <summary>
        /// Records in configuration that the page was finished with the box checked. The flag is
        /// written only when it is not already true, and an unchecked box leaves it alone, so this
        /// method never sets it back to false.
        /// </summary>
        private void SaveSubsequentLaunch() 
        {
            if(chkReconcileOldSystem.Checked == true) 
            {
                bool bLaunchOption = SharedStaticHelpers.GetConfigurationBoolean(_wSet, "BBSetup\\ReconcileOldSystem", "SubsequentLaunch");
                if(bLaunchOption == false) 
                {
                    SharedStaticHelpers.SetConfigurationBoolean(_wSet, "BBSetup\\ReconcileOldSystem", "SubsequentLaunch", true);
                }
            }

        }

        public override bool OnElementActivate() 
        {
            // With Reconciled true, the box is forced on and its panel disabled so the answer
            // can't be changed. When SubsequentLaunch is also true the panel is hidden as well.
            // Setting Checked raises CheckedChanged only if the value actually changes.
            if(SharedStaticHelpers.GetConfigurationBoolean(_wSet, "BBSetup\\ReconcileOldSystem", "Reconciled") == true)
            {
                chkReconcileOldSystem.Checked = true;
                pnlOldSystem.Enabled = false;
                if(SharedStaticHelpers.GetConfigurationBoolean(_wSet, @"BBSetup\ReconcileOldSystem", "SubsequentLaunch") == true)
                {
                    pnlOldSystem.Visible = false;
                }
            }
            // Runs on every activation so the working set matches the box even when nothing
            // listens to the change handler.
            _wSet.SetValue("ReconcileOldSystem", chkReconcileOldSystem.Checked);
            return base.OnElementActivate (); 
        }

        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection) 
        {
            // Stores the final choice whichever direction the user leaves in.
            _wSet.SetValue("ReconcileOldSystem", chkReconcileOldSystem.Checked);	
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

        public override bool OnElementFinalDeactivate() 
        {
            // Only the final deactivation persists SubsequentLaunch, so moving back and forth
            // between pages leaves the configuration untouched.
            SaveSubsequentLaunch();
            return base.OnElementFinalDeactivate (); 
        }
        ///<summary>
        ///Method called by event from inner task
        ///to launch setup checklist....
        /// 'out' variables are off the inner control context...
        /// Not needed - Page context is better.
        ///</summary>
        private void OnRequiredInformation(out WorkingSet wSet, out string sProviderFile, out string sTaskID)
        {
            // make in variables required for event.
            wSet = null;
            sProviderFile = null;
            sTaskID = null;

            // The out values all stay null. The checklist is launched here instead, through the
            // ChecklistTaskLauncher stored in the working set and using WizTaskID. Nothing happens
            // if either entry is missing or the stored launcher has another type.
            if(_wSet.Contains("ChecklistTaskLauncher")) 
            {
                ChecklistTaskLauncher taskLauncher
                    = _wSet.GetValue("ChecklistTaskLauncher") as ChecklistTaskLauncher;
                if(taskLauncher != null)
                {
                    if(_wSet.Contains("WizTaskID")) 
                    {
                        string taskID = (string)_wSet.GetValue("WizTaskID");
                        taskLauncher.LaunchChecklist(taskID);
                    }
                }
            }
        }
        /// <summary> InitializeControlText </summary> 
        private void InitializeControlText()
        {   
            Sage.Business.ELNETIA.TextService oTextService
                = _wSet.GetValue("TextService") as Sage.Business.ELNETIA.TextService;
            // Without a text service no text, help source or tip is set, and the controls keep
            // their designer values.
            if(oTextService != null)
            {
                //This path needs to be read from the text service...
                string sHtmFilePath 
                    = SharedStaticHelpers.GetPathFromChm(_wSet,
                                                         "BegBalInfo.chm",
                                                         oTextService.GetText(@"//OverviewPages//BeforeYouStartPage//PageText"));
                
                pagePlugin.ScreenTextControl.SetHtmlFileSource(sHtmFilePath);
                pagePlugin.MainTaskButtonText
                    = (string)oTextService.GetText(@"//OverviewPages//BeforeYouStartPage//MainButtonText");
                // Enabled only after its caption has been set.
                pagePlugin.MainTaskButton.Enabled = true;

                // The tip window points at the CHM in the setup support folder, while the page
                // text above is resolved through GetPathFromChm with the same file name.
                string sChmSource = System.IO.Path.Combine(
                    Business.ELNETIA.SetupCentral.ConfigurationService.SetupCentralSupportingFilesFolder,
                    "BegBalInfo.chm");
                pagePlugin.MainTipControl.TipWindowFilePath = sChmSource;
                pagePlugin.MainTipControl.TipWindowHelpPage 
                    = (string)SharedStaticHelpers.GetPageUrlWithoutPath(
                    _wSet,
                    oTextService.GetText(@"//OverviewPages//BeforeYouStartPage//PageSteps"));

                //setcheckbox text....
                chkReconcileOldSystem.Text
                    = (string)oTextService.GetText(@"//OverviewPages//BeforeYouStartPage//ReconcileOldSystem");
                this.Description
                    = (string)oTextService.GetText(@"//OverviewPages//BeforeYouStartPage//PageDescription");
            }
        }
        /// <summary> Clean up any resources being used.</summary> 
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                // components is never assigned here, so the plugin is disposed directly.
                pagePlugin.Dispose();

                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Event handler for check changed...
        /// </summary>
        private void OnCheckChanged_ReconcileOldSystem(object sender, System.EventArgs e)
        {
            if(OnReconciledOldSystem != null)
            {
                // The working-set value is updated here only when a listener is attached;
                // activation and deactivation write it regardless.
                _wSet.SetValue("ReconcileOldSystem", chkReconcileOldSystem.Checked);
                OnReconciledOldSystem(chkReconcileOldSystem.Checked);
            }
        }
        /// <summary>
        /// InitializeComponent Method
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlOldSystem = new System.Windows.Forms.Panel();
            this.chkReconcileOldSystem = new System.Windows.Forms.CheckBox();
            this.pagePlugin = new Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin();
            this.pnlOldSystem.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOldSystem
            // 
            this.pnlOldSystem.Controls.Add(this.chkReconcileOldSystem);
            this.pnlOldSystem.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlOldSystem.Location = new System.Drawing.Point(0, 160);
            this.pnlOldSystem.Name = "pnlOldSystem";
            this.pnlOldSystem.Size = new System.Drawing.Size(552, 88);
            this.pnlOldSystem.TabIndex = 2;
            // 
            // chkReconcileOldSystem
            // 
            this.chkReconcileOldSystem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkReconcileOldSystem.Location = new System.Drawing.Point(0, 0);
            this.chkReconcileOldSystem.Name = "chkReconcileOldSystem";
            this.chkReconcileOldSystem.Size = new System.Drawing.Size(552, 88);
            this.chkReconcileOldSystem.TabIndex = 0;
            this.chkReconcileOldSystem.CheckedChanged += new System.EventHandler(this.OnCheckChanged_ReconcileOldSystem);
            // 
            // pagePlugin
            // 
            this.pagePlugin.Dock = System.Windows.Forms.DockStyle.Top;
            this.pagePlugin.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pagePlugin.Location = new System.Drawing.Point(0, 0);
            this.pagePlugin.MainTaskButtonText = "";
            this.pagePlugin.Name = "pagePlugin";
            this.pagePlugin.ShowEntryTip1 = false;
            this.pagePlugin.ShowEntryTip2 = false;
            this.pagePlugin.ShowMainEntryTip = true;
            this.pagePlugin.ShowVerificationGroup = false;
            this.pagePlugin.ShowVerifyButton1 = false;
            this.pagePlugin.ShowVerifyButton2 = false;
            this.pagePlugin.Size = new System.Drawing.Size(552, 160);
            this.pagePlugin.TabIndex = 4;
            this.pagePlugin.VerficationButton1Text = "";
            this.pagePlugin.VerficationButton2Text = "";
            this.pagePlugin.VerificationGroupTitle = "";
            this.pagePlugin.VerificationLabel1 = "";
            this.pagePlugin.VerificationLabel1AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
                "{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.VerificationLabel2 = "";
            this.pagePlugin.VerificationLabel2AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n" +
                "{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.MainTaskButtonClicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(OnRequiredInformation);
            // 
            // BeforeYouStartPage
            // 
            this.Controls.Add(this.pnlOldSystem);
            this.Controls.Add(this.pagePlugin);
            this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "BeforeYouStartPage";
            this.Size = new System.Drawing.Size(552, 248);
            this.pnlOldSystem.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
