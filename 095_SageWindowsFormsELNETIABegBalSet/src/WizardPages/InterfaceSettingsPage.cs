/*
 * Shows a BB Setup page about turning off the guided interface: two text paragraphs around a pair
 * of pictures, with a warning tip docked at the bottom. All text, including the warning tip after
 * custom-token replacement, comes from the working set's text service once, in
 * OnOneTimePreActivate. The other lifecycle overrides only defer to the base class. PanelExtender
 * caps the widths of the text and image panels at 450 and 650.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Sage.AOF;
using Sage.Windows.Forms.CompositeControls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
    /// <summary>
    /// Page on BB Setup that lets the user turn off the interface that
    /// helps walk them through the setup tasks...
    /// </summary>
    public class InterfaceSettingsPage : UIElementsBase
    {
        /// <summary>
        /// Created in InitializeComponent and passed to pnlExtender, so disposing it also releases
        /// the extender.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Cast from the constructor argument, so it is null when that argument is not a
        /// WorkingSet.
        /// </summary>
        private WorkingSet _wSet;

        private Sage.Windows.Forms.Controls.PanelExtender pnlExtender;
        private System.Windows.Forms.Panel pnlPara1;
        private System.Windows.Forms.Panel pnlImages;
        private System.Windows.Forms.Panel pnlPara2;
        private System.Windows.Forms.PictureBox pctNormalInterface;
        private System.Windows.Forms.PictureBox pctNoInterface;
        private System.Windows.Forms.Label lblPara1;
        private System.Windows.Forms.Label lblPara2;
        private Sage.Windows.Forms.CompositeControls.OnScreenTextControl ostWarning;

        private InterfaceSettingsPage() 
        {
            InitializeComponent();
        }

        public InterfaceSettingsPage(object workingSet)
        {
            _wSet = workingSet as WorkingSet;
            // An argument that is not a WorkingSet ends construction here, before
            // InitializeComponent, so no child controls are created.
            if(_wSet == null)
            {
                return;
            }
            InitializeComponent();

            // Replaces the designer's placeholder icon and title with the warning style. It must
            // follow InitializeComponent, which creates ostWarning.
            ostWarning.SetLeftImage(Sage.Windows.Forms.CompositeControls.DataEntryTipType.Warning);
            ostWarning.InfoTipTitle = "Warning";
        }
        /// <summary>InitializeControlText</summary> 
        private void InitializeControlText()
        {
            Sage.Business.ELNETIA.TextService oTextService
                = _wSet.GetValue("TextService") as Sage.Business.ELNETIA.TextService;			
            if(oTextService != null)
            {
                lblPara1.Text = oTextService.GetText("//OverviewPages//InterfaceSettingsPage//Para1");
                lblPara2.Text = oTextService.GetText("//OverviewPages//InterfaceSettingsPage//Para2");
                // Token replacement runs on the tip text only; both paragraphs are shown exactly
                // as read.
                ostWarning.StaticTextSource = Sage.Business.ELNETIA.GlobalUtilities.ReplaceCustomTokens(
                    oTextService.GetText("//OverviewPages//InterfaceSettingsPage//InfoTip"));
                this.Description
                    = (string)oTextService.GetText(@"//OverviewPages//InterfaceSettingsPage//PageDescription");
            }
        }
        /// <summary>Dispose</summary> 
        protected override void Dispose(bool disposing)
        {
            if ( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary> Events </summary> 
        public override bool OnElementActivate()
        {	
            return base.OnElementActivate();
        }
        public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
        {	
            return base.OnElementDeactivate(eDirection);
        }
        public override bool OnElementFinalDeactivate()
        {	
            return base.OnElementFinalDeactivate();
        }
        public override bool OnOneTimeInitialization()
        {
            return base.OnOneTimeInitialization();
        }
        public override bool OnOneTimePreActivate()
        {
            // The only lifecycle hook in this class with work of its own; the text service is read
            // here rather than in the constructor.
            InitializeControlText();
            return base.OnOneTimePreActivate();
        }
        /// <summary>InitializeComponent</summary> 
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InterfaceSettingsPage));
            this.pnlExtender = new Sage.Windows.Forms.Controls.PanelExtender(this.components);
            this.pnlPara1 = new System.Windows.Forms.Panel();
            this.lblPara1 = new System.Windows.Forms.Label();
            this.pnlImages = new System.Windows.Forms.Panel();
            this.pctNoInterface = new System.Windows.Forms.PictureBox();
            this.pctNormalInterface = new System.Windows.Forms.PictureBox();
            this.pnlPara2 = new System.Windows.Forms.Panel();
            this.lblPara2 = new System.Windows.Forms.Label();
            this.ostWarning = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
            this.pnlPara1.SuspendLayout();
            this.pnlImages.SuspendLayout();
            this.pnlPara2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlPara1
            // 
            this.pnlPara1.Controls.Add(this.lblPara1);
            this.pnlPara1.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPara1.Location = new System.Drawing.Point(0, 0);
            this.pnlExtender.SetMaxWidth(this.pnlPara1, 450);
            this.pnlPara1.Name = "pnlPara1";
            this.pnlPara1.Size = new System.Drawing.Size(584, 88);
            this.pnlPara1.TabIndex = 0;
            // 
            // lblPara1
            // 
            this.lblPara1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPara1.Location = new System.Drawing.Point(0, 0);
            this.lblPara1.Name = "lblPara1";
            this.lblPara1.Size = new System.Drawing.Size(584, 88);
            this.lblPara1.TabIndex = 0;
            // 
            // pnlImages
            // 
            this.pnlImages.Controls.Add(this.pctNoInterface);
            this.pnlImages.Controls.Add(this.pctNormalInterface);
            this.pnlImages.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlImages.Location = new System.Drawing.Point(0, 88);
            this.pnlExtender.SetMaxWidth(this.pnlImages, 650);
            this.pnlImages.Name = "pnlImages";
            this.pnlImages.Size = new System.Drawing.Size(584, 264);
            this.pnlImages.TabIndex = 1;
            // 
            // pctNoInterface
            // 
            this.pctNoInterface.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctNoInterface.Image = ((System.Drawing.Image)(resources.GetObject("pctNoInterface.Image")));
            this.pctNoInterface.Location = new System.Drawing.Point(304, 0);
            this.pctNoInterface.Name = "pctNoInterface";
            this.pctNoInterface.Size = new System.Drawing.Size(280, 264);
            this.pctNoInterface.TabIndex = 1;
            this.pctNoInterface.TabStop = false;
            // 
            // pctNormalInterface
            // 
            this.pctNormalInterface.Dock = System.Windows.Forms.DockStyle.Left;
            this.pctNormalInterface.Image = ((System.Drawing.Image)(resources.GetObject("pctNormalInterface.Image")));
            this.pctNormalInterface.Location = new System.Drawing.Point(0, 0);
            this.pctNormalInterface.Name = "pctNormalInterface";
            this.pctNormalInterface.Size = new System.Drawing.Size(304, 264);
            this.pctNormalInterface.TabIndex = 0;
            this.pctNormalInterface.TabStop = false;
            // 
            // pnlPara2
            // 
            this.pnlPara2.Controls.Add(this.lblPara2);
            this.pnlPara2.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPara2.Location = new System.Drawing.Point(0, 352);
            this.pnlExtender.SetMaxWidth(this.pnlPara2, 450);
            this.pnlPara2.Name = "pnlPara2";
            this.pnlPara2.Size = new System.Drawing.Size(584, 56);
            this.pnlPara2.TabIndex = 2;
            // 
            // lblPara2
            // 
            this.lblPara2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPara2.Location = new System.Drawing.Point(0, 0);
            this.lblPara2.Name = "lblPara2";
            this.lblPara2.Size = new System.Drawing.Size(584, 56);
            this.lblPara2.TabIndex = 0;
            // 
            // ostWarning
            // 
            this.ostWarning.BrowserMode = false;
            this.ostWarning.ControlHasBorder = true;
            this.ostWarning.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ostWarning.Font = new System.Drawing.Font("Arial", 8F);
            this.ostWarning.InfoTipTitle = "<Informational Tip Title Goes Here>";
            this.ostWarning.Location = new System.Drawing.Point(0, 408);
            this.ostWarning.Name = "ostWarning";
            this.ostWarning.RightImageWidth = 192;
            this.ostWarning.ShowLeftImage = true;
            this.ostWarning.ShowRightImage = false;
            this.ostWarning.ShowTitle = true;
            this.ostWarning.Size = new System.Drawing.Size(584, 104);
            this.ostWarning.StaticTextSource = null;
            this.ostWarning.TabIndex = 3;
            this.ostWarning.TabStop = false;
            this.ostWarning.TextSourceColection = null;
            // 
            // InterfaceSettingsPage
            // 
            this.Controls.Add(this.pnlPara2);
            this.Controls.Add(this.pnlImages);
            this.Controls.Add(this.pnlPara1);
            this.Controls.Add(this.ostWarning);
            this.Name = "InterfaceSettingsPage";
            this.Size = new System.Drawing.Size(584, 512);
            this.pnlPara1.ResumeLayout(false);
            this.pnlImages.ResumeLayout(false);
            this.pnlPara2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
