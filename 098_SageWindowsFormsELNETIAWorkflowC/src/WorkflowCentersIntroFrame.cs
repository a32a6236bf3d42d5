/*
 * Shows one wizard page inside a borderless form. InitializeComponent creates a wizard
 * configuration component, hosted in a frame layout that fills the form and scrolls below 700 by
 * 500. The constructor that takes an IAppShell then passes the shell to that component as its
 * working set and sets the title from a text resource. It also registers the single page element,
 * sets a token replacer and calls InitializeElements. Dispose releases the layout, the component
 * and the container.
 */
namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
    using Sage.UI.AppShell;

    /// <summary>
    /// WorkflowCentersIntroFrame is the frame used to show the Welcome page when selecting 
    /// New>Workflow Centers or Remove Workflow Centers
    /// </summary>
    public class WorkflowCentersIntroFrame : System.Windows.Forms.Form
    {
        /// <summary>
        /// Joined with TITLE_TAG to form the text key "//WorkflowCentersIntroPage//Title" that
        /// supplies the window title.
        /// </summary>
        private const string PAGE_TAG = "//WorkflowCentersIntroPage";
        private const string TITLE_TAG = "//Title";
        private const string FRAME_TAG = "//WorkflowCentersIntroFrame";
        private Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent _wizardConfigurationComponent;
        private Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl _workflowCentersIntroLayout;
        private System.ComponentModel.IContainer components;
        private IAppShell _appShell;

        /// <summary>
        /// Standard frame constructor 
        /// </summary>
        public WorkflowCentersIntroFrame()
        {
            // Only builds the controls: no element is registered and the working set stays null,
            // as InitializeComponent sets it.
            this.InitializeComponent();
        }

        /// <summary>
        /// frame constructor that takes an IAppShell parameter
        /// </summary>
        /// <param name="appShell"> IAppShell </param>
        public WorkflowCentersIntroFrame(IAppShell appShell)
        {
            this.InitializeComponent();

            this._appShell = appShell;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            // The shell replaces the null working set assigned in InitializeComponent.
            this.WizardConfigurationComponent.WorkingSetAsObjectReference = this._appShell;
            WorkflowCentersResources resource = new WorkflowCentersResources();
            this.Text = resource.TextService.GetText(PAGE_TAG + TITLE_TAG);

            Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties wizardElementProperties = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            // Copies the resource title just assigned to Text, so the form and the wizard header
            // show the same string.
            this.WizardConfigurationComponent.ApplicationTitle = this.Text;

            // The page is named by assembly file and full class name strings, so renaming either
            // requires changing these values.
            wizardElementProperties.AssemblyName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.dll";
            wizardElementProperties.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.WorkflowCentersIntroPage";
            wizardElementProperties.ElementTitle = "";
            this.WizardConfigurationComponent.ElementPropertyCollection.Add(wizardElementProperties);

            // Set before InitializeElements, so the replacer is already present when the
            // registered element is initialized.
            this.WizardConfigurationComponent.SetCustomTokenReplacer(new global::Sage.Business.ELNETIA.FormattingService());
            this.WizardConfigurationComponent.InitializeElements();
        }

        /// <summary>
        /// WizardConfigurationComponent
        /// </summary>
        [System.ComponentModel.RefreshProperties(System.ComponentModel.RefreshProperties.All)]
        protected Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent WizardConfigurationComponent
        {
            get { return this._wizardConfigurationComponent; }
        }

        /// <summary>
        /// dispose of controls and releases the memory
        /// </summary>
        /// <param name="disposing">true disposes the core controls</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this._workflowCentersIntroLayout.Dispose();
                this._wizardConfigurationComponent.Dispose();

                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            // Runs after the layout, the component and the container are released.
            base.Dispose(disposing);
        }

        /// <summary>
        /// This method initializes the form and the _wizardConfigurationComponent and the _workflowCentersIntroLayout
        /// </summary>
        private void InitializeComponent()
        {
            this.components               = new System.ComponentModel.Container();
            this._wizardConfigurationComponent       = new Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent(this.components);
            this._workflowCentersIntroLayout = new Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl();
            ((System.ComponentModel.ISupportInitialize)this._wizardConfigurationComponent).BeginInit();
            this.SuspendLayout();
            // 
            // _wizardConfigurationComponent
            // 
            this._wizardConfigurationComponent.AlwaysShowFirstPage = false;
            this._wizardConfigurationComponent.ApplicationTitle = "";
            this._wizardConfigurationComponent.CurrentElementIndex = 0;
            this._wizardConfigurationComponent.DelayInitialization = true;
            this._wizardConfigurationComponent.ImageforLayoutImage = Sage.Windows.Forms.ELNETIA.WorkflowCenters.PresentationElements.WorkflowCentersIntroImage;
            this._wizardConfigurationComponent.PreviewMode = false;
            this._wizardConfigurationComponent.WizardCompleted = false;
            this._wizardConfigurationComponent.WizardHost = this._workflowCentersIntroLayout;
            this._wizardConfigurationComponent.WorkingSetAsObjectReference = null;
            // 
            // _workflowCentersIntroLayout
            // 
            this._workflowCentersIntroLayout.AutoScroll = true;
            this._workflowCentersIntroLayout.AutoScrollMinSize = new System.Drawing.Size(700, 500);
            this._workflowCentersIntroLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this._workflowCentersIntroLayout.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._workflowCentersIntroLayout.Location = new System.Drawing.Point(0, 0);
            this._workflowCentersIntroLayout.Name = "_workflowCentersIntroLayout";
            this._workflowCentersIntroLayout.ShowApplicationHeaderBar = true;
            this._workflowCentersIntroLayout.ShowContentDescriptionArea = true;
            this._workflowCentersIntroLayout.ShowFrameControlArea = false;
            this._workflowCentersIntroLayout.ShowImageArea = true;
            this._workflowCentersIntroLayout.ShowNavigationBar = false;
            this._workflowCentersIntroLayout.ShowNavigationImageArea = true;
            this._workflowCentersIntroLayout.ShowStatusBarArea = false;
            this._workflowCentersIntroLayout.Size = new System.Drawing.Size(960, 781);
            this._workflowCentersIntroLayout.StatusBarAreaControl = null;
            this._workflowCentersIntroLayout.TabIndex = 1;
            // 
            // WorkflowCentersIntroFrame
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(960, 781);
            this.Controls.Add(this._workflowCentersIntroLayout);
            this.Name = "WorkflowCentersIntroFrame";
            ((System.ComponentModel.ISupportInitialize)(this._wizardConfigurationComponent)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
