/*
 * Builds the Beginning Balances steps page: a read-only rich text box of steps and an info tip,
 * both filled from the working set's TextService. The one-time pre-activation calls
 * InitializeControlText, which joins fixed paragraphs with one line for each installed module,
 * using install flags kept in the working set. The other overrides only call the base element.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.Controls.Elements;
using Sage.Business.ELNETIA;


#region Begining Balances Interface Control

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	/// <summary>
	/// Summary description for BBStepsPage.
	/// </summary>
	public class BBStepsPage : Sage.Windows.Forms.UIElementsBase
	{

        #region Private Data Members
        private System.ComponentModel.Container components = null;
        private Sage.Windows.Forms.CompositeControls.OnScreenTextControl ostDidYouKnow;
		private Sage.Windows.Forms.Controls.RichTextBoxWithPrint rtfStepsText;
		private Sage.AOF.WorkingSet _wSet;
		#endregion

		#region Constructors/Destructor

        #region private BBStepsPage()
        /// <summary>
        /// Creates the controls without a working set, so _wSet stays null on such an instance.
        /// </summary>
        private BBStepsPage()
		{
            InitializeComponent();
		}
        #endregion
  
        #region public BBStepsPage(object workingSet)
        /// <summary>
        /// The working set reference is cast to Sage.AOF.WorkingSet and kept for reading the
        /// TextService and the module install flags.
        /// </summary>
        public BBStepsPage(object workingSet):base (workingSet)
		{
			//
			// Required for Windows Form Designer support
			_wSet = (Sage.AOF.WorkingSet) WorkingSetReference();
            InitializeComponent();
		}
        #endregion
		#endregion

		#region Private Methods

        #region private void InitializeControlText()

        /// <summary>
		/// Initializes the On-Screen Text Controls
		/// </summary>
		private void InitializeControlText()
		{
			// With no TextService entry, or one that is not a TextService, the method returns
			// early. The steps box then keeps the empty text set in InitializeComponent and the
			// tip keeps its placeholder title.
			if(!_wSet.Contains("TextService"))
			{
				return;
			}
			Sage.Business.ELNETIA.TextService txtSrvc = _wSet.GetValue("TextService") as Sage.Business.ELNETIA.TextService;
			if(txtSrvc == null)
			{
				return;
			}
			
			// Set up the Text
            string sPage = txtSrvc.GetText("//OverviewPages//StepsPage//Para1");
            // Each flag is unboxed with a direct (bool) cast, so a stored null or non-bool value
            // throws here instead of counting as not installed.
            bool bJCInstalled = (bool)_wSet.GetValue("JCInstalled");
            bool bARInstalled = (bool)_wSet.GetValue("ARInstalled");
            bool bCMInstalled = (bool)_wSet.GetValue("CMInstalled");
            bool bPRInstalled = (bool)_wSet.GetValue("PRInstalled");
            bool bAPInstalled = (bool)_wSet.GetValue("APInstalled");
            bool bGLInstalled = (bool)_wSet.GetValue("GLInstalled");
            // Module lines are appended in a fixed order: GL, CM, AP, PR, AR, JC, all after Para1
            // and before Para2. For example, with only GL and AR installed, the text is Para1,
            // GLLine, ARLine, Para2, then the four closing sections.
            if (bGLInstalled)
            {
                sPage += txtSrvc.GetText("//OverviewPages//StepsPage//GLLine");
            }
            if (bCMInstalled)
            {
                sPage += txtSrvc.GetText("//OverviewPages//StepsPage//CMLine");
            }
            if (bAPInstalled)
            {
                sPage += txtSrvc.GetText("//OverviewPages//StepsPage//APLine");
            }
            if (bPRInstalled)
            {
                sPage += txtSrvc.GetText("//OverviewPages//StepsPage//PRLine");
            }
			if(bARInstalled)
			{
				sPage += txtSrvc.GetText("//OverviewPages//StepsPage//ARLine");
			}
			if(bJCInstalled)
			{
                sPage += txtSrvc.GetText("//OverviewPages//StepsPage//JCLine");
			}
            sPage += txtSrvc.GetText("//OverviewPages//StepsPage//Para2");
            sPage += txtSrvc.GetText("//OverviewPages//StepsPage//Reconciliation");
            sPage += txtSrvc.GetText("//OverviewPages//StepsPage//AdjustEntries");
			sPage += txtSrvc.GetText("//OverviewPages//StepsPage//PrintReport");
			sPage += txtSrvc.GetText("//OverviewPages//StepsPage//GoLive");
			// The fragments are assigned to Rtf, not Text, so the joined string is parsed as RTF
			// markup rather than shown literally.
			rtfStepsText.Rtf = sPage;

			// Set the Info Tip
			ostDidYouKnow.SetLeftImage(DataEntryTipType.Normal);
			ostDidYouKnow.SetRtfText(txtSrvc.GetText("//OverviewPages//StepsPage//InfoTip"));
		}
		#endregion
		#endregion
	
		#region Override Methods

        #region public override void OnOneTimeInitialization()
        public override bool OnOneTimeInitialization()
		{
			
            return base.OnOneTimeInitialization();
		}
        #endregion
        
        #region public override void OnOneTimePreActivate()
        /// <summary>
        /// The text is loaded here, once before the page is first shown, rather than in the
        /// constructor.
        /// </summary>
        public override bool OnOneTimePreActivate()
		{
			InitializeControlText();
			return base.OnOneTimePreActivate();
		}
        #endregion
        
        #region public override void OnElementActivate()
        public override bool OnElementActivate()
		{
			return base.OnElementActivate ();
		}
        #endregion
        
        #region public override void OnElementDeactivate(ElementDeactivationDirection eDirection)
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
            return base.OnElementDeactivate(eDirection);
        }
        #endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                components.Dispose();
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer Generated Code

		/// <summary>
		/// The page is 448 pixels high: the steps box fills the top 336 pixels and the tip panel,
		/// docked to the bottom, takes the remaining 112.
		/// </summary>
		private void InitializeComponent()
		{
			ostDidYouKnow = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
			rtfStepsText = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			SuspendLayout();
			// 
			// ostDidYouKnow
			// 
			this.ostDidYouKnow.BrowserMode = false;
			this.ostDidYouKnow.ControlHasBorder = true;
			this.ostDidYouKnow.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ostDidYouKnow.Font = new System.Drawing.Font("Arial", 8F);
			this.ostDidYouKnow.InfoTipTitle = "<Informational Tip Title Goes Here>";
			this.ostDidYouKnow.Location = new System.Drawing.Point(0, 336);
			this.ostDidYouKnow.Name = "ostDidYouKnow";
			this.ostDidYouKnow.RightImageWidth = 192;
			this.ostDidYouKnow.ShowLeftImage = true;
			this.ostDidYouKnow.ShowRightImage = false;
			this.ostDidYouKnow.ShowTitle = true;
			this.ostDidYouKnow.Size = new System.Drawing.Size(504, 112);
			this.ostDidYouKnow.StaticTextSource = null;
			this.ostDidYouKnow.TabIndex = 0;
			this.ostDidYouKnow.TabStop = false;
			this.ostDidYouKnow.TextSourceColection = null;
			// 
			// rtfStepsText
			// 
			this.rtfStepsText.BorderStyle = BorderStyle.None;
			this.rtfStepsText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtfStepsText.Location = new System.Drawing.Point(0, 0);
			this.rtfStepsText.Name = "rtfStepsText";
			this.rtfStepsText.ProvideContextMenu = false;
			this.rtfStepsText.ReadOnly = true;
			this.rtfStepsText.Size = new System.Drawing.Size(504, 336);
			this.rtfStepsText.TabIndex = 1;
			this.rtfStepsText.TabStop = false;
			this.rtfStepsText.Text = "";

			// 
			// BBStepsPage
			// 
			this.Controls.Add(this.rtfStepsText);
			this.Controls.Add(this.ostDidYouKnow);
			this.Name = "BBStepsPage";
			this.Size = new System.Drawing.Size(504, 448);
			ResumeLayout(false);

		}
		#endregion
	}
}
#endregion
