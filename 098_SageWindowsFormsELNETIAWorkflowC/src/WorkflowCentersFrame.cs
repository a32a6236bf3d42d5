/*
 * Borderless base form for the workflow frames. It fills itself with a frame layout control that
 * shows only the content description area, plus a wizard configuration component hosted in that
 * layout. The wizard is created with delayed initialization, so a subclass adds its page elements
 * and then calls InitializeElements through the protected WizardConfigurationComponent property.
 * The app shell constructor also gives the wizard the shell as its working set object.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using Sage.UI.AppShell;
using Sage.UI.Help;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Windows.Forms.Controls.Elements;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.AOF;
using Sage.Business.AOF;
using Sage.Formatting;
using Sage.Data.AOF;
using Sage.Configuration;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
    /// <summary>
    /// Summary description for WorkflowCentersFrame.
    /// </summary>
    public class WorkflowCentersFrame : Form
    {
        #region Constants
        private const string WORKFLOW_CENTERS_FRAME_PROP_CATEGORY = "Workflow Centers Frame Properties";
        #endregion

        private System.ComponentModel.IContainer components;
        private FrameLayoutControl _workflowCentersLayout;
        private IAppShell _appShell;
        private WizardConfigurationComponent _wizardConfigurationComponent;

        #region Constructors
        /// <summary>
        /// Designer constructor: AppShell stays null and the wizard gets no working set object.
        /// </summary>
        public WorkflowCentersFrame()
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            FormBorderStyle = FormBorderStyle.None;
        }

        /// <summary>
        /// Constructor for WorkflowCentersFrame
        /// </summary>
        /// <param name="appShell"></param>
        public WorkflowCentersFrame(IAppShell appShell)
        {
            //
            // Required for Windows Form Designer support
            //
            this.InitializeComponent();

            _appShell = appShell;
            FormBorderStyle = FormBorderStyle.None;
            // Must follow InitializeComponent, which creates the wizard and sets this reference to
            // null.
            WizardConfigurationComponent.WorkingSetAsObjectReference = _appShell;
        }
        #endregion


        #region Public Properties
        public IAppShell AppShell
        {
            get { return _appShell; }
        }
        #endregion

        #region Protected Properties
        [RefreshProperties(RefreshProperties.All)]
        protected WizardConfigurationComponent WizardConfigurationComponent
        {
            get { return _wizardConfigurationComponent; }
        }
        #endregion

        #region Override Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Both fields are assigned in InitializeComponent, which every constructor calls,
                // so they are non-null here.
                _workflowCentersLayout.Dispose();
                _wizardConfigurationComponent.Dispose();

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


		#region Windows Forms Code

		/// <summary>
		/// Required for Designer support - do not modify
		/// the following method
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._workflowCentersLayout = new Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl();
			this._wizardConfigurationComponent = new Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent(this.components);
			((System.ComponentModel.ISupportInitialize)(this._wizardConfigurationComponent)).BeginInit();
			this.SuspendLayout();
			// 
			// _workflowCentersLayout
			// 
			this._workflowCentersLayout.AutoScroll = true;
			this._workflowCentersLayout.Dock = System.Windows.Forms.DockStyle.Fill;
			this._workflowCentersLayout.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._workflowCentersLayout.Location = new System.Drawing.Point(0, 0);
			this._workflowCentersLayout.Name = "_workflowCentersLayout";
			this._workflowCentersLayout.ShowContentDescriptionArea = true;
			this._workflowCentersLayout.ShowFrameControlArea = false;
			this._workflowCentersLayout.ShowImageArea = false;
			this._workflowCentersLayout.ShowNavigationBar = false;
			this._workflowCentersLayout.ShowNavigationImageArea = false;
			this._workflowCentersLayout.ShowStatusBarArea = false;
			this._workflowCentersLayout.Size = new System.Drawing.Size(879, 724);
			this._workflowCentersLayout.StatusBarAreaControl = null;
			this._workflowCentersLayout.TabIndex = 0;
			// 
			// _wizardConfigurationComponent
			// 
			this._wizardConfigurationComponent.AlwaysShowFirstPage = false;
			this._wizardConfigurationComponent.ApplicationTitle = "";
			this._wizardConfigurationComponent.CurrentElementIndex = 0;
			this._wizardConfigurationComponent.DelayInitialization = true;
			this._wizardConfigurationComponent.ImageforLayoutImage = null;
			this._wizardConfigurationComponent.PreviewMode = false;
			this._wizardConfigurationComponent.WizardHost = this._workflowCentersLayout;
			this._wizardConfigurationComponent.WorkingSetAsObjectReference = null;
			// 
			// WorkflowCentersFrame
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(879, 724);
			this.Controls.Add(this._workflowCentersLayout);
			this.Name = "WorkflowCentersFrame";
			((System.ComponentModel.ISupportInitialize)(this._wizardConfigurationComponent)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
