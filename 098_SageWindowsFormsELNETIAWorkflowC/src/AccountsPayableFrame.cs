/*
 * Form that shows the accounts payable workflow page through the inherited wizard configuration
 * component. Its constructor looks up the localized title and copies it to the wizard's
 * application title. It then registers the AccountsPayablePage class by assembly file and full
 * class name and installs a formatting token replacer. Only after those steps does it initialize
 * the wizard elements.
 */
using System.Windows.Forms;
using System.Resources;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Business.ELNETIA;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Formatting;
using Sage.UI.AppShell;
using Sage.Data.AOF;
using Sage.AOF;
using Sage.Messaging;
using Sage.Business.AOF;
using System.Xml.XPath;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for AccountsPayableFrame.
	/// </summary>
	public class AccountsPayableFrame : WorkflowCentersFrame
	{
        /// <summary>
        /// Joined with TITLE_TAG into the text-service key "//AccountsPayablePage//Title".
        /// </summary>
        private const string PAGE_TAG = "//AccountsPayablePage";
        private const string TITLE_TAG = "//Title";

        private System.ComponentModel.IContainer components;

		public AccountsPayableFrame(IAppShell appShell) : base(appShell)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            WorkflowCentersResources chWorkflowCentersResources = new WorkflowCentersResources();
            // Title must be resolved here, because the wizard's application title is copied from
            // this.Text just below.
            this.Text = chWorkflowCentersResources.TextService.GetText(PAGE_TAG + TITLE_TAG);

            WizardElementProperties wizardElmProps = new WizardElementProperties();
            WizardConfigurationComponent.ApplicationTitle = this.Text;
            // The page is named by assembly file and class name strings, not by a type reference,
            // so renaming either one means updating these strings.
            wizardElmProps.AssemblyName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.dll";
            wizardElmProps.ElementFullClassName =
                "Sage.Windows.Forms.ELNETIA.WorkflowCenters.AccountsPayablePage";
            WizardConfigurationComponent.ElementPropertyCollection.Add(wizardElmProps);
            // Installed before InitializeElements so the elements are initialized with this
            // replacer already in place.
            WizardConfigurationComponent.SetCustomTokenReplacer(new FormattingService());
            WizardConfigurationComponent.InitializeElements();
		}

		protected override void Dispose(bool disposing)
		{
			// This frame's InitializeComponent never creates the container, so components stays
			// null and only the base disposal runs.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
		    AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		    ClientSize = new System.Drawing.Size(879, 724);
		    this.Name = "AccountsPayableFrame";
        }



        #endregion
	}
}
