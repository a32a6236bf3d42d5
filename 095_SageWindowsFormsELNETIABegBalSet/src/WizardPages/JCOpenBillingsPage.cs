using System;
using System.Drawing;
using System.Windows.Forms;
using Sage.Windows.Forms.ELNETIA.Controls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.Controls.Elements;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	/// <summary>
	/// Summary description for JCOpenBillingsPage.
	/// </summary>
	public class JCOpenBillingsPage : Sage.Windows.Forms.UIElementsBase
	{
		/// <summary>
		/// Designer-managed container; it stays null unless the designer adds components, so
		/// Dispose checks it before use.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private string _sProviderFile;
		private Sage.AOF.WorkingSet _wSet;
		private string _sEnterBillingsTaskId;
		private Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin pagePlugin;
		private string _sReceivablesAgingByInvoice;
		private string _sInterfaceWarnings;
		/// <summary>
		/// Parameterless constructor exists only for designer support; it leaves _wSet unset, so
		/// InitializeControlText would throw if called on such an instance.
		/// </summary>
		private JCOpenBillingsPage() 
		{
			InitializeComponent();
		}

		public JCOpenBillingsPage(object workingSet) : base(workingSet)
		{
			// Required for Windows Form Designer support
			_wSet = WorkingSetReference();
			// _wSet is assigned before InitializeComponent so the working set is available before
			// any designer-wired handler can run.
			InitializeComponent();
        }

        /// <summary>
        /// This function is called when the element is activated.
        /// </summary>
        /// <returns>false if not allowed to activate</returns>
        public override bool OnElementActivate()
        {
            // Turns off JC interface warnings while this page is active and keeps the previous
            // option so deactivation can put it back.
            _sInterfaceWarnings = SharedStaticHelpers.DisableInterfaceWarning("JC");
            return base.OnElementActivate();
        }

        /// <summary>
        /// This function is called when the element is deactivated, allowing the element to perform some process when being deactivated.
        /// </summary>
        /// <returns>false if not allowed to deactivate</returns>
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
        {
            // Restores the option saved on activation; this relies on OnElementActivate having run
            // first, otherwise a null saved value is passed.
            SharedStaticHelpers.RestoreInterfaceWarningOption("JC", _sInterfaceWarnings);
            return base.OnElementDeactivate(eDirection);
        }

        /// <summary>
        /// This function is call for all childeren elements when the element is navigating pages.
        /// It is called before the page is physically activated.
        /// </summary>
        /// <returns>false if initialization failed</returns>
        public override bool OnOneTimePreActivate()
        {
            // Control text is loaded here rather than in the constructor because the text service
            // is read from the working set at pre-activation time.
            InitializeControlText();

            return base.OnOneTimePreActivate();
        }

        /// <summary>
        /// This function is called only when the page has been navigated to for the first time.
        /// It is called before any pre-activation processes are executed.
        /// </summary>
        /// <returns>false if initialization failed</returns>
        public override bool OnOneTimeInitialization()
        {
            return base.OnOneTimeInitialization();
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// pagePlugin is always created in InitializeComponent, so it is non-null here for
				// either constructor.
				pagePlugin.Dispose();


                if (components != null)
                components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Private Methods
		private void InitializeControlText()
		{
			// If the working set has no TextService, every label, task ID and provider file stays
			// empty and the task buttons hand back null values.
			Sage.Business.ELNETIA.TextService ts = _wSet.GetValue("TextService") as Sage.Business.ELNETIA.TextService;
			if (null != ts)
			{
            // Button text
            pagePlugin.MainTaskButtonText = ts.GetText("//JCPages//OpenBillings//EBButtonText");

            // Verification GroupBox
            pagePlugin.VerificationGroupTitle = ts.GetText("//JCPages//OpenBillings//Verification//GroupBoxTitle");
            pagePlugin.VerificationLabel1AsRtf = ts.GetText("//JCPages//OpenBillings//Verification//ABIText");
            pagePlugin.VerficationButton1Text = ts.GetText("//JCPages//OpenBillings//Verification//ABIButtonText");
            pagePlugin.VerificationLabel2AsRtf = ts.GetText("//JCPages//OpenBillings//Verification//CorrectiveText");

            // ProviderFile
            _sProviderFile = ts.GetText("//JCPages//OpenBillings//ProviderFile");

            // Tasks
            _sEnterBillingsTaskId = ts.GetText("//JCPages//OpenBillings//EBTaskID");
            // The aging report is passed as task XML looked up from a key, unlike the billing
            // entry task, which is passed by task ID.
            _sReceivablesAgingByInvoice = SharedStaticHelpers.GetTaskXML(_wSet, ts.GetText("//JCPages//OpenBillings//Verification//ABITaskXmlKey"));

            // Description
            Description = ts.GetText("//JCPages//OpenBillings//PageDescription");

            // Tip
            string sTip = System.IO.Path.Combine(ConfigurationService.SetupCentralSupportingFilesFolder, "BegBalInfo.chm");
            // Tip help and on-screen text both come from the same BegBalInfo.chm in the supporting
            // files folder.
            pagePlugin.MainTipControl.TipWindowFilePath = sTip;
            pagePlugin.MainTipControl.TipWindowHelpPage = SharedStaticHelpers.GetPageUrlWithoutPath(_wSet, ts.GetText("//JCPages//OpenBillings//PageSteps"));

            // Page Text 
            pagePlugin.ScreenTextControl.SetHtmlFileSource(SharedStaticHelpers.GetPathFromChm(_wSet, "BegBalInfo.chm", ts.GetText("//JCPages//OpenBillings//PageText")));
         }
		}
		#endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pagePlugin = new Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin();
            this.SuspendLayout();
            // 
            // pagePlugin
            // 
            this.pagePlugin.Dock = DockStyle.Top;
            this.pagePlugin.Font = new System.Drawing.Font("Arial", 8F, ((FontStyle)(FontStyle.Regular)), GraphicsUnit.Point, ((Byte)(0)));
            this.pagePlugin.Location = new System.Drawing.Point(0, 0);
            this.pagePlugin.MainTaskButtonText = "";
            this.pagePlugin.Name = "pagePlugin";
            this.pagePlugin.ShowEntryTip1 = false;
            this.pagePlugin.ShowEntryTip2 = false;
            this.pagePlugin.ShowMainEntryTip = true;
            this.pagePlugin.ShowVerificationGroup = true;
            this.pagePlugin.ShowVerifyButton1 = true;
            this.pagePlugin.ShowVerifyButton2 = false;
            this.pagePlugin.Size = new System.Drawing.Size(472, 240);
            this.pagePlugin.TabIndex = 0;
            this.pagePlugin.VerficationButton1Text = "";
            this.pagePlugin.VerficationButton2Text = "";
            this.pagePlugin.VerificationGroupTitle = "";
            this.pagePlugin.VerificationLabel1 = "";
            this.pagePlugin.VerificationLabel1AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.VerificationLabel2 = "";
            this.pagePlugin.VerificationLabel2AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.MainTaskButtonClicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(this.OnEnterBillings);
            this.pagePlugin.VerificationButton1AsReportTask += new Sage.Windows.Forms.ELNETIA.SetupCentral.ReportTaskInvokerEventHandler(this.OnReceivablesAgingByInvoice);
            // 
            // JCOpenBillingsPage
            // 
            this.Controls.Add(this.pagePlugin);
            this.Name = "JCOpenBillingsPage";
            this.Size = new System.Drawing.Size(472, 240);
            this.ResumeLayout(false);

        }
        #endregion

        #region TaskInvokerEventHandlers
        /// <summary>
        /// Receives the request to set up the args for executing the requested task pass it back to the pagePlugin
        /// </summary>
        /// <param name="wSet">The WorkingSet to return</param>
        /// <param name="sProviderFile">The full path and file name of the ProviderFile</param>
        /// <param name="sTaskID">The String sTaskID Parameter to return</param>
        /// <returns></returns>
        private void OnEnterBillings(out Sage.AOF.WorkingSet wSet, out string sProviderFile, out string sTaskID)
        {
            // Called by pagePlugin when the main button is clicked; the values are whatever
            // InitializeControlText stored, or null if it never ran.
            wSet = _wSet;
            sProviderFile = _sProviderFile;
            sTaskID = _sEnterBillingsTaskId;
        }

        /// <summary>
        /// Receives the request to set up the args for executing the requested task report and passes it back to the pagePlugin
        /// </summary>
        /// <param name="wSet">The WorkingSet to return</param>
        /// <param name="sTaskXml">The stringified TaskXml for the report to execute</param>
        /// <returns></returns>
        private void OnReceivablesAgingByInvoice(out Sage.AOF.WorkingSet wSet, out string sTaskXml)
        {
            // Hands back the report task XML cached at pre-activation; it is null if the text
            // service was missing.
            wSet = _wSet;
            sTaskXml = _sReceivablesAgingByInvoice;
        }
        #endregion
    }
}
