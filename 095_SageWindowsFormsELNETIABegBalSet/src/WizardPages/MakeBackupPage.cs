using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.Controls.Elements;
using Sage.Business.ELNETIA;
using Sage.Business.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	/// <summary>
	/// Summary description for MakeBackupPage1.
	/// </summary>
	public abstract class MakeBackupPage : Sage.Windows.Forms.UIElementsBase
	{
        /// <summary>
        /// Designer-managed container; it may be null, so Dispose checks it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin pagePlugin;
        private Sage.Windows.Forms.CompositeControls.OnScreenTextControl ostTip;
        /// <summary>
        /// Protected so that derived pages can read the working set when filling in PageText, Tip
        /// and task fields.
        /// </summary>
        protected Sage.AOF.WorkingSet wSet;
        protected string sProviderFile;
        protected string sFileToolsTaskId;
        /// <summary>
        /// Derived pages must set PageText, Tip, sProviderFile and sFileToolsTaskId before
        /// InitializeControlText runs, or the base class shows empty content and passes null task
        /// arguments.
        /// </summary>
        protected string PageText;
        protected string Tip;
        Sage.Business.ELNETIA.TextService _TextService;
		public MakeBackupPage() {
			InitializeComponent();
		}
		public MakeBackupPage(object workingSet) : base(workingSet)
		{
			wSet = (Sage.AOF.WorkingSet) WorkingSetReference();
		
			InitializeComponent();
			// The tip image is set only when a working set is given; the designer constructor
			// leaves it at its default.
			ostTip.SetLeftImage(DataEntryTipType.Normal);
		}

		/// <summary>
		/// Loaded lazily and cached on first use; it stays null, and is looked up again on each
		/// call, while the working set has no TextService.
		/// </summary>
		protected Sage.Business.ELNETIA.TextService TxtService 
		{
			get 
			{
				if(_TextService == null)
				{
					_TextService = wSet.GetValue("TextService") as Sage.Business.ELNETIA.TextService;
				}
				return _TextService;
			}
		}

		public override bool OnElementActivate()
		{
			return base.OnElementActivate ();
		}

		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			return base.OnElementDeactivate (eDirection);
		}

        /// <summary>
        /// This function is call for all childeren elements when the element is navigating pages.
        /// It is called before the page is physically activated.
        /// </summary>
        /// <returns>false if initialization failed</returns>
        public override bool OnOneTimePreActivate()
        {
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
				pagePlugin.Dispose();


                if (components != null)
                components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.ostTip = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.pagePlugin = new Sage.Windows.Forms.ELNETIA.SetupCentral.CommonPagePlugin();
            this.SuspendLayout();
            // 
            // ostTip
            // 
            ostTip.BrowserMode = false;
            ostTip.ControlHasBorder = true;
            this.ostTip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ostTip.Font = new System.Drawing.Font("Arial", 8F);
            ostTip.InfoTipTitle = "<Informational Tip Title Goes Here>";
            this.ostTip.Location = new System.Drawing.Point(0, 248);
            this.ostTip.Name = "ostTip";
            ostTip.RightImageWidth = 192;
            ostTip.ShowLeftImage = true;
            ostTip.ShowRightImage = false;
            ostTip.ShowTitle = true;
            this.ostTip.Size = new System.Drawing.Size(512, 120);
            ostTip.StaticTextSource = null;
            this.ostTip.TabIndex = 2;
            this.ostTip.TabStop = false;
            ostTip.TextSourceColection = null;
            // 
            // pagePlugin
            // 
            this.pagePlugin.Dock = System.Windows.Forms.DockStyle.Top;
            this.pagePlugin.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.pagePlugin.Location = new System.Drawing.Point(0, 0);
            this.pagePlugin.MainTaskButtonText = "File &Tools";
            this.pagePlugin.Name = "pagePlugin";
            this.pagePlugin.ShowEntryTip1 = false;
            this.pagePlugin.ShowEntryTip2 = false;
            this.pagePlugin.ShowMainEntryTip = false;
            this.pagePlugin.ShowVerificationGroup = false;
            this.pagePlugin.ShowVerifyButton1 = false;
            this.pagePlugin.ShowVerifyButton2 = false;
            this.pagePlugin.Size = new System.Drawing.Size(512, 240);
            this.pagePlugin.TabIndex = 3;
            this.pagePlugin.VerficationButton1Text = "";
            this.pagePlugin.VerficationButton2Text = "";
            this.pagePlugin.VerificationGroupTitle = "";
            this.pagePlugin.VerificationLabel1 = "";
            this.pagePlugin.VerificationLabel1AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.VerificationLabel2 = "";
            this.pagePlugin.VerificationLabel2AsRtf = "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang1033{\\fonttbl{\\f0\\fnil\\fcharset0 Arial;}}\r\n{\\*\\generator Riched20 5.40.11.2212;}\\viewkind4\\uc1\\pard\\fs17\\par\r\n}\r\n\0";
            this.pagePlugin.MainTaskButtonClicked += new Sage.Windows.Forms.ELNETIA.SetupCentral.TaskInvokerEventHandler(this.OnFileTools);
            // 
            // MakeBackupPage
            // 
            this.Controls.Add(this.pagePlugin);
            this.Controls.Add(this.ostTip);
            this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "MakeBackupPage";
            this.Size = new System.Drawing.Size(512, 368);
            this.ResumeLayout(false);

		}
		#endregion

        #region Private/Protected Methods
        /// <summary>
        /// Derived overrides should assign PageText and Tip before calling this base version, since
        /// it reads them directly.
        /// </summary>
        protected virtual void InitializeControlText()
        {
            pagePlugin.ScreenTextControl.SetHtmlFileSource(PageText);
            // Custom tokens in the tip text are replaced before display.
            ostTip.StaticTextSource = GlobalUtilities.ReplaceCustomTokens(Tip);
        }
        #endregion

        #region TaskInvokerEventHandlers
        /// <summary>
        /// Receives the request to set up the args for executing the requested task pass it back to the pagePlugin
        /// </summary>
        /// <param name="wset">The WorkingSet to return</param>
        /// <param name="ProviderFile">The full path and file name of the ProviderFile</param>
        /// <param name="sTaskID">The String sTaskID Parameter to return</param>
        /// <returns></returns>
        private void OnFileTools(out Sage.AOF.WorkingSet wset, out string ProviderFile, out string sTaskID)
        {
            // Hands pagePlugin the working set, provider file and task ID for the File Tools task;
            // any field a derived page has not set is passed as null.
            wset = wSet;
            ProviderFile = sProviderFile;
            sTaskID = sFileToolsTaskId;
        }
        #endregion 
	}
}
