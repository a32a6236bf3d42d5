/*
 * Shows the payroll overview page, where one OnScreenTextControl in browser mode fills the page
 * and displays an HTML topic from BegBalInfo.chm. The topic and the page description are read from
 * the working set's text service the first time the page is pre-activated. The other lifecycle
 * overrides only defer to the base class.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Sage.AOF;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
    /// <summary>
    /// Payroll Overview page, provides background on Payroll setup task.
    /// </summary>
    public class PayrollOverviewPage : UIElementsBase
    {
        private System.ComponentModel.Container components = null;
        private Sage.Windows.Forms.CompositeControls.OnScreenTextControl ostOverview;
        /// <summary>
        /// Cast from the constructor argument, so it is null when that argument is not a
        /// WorkingSet.
        /// </summary>
        private WorkingSet _wSet;

        private PayrollOverviewPage()
        {
            InitializeComponent();
        }
        /// <summary>Parameterized Constructor </summary>
        public PayrollOverviewPage(object workingSet)
        {
            _wSet = workingSet as WorkingSet;
            InitializeComponent();
        }
        /// <summary> Events </summary> 
        public override bool OnElementActivate() 
        {
            return base.OnElementActivate (); 
        }
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection) 
        {
            return base.OnElementDeactivate (eDirection) ;
        }
        public override bool OnOneTimePreActivate() 
        {
            // The text is loaded here, once, rather than on every activation.
            InitializeControlText();
            return base.OnOneTimePreActivate();
        }
        public override bool OnOneTimeInitialization() 
        {
            return base.OnOneTimeInitialization();
        }
        /// <summary> Dispose </summary> 
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components is never assigned, so the overview control is released directly.
                ostOverview.Dispose();

                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary> InitializeControlText</summary> 
        private void InitializeControlText()
        {   
            Sage.Business.ELNETIA.TextService oTextService
                = _wSet.GetValue("TextService") as Sage.Business.ELNETIA.TextService;			
            // Without a text service the control gets no source and the description is left
            // unchanged.
            if(oTextService != null)
            {
                // GetPathFromChm resolves the topic named by the text service against
                // BegBalInfo.chm for the browser-mode control.
                ostOverview.SetHtmlFileSource(
                    SharedStaticHelpers.GetPathFromChm(_wSet,
                    "BegBalInfo.chm",
                    oTextService.GetText(@"//PRPages//OverviewPage//PageText")));
                this.Description 
                    = (string)oTextService.GetText(@"//PRPages//OverviewPage//PageDescription");
            }
        }
        /// <summary> InitializeComponent </summary> 
        private void InitializeComponent()
        {
            this.ostOverview = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.SuspendLayout();
            // 
            // ostOverview
            // 
            this.ostOverview.BrowserMode = true;
            this.ostOverview.ControlHasBorder = false;
            this.ostOverview.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ostOverview.Font = new System.Drawing.Font("Arial", 8F);
            this.ostOverview.InfoTipTitle = "<Informational Tip Title Goes Here>";
            this.ostOverview.Location = new System.Drawing.Point(0, 0);
            this.ostOverview.Name = "ostOverview";
            this.ostOverview.RightImageWidth = 192;
            this.ostOverview.ShowLeftImage = false;
            this.ostOverview.ShowRightImage = false;
            this.ostOverview.ShowTitle = false;
            this.ostOverview.Size = new System.Drawing.Size(488, 416);
            this.ostOverview.StaticTextSource = null;
            this.ostOverview.TabIndex = 0;
            this.ostOverview.TextSourceColection = null;
            // 
            // PayrollOverviewPage
            // 
            this.Controls.Add(this.ostOverview);
            this.Name = "PayrollOverviewPage";
            this.Size = new System.Drawing.Size(488, 416);
            this.ResumeLayout(false);

        }
    }
}
