/*
 * Workflow frame for the monthly tasks page. It sets the form and wizard title from the text
 * resource //MonthlyTasksPage//Title, then registers MonthlyTasksPage as the only wizard element
 * and initializes the wizard.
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
	/// Summary description for MonthlyTasksFrame.
	/// </summary>
	public class MonthlyTasksFrame : WorkflowCentersFrame
	{
		#region Constants
		private const string PAGE_TAG = @"//MonthlyTasksPage";
		private const string TITLE_TAG = @"//Title";

		#endregion Constants

		private System.ComponentModel.IContainer components;

		#region Constructor
		/// <summary>
		/// The base constructor has already handed the app shell to the wizard as its working set,
		/// before the element setup below runs.
		/// </summary>
		public MonthlyTasksFrame(Sage.UI.AppShell.IAppShell appShell) : base(appShell)
		{
			InitializeComponent();

			WorkflowCentersResources resources = new WorkflowCentersResources();

			Text = resources.TextService.GetText(PAGE_TAG + TITLE_TAG);

			WizardElementProperties element = new WizardElementProperties();

			WizardConfigurationComponent.ApplicationTitle = this.Text;

			// The page is named by assembly file and full class name strings, so renaming either
			// one means changing these strings too.
			element.AssemblyName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.dll";
			element.ElementFullClassName = "Sage.Windows.Forms.ELNETIA.WorkflowCenters.MonthlyTasksPage";
			WizardConfigurationComponent.ElementPropertyCollection.Add(element);
			WizardConfigurationComponent.SetCustomTokenReplacer(new FormattingService());
			// Called last, after the element and token replacer are in place, because the base
			// frame creates the wizard with delayed initialization.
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
