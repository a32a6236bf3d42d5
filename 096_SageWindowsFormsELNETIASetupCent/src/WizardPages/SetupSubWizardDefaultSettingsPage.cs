/*
 * Shows the settings chosen by default for one application: an intro label on top, a print hint at
 * the bottom and an on-screen text display filling the rest. Each time the page is activated it
 * reads an application abbreviation from the working set and, when one is present, points the
 * display in browser mode at the file DefaultOverridesXmlCreator returns for that abbreviation.
 * Without an abbreviation the display keeps its previous source.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Sage.AOF;

using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA.AppDataServices;
using Sage.Business.ELNETIA.SetupCentral;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral.WizardPages
{
	/// <summary>
	/// Summary description for SetupSubWizardDefaultSettingsPage.
	/// </summary>
	public class SetupSubWizardDefaultSettingsPage : UIElementsBase
	{
		private System.Windows.Forms.Label PredeterminedSettingsIntroLabel;
		private Sage.Windows.Forms.CompositeControls.OnScreenTextControl ostDefaultOverridesDisplay;
		private WorkingSet _wSet;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Label lblPrintInstruction;

		public SetupSubWizardDefaultSettingsPage( object oWorkingSet ) : base(oWorkingSet)
		{
			// The working set is fetched once here and read again on every activation.
			_wSet = WorkingSetReference();
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{	
				ostDefaultOverridesDisplay.Dispose();
				
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.PredeterminedSettingsIntroLabel = new System.Windows.Forms.Label();
			this.ostDefaultOverridesDisplay = new Sage.Windows.Forms.CompositeControls.OnScreenTextControl();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.lblPrintInstruction = new System.Windows.Forms.Label();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// PredeterminedSettingsIntroLabel
			// 
			this.PredeterminedSettingsIntroLabel.Dock = System.Windows.Forms.DockStyle.Top;
			this.PredeterminedSettingsIntroLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.PredeterminedSettingsIntroLabel.Location = new System.Drawing.Point(0, 0);
			this.PredeterminedSettingsIntroLabel.Name = "PredeterminedSettingsIntroLabel";
			this.PredeterminedSettingsIntroLabel.Size = new System.Drawing.Size(536, 40);
			this.PredeterminedSettingsIntroLabel.TabIndex = 0;
			this.PredeterminedSettingsIntroLabel.Text = "The following settings have been determined for you.  You can change these settin" +
				"gs at any time after you have completed your setup.";
			// 
			// ostDefaultOverridesDisplay
			// 
			this.ostDefaultOverridesDisplay.BrowserMode = false;
			this.ostDefaultOverridesDisplay.ControlHasBorder = true;
			this.ostDefaultOverridesDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ostDefaultOverridesDisplay.Font = new System.Drawing.Font("Arial", 8F);
			this.ostDefaultOverridesDisplay.InfoTipTitle = "<Informational Tip Title Goes Here>";
			this.ostDefaultOverridesDisplay.Location = new System.Drawing.Point(0, 40);
			this.ostDefaultOverridesDisplay.Name = "ostDefaultOverridesDisplay";
			this.ostDefaultOverridesDisplay.RightImageWidth = 192;
			this.ostDefaultOverridesDisplay.ShowLeftImage = false;
			this.ostDefaultOverridesDisplay.ShowRightImage = false;
			this.ostDefaultOverridesDisplay.ShowTitle = false;
			this.ostDefaultOverridesDisplay.Size = new System.Drawing.Size(536, 344);
			this.ostDefaultOverridesDisplay.StaticTextSource = null;
			this.ostDefaultOverridesDisplay.TabIndex = 1;
			this.ostDefaultOverridesDisplay.TextSourceColection = null;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.lblPrintInstruction);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 384);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(536, 88);
			this.pnlButtons.TabIndex = 2;
			// 
			// lblPrintInstruction
			// 
			this.lblPrintInstruction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblPrintInstruction.Location = new System.Drawing.Point(0, 0);
			this.lblPrintInstruction.Name = "lblPrintInstruction";
			this.lblPrintInstruction.Size = new System.Drawing.Size(536, 88);
			this.lblPrintInstruction.TabIndex = 0;
			this.lblPrintInstruction.Text = "To print a copy of these default settings, right-click in the above area and selec" +
				"t Print from the menu.";
			this.lblPrintInstruction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SetupSubWizardDefaultSettingsPage
			// 
			this.Controls.Add(this.ostDefaultOverridesDisplay);
			this.Controls.Add(this.pnlButtons);
			this.Controls.Add(this.PredeterminedSettingsIntroLabel);
			this.Name = "SetupSubWizardDefaultSettingsPage";
			this.Size = new System.Drawing.Size(536, 472);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// OnElementActivate() - is called every time a UIElement is activated.
		/// Here we set up the XML/HTML file source for the text to be displayed.
		/// </summary>
		/// <returns></returns>
		public override bool OnElementActivate()
		{
			// Show the control
			this.Visible = true;

			// The key is spelled as shown; a null value skips loading, while a value that is not a
			// string makes the cast throw.
			string strAppAbbr =  (string)_wSet.GetValue("PredetrminedSettingsApplicationAbbr");

			if(strAppAbbr != null)
			{
			
				DefaultOverridesXmlCreator defaultOverridesXmlCreator = new DefaultOverridesXmlCreator();
					
				// Browser mode is switched on before the file source is set.
				ostDefaultOverridesDisplay.BrowserMode = true;
					
				ostDefaultOverridesDisplay.SetHtmlFileSource(defaultOverridesXmlCreator.GetAbbreviationSpecificXmlFile(strAppAbbr));
			}

			return base.OnElementActivate();
		}
	}
}
