/*
 * Workflow frame for the payroll page, set up the same way as the monthly tasks frame. It takes
 * its title from the //PayrollPage//Title text resource, then registers PayrollPage as the only
 * wizard element, with a formatting service as the token replacer.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Sage.Windows.Forms.Controls.WizardComponent;
using Sage.Windows.Forms.CommonLayoutControls;
using Sage.Business.ELNETIA;
using Sage.Formatting;

namespace Sage.Windows.Forms.ELNETIA.WorkflowCenters
{
	/// <summary>
	/// Summary description for PayrollFrame.
	/// </summary>
	public class PayrollFrame : WorkflowCentersFrame
	{
		#region Constants
		private const string PAGE_TAG = @"//PayrollPage";
		private const string TITLE_TAG = @"//Title";

		#endregion Constants

		private System.ComponentModel.IContainer components;

		#region Constructor
		public PayrollFrame(Sage.UI.AppShell.IAppShell appShell) : base(appShell)
		{
			InitializeComponent();

			WorkflowCentersResources resources = new WorkflowCentersResources();

			// The title must be set before it is copied into the wizard's ApplicationTitle below.
			Text = resources.TextService.GetText(PAGE_TAG + TITLE_TAG);

			WizardElementProperties element = new WizardElementProperties();

			WizardConfigurationComponent.ApplicationTitle = this.Text;

			element.AssemblyName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.dll";
			// These must match the page's assembly file and full class name exactly, since the
			// wizard receives only these strings.
			element.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.PayrollPage";
			WizardConfigurationComponent.ElementPropertyCollection.Add(element);
			WizardConfigurationComponent.SetCustomTokenReplacer(new FormattingService());
			// Runs after the element list is complete, because the base frame creates the wizard
			// with DelayInitialization set.
			WizardConfigurationComponent.InitializeElements();
		}
		#endregion Constructor

		#region Overrides
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Overrides

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion Windows Form Designer generated code
	}
}
