/*
 * Form that presents the general ledger workflow page through the inherited wizard configuration
 * component. Construction first fetches the localized title and sets it as the wizard's
 * application title. It then registers the GeneralLedgerPage class by assembly file and class name
 * and attaches a formatting token replacer. The last step initializes the wizard elements, after
 * everything they depend on is set.
 */
using System.Windows.Forms;
using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Business.ELNETIA;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Formatting;
using Sage.UI.AppShell;
using System.Resources;
using Sage.Data.AOF;
using Sage.AOF;
using Sage.Messaging;
using Sage.Business.AOF;
using System.Xml.XPath;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for GeneralLedgerFrame.
	/// </summary>
	public class GeneralLedgerFrame : WorkflowCentersFrame
	{
        /// <summary>
        /// Forms the lookup key "//GeneralLedgerPage//Title" together with TITLE_TAG.
        /// </summary>
        private const string PAGE_TAG = "//GeneralLedgerPage";
        private const string TITLE_TAG = "//Title";

        private System.ComponentModel.IContainer components;

		public GeneralLedgerFrame(IAppShell appShell) : base(appShell)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            WorkflowCentersResources chWorkflowCentersResources = new WorkflowCentersResources();
            // Has to happen before ApplicationTitle is assigned, since that value is copied from
            // this.Text.
            this.Text = chWorkflowCentersResources.TextService.GetText(PAGE_TAG + TITLE_TAG);

            WizardElementProperties wizardElmProps = new WizardElementProperties();
            WizardConfigurationComponent.ApplicationTitle = this.Text;
            // Assembly file and full class name are plain strings, so a renamed page class or
            // assembly is not caught at compile time.
            wizardElmProps.AssemblyName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.dll";
            wizardElmProps.ElementFullClassName =
                "Sage.Windows.Forms.ELNETIA.WorkflowCenters.GeneralLedgerPage";
            WizardConfigurationComponent.ElementPropertyCollection.Add(wizardElmProps);
            // Set ahead of InitializeElements so the replacer is in place when the elements are
            // initialized.
            WizardConfigurationComponent.SetCustomTokenReplacer(new FormattingService());
            WizardConfigurationComponent.InitializeElements();
		}

		protected override void Dispose(bool disposing)
		{
			// The container is created in InitializeComponent, so it is released here before base
			// disposal.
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
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
