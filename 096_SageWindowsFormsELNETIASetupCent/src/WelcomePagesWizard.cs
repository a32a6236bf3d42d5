/*
 * Hosts the Setup Central welcome wizard in a frame layout control and configures its twelve
 * elements in order. These run from the welcome page through the configuration check and its page,
 * instructions, industry selection and several establish elements, ending at the hub redirector.
 * The constructor gives the wizard a private working set that carries the accounting connection,
 * the wizard component and the configuration-check page properties. It then attaches handlers and
 * initializes the elements. Frame-button handling hides Cancel and Finish and, on the
 * configuration check page, can block Next. FinishLater is raised on Finish Later and on Close,
 * and WelcomePagesCompleted is raised when the hub redirector element activates.
 */
using System;
using Sage.Windows.Forms.Controls.WizardComponent;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Resources;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Business.ELNETIA;
using Sage.Windows.Forms.ELNETIA.Shared;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	public class WelcomePagesWizard : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// A working set separate from the caller's. Only AccountingConnection is copied into it
        /// from the caller's set.
        /// </summary>
        private Sage.AOF.WorkingSet  _workingSet;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent _welcomePagesWizardComponent;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _welcomePage;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _wizardInstructionsPage;
        private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _industrySelectionPage;
		private Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl _frameLayoutControl;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _configurationCheckPage;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _configurationCheck;

		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _hubRedirector;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _enforceRequiredConfiguration;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _establishInterfaceSettings;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _establishGLAccountFormat;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _establishCustomLists;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _establishCustomDescriptions;
		private Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties _establishDefaultSettings;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        public WelcomePagesWizard(Sage.AOF.WorkingSet ws)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
            _workingSet = new Sage.AOF.WorkingSet();
            _workingSet.AddValue("AccountingConnection", ws.GetValue("AccountingConnection"));
            _workingSet.AddValue("WizardComponent", _welcomePagesWizardComponent);
            // Lets ConfigurationCheckElement reach this page's properties and set them to Disabled
            // when the check finds nothing.
            _workingSet.AddValue("ConfigurationCheckPageProperties", _configurationCheckPage);

			// The working set and the handlers are attached before InitializeElements is called.
			// The designer code sets DelayInitialization to true.
			_welcomePagesWizardComponent.WorkingSetAsObjectReference = _workingSet;
			
			_welcomePagesWizardComponent.ElementActivated += new Sage.Windows.Forms.Controls.WizardComponent.ElementActivatedEventHandler(Wizard_ElementActivated);
			_welcomePagesWizardComponent.FinishLaterClicked += new FrameControlsCancelEventHandler(Wizard_FinishLaterClicked);
			_welcomePagesWizardComponent.CloseClicked += new FrameControlsCancelEventHandler(Wizard_CloseClicked);
            _welcomePagesWizardComponent.UpdateFrameControlsStatus += new FrameControlsUpdateEventHandler(Wizard_UpdateFrameControlsStatus);

            _welcomePagesWizardComponent.InitializeElements();

            // Hides the navigation bar and applies the button rules once for the initial element,
            // before any status-update event arrives.
            _welcomePagesWizardComponent.NavigationBar.Visible = false;
            Wizard_UpdateFrameControlsStatus();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WelcomePagesWizard));
            this._welcomePagesWizardComponent = new Sage.Windows.Forms.Controls.WizardComponent.WizardConfigurationComponent(this.components);
            this._welcomePage = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._configurationCheck = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._configurationCheckPage = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._wizardInstructionsPage = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._industrySelectionPage = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._enforceRequiredConfiguration = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._establishInterfaceSettings = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._establishGLAccountFormat = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._establishCustomLists = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._establishCustomDescriptions = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._hubRedirector = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            this._frameLayoutControl = new Sage.Windows.Forms.CommonLayoutControls.FrameLayoutControl();
            this._establishDefaultSettings = new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties();
            ((System.ComponentModel.ISupportInitialize)(this._welcomePagesWizardComponent)).BeginInit();
            this.SuspendLayout();
            // 
            // _welcomePagesWizardComponent
            // 
            this._welcomePagesWizardComponent.AlwaysShowFirstPage = true;
            this._welcomePagesWizardComponent.ApplicationTitle = "Setup Central";
            this._welcomePagesWizardComponent.CurrentElementIndex = 0;
            this._welcomePagesWizardComponent.DelayInitialization = true;
            this._welcomePagesWizardComponent.ElementPropertyCollection.AddRange(new Sage.Windows.Forms.Controls.WizardComponent.WizardElementProperties[] {
            this._welcomePage,
            this._configurationCheck,
            this._configurationCheckPage,
            this._wizardInstructionsPage,
            this._industrySelectionPage,
            this._enforceRequiredConfiguration,
            this._establishInterfaceSettings,
            this._establishGLAccountFormat,
            this._establishCustomLists,
            this._establishCustomDescriptions,
            this._establishDefaultSettings,
            this._hubRedirector});
            this._welcomePagesWizardComponent.ImageforLayoutImage = ((System.Drawing.Image)(resources.GetObject("_welcomePagesWizardComponent.ImageforLayoutImage")));
            this._welcomePagesWizardComponent.PreviewMode = false;
            this._welcomePagesWizardComponent.WizardCompleted = false;
            this._welcomePagesWizardComponent.WizardHost = this._frameLayoutControl;
            this._welcomePagesWizardComponent.WorkingSetAsObjectReference = null;
            // 
            // _welcomePage
            // 
            this._welcomePage.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._welcomePage.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._welcomePage.ElementDescription = "";
            this._welcomePage.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.WelcomePage";
            this._welcomePage.ElementTitle = "Welcome to Setup Central";
            this._welcomePage.LinkText = "Welcome";
            this._welcomePage.ParentLinkText = "Welcome";
            this._welcomePage.SubLevelElement = false;
            // 
            // _configurationCheck
            // 
            this._configurationCheck.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._configurationCheck.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._configurationCheck.ElementDescription = "";
            this._configurationCheck.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.ConfigurationCheckElement";
            this._configurationCheck.ElementTitle = "";
            this._configurationCheck.LinkText = "";
            this._configurationCheck.ParentLinkText = "";
            this._configurationCheck.SubLevelElement = false;
            // 
            // _configurationCheckPage
            // 
            this._configurationCheckPage.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._configurationCheckPage.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._configurationCheckPage.ElementDescription = "";
            this._configurationCheckPage.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.ConfigurationCheckPage";
            this._configurationCheckPage.ElementTitle = "System Configuration";
            this._configurationCheckPage.LinkText = "Welcome";
            this._configurationCheckPage.ParentLinkText = "Welcome";
            this._configurationCheckPage.SubLevelElement = false;
            // 
            // _wizardInstructionsPage
            // 
            this._wizardInstructionsPage.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._wizardInstructionsPage.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._wizardInstructionsPage.ElementDescription = "";
            this._wizardInstructionsPage.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.WizardInstructionsPage";
            this._wizardInstructionsPage.ElementTitle = "Using the Setup Wizard";
            this._wizardInstructionsPage.LinkText = "Using the Setup Wizard";
            this._wizardInstructionsPage.ParentLinkText = "Using the Setup Wizard";
            this._wizardInstructionsPage.SubLevelElement = false;
            // 
            // _industrySelectionPage
            // 
            this._industrySelectionPage.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._industrySelectionPage.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._industrySelectionPage.ElementDescription = "";
            this._industrySelectionPage.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.IndustrySelectionPage";
            this._industrySelectionPage.ElementTitle = "Industry Information";
            this._industrySelectionPage.LinkText = "Industry Information";
            this._industrySelectionPage.ParentLinkText = "Industry Information";
            this._industrySelectionPage.SubLevelElement = false;
            // 
            // _enforceRequiredConfiguration
            // 
            this._enforceRequiredConfiguration.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._enforceRequiredConfiguration.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._enforceRequiredConfiguration.ElementDescription = "";
            this._enforceRequiredConfiguration.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.EnforceRequiredConfigurationElement";
            this._enforceRequiredConfiguration.ElementTitle = "";
            this._enforceRequiredConfiguration.LinkText = "";
            this._enforceRequiredConfiguration.ParentLinkText = "";
            this._enforceRequiredConfiguration.SubLevelElement = false;
            // 
            // _establishInterfaceSettings
            // 
            this._establishInterfaceSettings.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._establishInterfaceSettings.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._establishInterfaceSettings.ElementDescription = "";
            this._establishInterfaceSettings.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.EstablishInterfaceSettingsElement";
            this._establishInterfaceSettings.ElementTitle = "";
            this._establishInterfaceSettings.LinkText = "";
            this._establishInterfaceSettings.ParentLinkText = "";
            this._establishInterfaceSettings.SubLevelElement = false;
            // 
            // _establishGLAccountFormat
            // 
            this._establishGLAccountFormat.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._establishGLAccountFormat.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._establishGLAccountFormat.ElementDescription = "";
            this._establishGLAccountFormat.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.EstablishGLAccountFormatElement";
            this._establishGLAccountFormat.ElementTitle = "";
            this._establishGLAccountFormat.LinkText = "";
            this._establishGLAccountFormat.ParentLinkText = "";
            this._establishGLAccountFormat.SubLevelElement = false;
            // 
            // _establishCustomLists
            // 
            this._establishCustomLists.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._establishCustomLists.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._establishCustomLists.ElementDescription = "";
            this._establishCustomLists.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.EstablishCustomListsElement";
            this._establishCustomLists.ElementTitle = "";
            this._establishCustomLists.LinkText = "";
            this._establishCustomLists.ParentLinkText = "";
            this._establishCustomLists.SubLevelElement = false;
            // 
            // _establishCustomDescriptions
            // 
            this._establishCustomDescriptions.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._establishCustomDescriptions.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._establishCustomDescriptions.ElementDescription = "";
            this._establishCustomDescriptions.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.EstablishCustomDescriptionsElement";
            this._establishCustomDescriptions.ElementTitle = "";
            this._establishCustomDescriptions.LinkText = "";
            this._establishCustomDescriptions.ParentLinkText = "";
            this._establishCustomDescriptions.SubLevelElement = false;
            // 
            // _hubRedirector
            // 
            this._hubRedirector.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._hubRedirector.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral.dll";
            this._hubRedirector.ElementDescription = "";
            this._hubRedirector.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.HubRedirectorPage";
            this._hubRedirector.ElementTitle = "";
            this._hubRedirector.LinkText = "";
            this._hubRedirector.ParentLinkText = "";
            this._hubRedirector.SubLevelElement = false;
            // 
            // _frameLayoutControl
            // 
            this._frameLayoutControl.AutoScroll = true;
            this._frameLayoutControl.AutoScrollMinSize = new System.Drawing.Size(700, 500);
            this._frameLayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._frameLayoutControl.Font = new System.Drawing.Font("Arial", 8F);
            this._frameLayoutControl.Location = new System.Drawing.Point(0, 0);
            this._frameLayoutControl.Name = "_frameLayoutControl";
            this._frameLayoutControl.ShowApplicationHeaderBar = true;
            this._frameLayoutControl.ShowContentDescriptionArea = true;
            this._frameLayoutControl.ShowFrameControlArea = true;
            this._frameLayoutControl.ShowImageArea = true;
            this._frameLayoutControl.ShowNavigationBar = true;
            this._frameLayoutControl.ShowNavigationImageArea = true;
            this._frameLayoutControl.ShowStatusBarArea = false;
            this._frameLayoutControl.Size = new System.Drawing.Size(704, 576);
            this._frameLayoutControl.StatusBarAreaControl = null;
            this._frameLayoutControl.TabIndex = 0;
            // 
            // _establishDefaultSettings
            // 
            this._establishDefaultSettings.ActiveElement = Sage.Windows.Forms.Controls.WizardComponent.GlobalEnums.ActiveElementEnum.ActiveForFirstView;
            this._establishDefaultSettings.AssemblyName = "Sage.Windows.Forms.ELNETIA.SetupCentral";
            this._establishDefaultSettings.ElementDescription = "";
            this._establishDefaultSettings.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.SetupCentral.EstablishDefaultSettingsElement";
            this._establishDefaultSettings.ElementTitle = "";
            this._establishDefaultSettings.LinkText = "";
            this._establishDefaultSettings.ParentLinkText = "";
            this._establishDefaultSettings.SubLevelElement = false;
            // 
            // WelcomePagesWizard
            // 
            this.Controls.Add(this._frameLayoutControl);
            this.Name = "WelcomePagesWizard";
            this.Size = new System.Drawing.Size(704, 576);
            ((System.ComponentModel.ISupportInitialize)(this._welcomePagesWizardComponent)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion


		public event EventHandler FinishLater;
		/// <summary>
		/// Forwards the frame's Finish Later click to this control's FinishLater event. The cancel
		/// arguments are left unchanged.
		/// </summary>
		private void Wizard_FinishLaterClicked(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(FinishLater != null)
			{
				FinishLater(this, EventArgs.Empty);
			}
		}

        /// <summary>
        /// Turn off the setup wizard setting and raise FinishLater
        /// </summary>
        private void Wizard_CloseClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Sets UseSetupWizard to false on a new settings object, then raises the same
            // FinishLater event that Finish Later does.
            Sage.Business.ELNETIA.DatabaseFolderSettings configuration = new Sage.Business.ELNETIA.DatabaseFolderSettings();
            configuration.UseSetupWizard = false;

            if (FinishLater != null)
            {
                FinishLater(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hides the Cancel and Finish buttons whenever frame controls exist. It also applies the
        /// configuration check page's continue rule.
        /// </summary>
        private void Wizard_UpdateFrameControlsStatus()
        {
            if (_welcomePagesWizardComponent.FrameControls != null)
            {
                if (_welcomePagesWizardComponent.FrameControls.CancelButtonContainer != null)
                {
                    _welcomePagesWizardComponent.FrameControls.CancelButtonContainer.Visible = false;
                }

                if (_welcomePagesWizardComponent.FrameControls.FinishButtonContainer != null)
                {
                    _welcomePagesWizardComponent.FrameControls.FinishButtonContainer.Visible = false;
                }

                // The rule applies only when the current element's object is a
                // ConfigurationCheckPage.
                if (_welcomePagesWizardComponent.ElementPropertyCollection[_welcomePagesWizardComponent.CurrentElementIndex].GetIElementObject() is ConfigurationCheckPage)
                {
                    bool canContinue = false;
                    // A missing ConfigurationCheck_CanContinue key counts as unable to continue.
                    // In that case, Finish Later is hidden, Close is shown and Next is disabled,
                    // so the user can only leave the wizard.
                    if (_workingSet.Contains("ConfigurationCheck_CanContinue"))
                    {
                        canContinue = Convert.ToBoolean(_workingSet.GetValue("ConfigurationCheck_CanContinue"));
                    }
                    if (canContinue == false)
                    {
                        _welcomePagesWizardComponent.FrameControls.FinishLaterButtonContainer.Visible = false;
                        _welcomePagesWizardComponent.FrameControls.CloseButtonContainer.Visible = true;
                        _welcomePagesWizardComponent.FrameControls.NextButtonContainer.Enabled = false;
                    }
                }
            }
        }

        public event EventHandler WelcomePagesCompleted;
        /// <summary>
        /// Raises WelcomePagesCompleted each time the activated element's object is a
        /// HubRedirectorPage, the last element in the collection. Activating any other element
        /// raises nothing.
        /// </summary>
        private void Wizard_ElementActivated(int nElementIndex)
        {
            if (_welcomePagesWizardComponent.ElementPropertyCollection[nElementIndex].GetIElementObject() is HubRedirectorPage)
            {
                if (WelcomePagesCompleted != null)
                {
                    WelcomePagesCompleted(this, EventArgs.Empty);
                }
            }
        }
	}
}
