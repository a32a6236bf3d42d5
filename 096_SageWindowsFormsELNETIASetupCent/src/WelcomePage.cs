/*
 * Shows a read-only welcome message as a setup page: the constructor builds the layout, then loads
 * rich text and the page Description from resource keys. The text box fills a panel docked left
 * whose width the PanelExtender caps at 550 pixels, and Dispose releases the components container
 * along with the resource reader.
 */
using System;
using System.Windows.Forms;
using Sage.Windows.Forms.Controls;
using System.Windows.Forms.Layout;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// A Welcome Page for Setup Central.
	/// </summary>
	public class WelcomePage : UIElementsBase
	{
		private RichTextBox _welcomeTextBox;

		private System.Windows.Forms.Panel _instructionPanel;
		private PanelExtender _panelExtender;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Variable to hold access to the resources.
		/// </summary>
		private SetupCentralResources _resources = new SetupCentralResources();


		/// <summary>
		/// Creates an instance of the WelcomePage.
		/// </summary>
		/// <param name="oWorkingSet"></param>
		public WelcomePage(object oWorkingSet)
			: base(oWorkingSet)
		{
			// Initialize the components from the Windows form designer.
			InitializeComponent();
			// Set the welcome text and description.
			_welcomeTextBox.Rtf = _resources.GetText("//WelcomePages/WelcomePage/WelcomeText");
			// Both loads follow InitializeComponent, since the text box does not exist before it
			// runs.
			Description = _resources.GetText("//WelcomePages/WelcomePage/Description");
		} // WelcomePage()


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
					components.Dispose();

				// The resource reader is released only on explicit disposal, not from a finalizer.
				if (_resources != null)
					_resources.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._welcomeTextBox = new System.Windows.Forms.RichTextBox();
			this._instructionPanel = new System.Windows.Forms.Panel();
			this._panelExtender = new Sage.Windows.Forms.Controls.PanelExtender(this.components);
			this._instructionPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _welcomeTextBox
			// 
			this._welcomeTextBox.AutoSize = true;
			this._welcomeTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._welcomeTextBox.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._welcomeTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this._welcomeTextBox.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._welcomeTextBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this._welcomeTextBox.Location = new System.Drawing.Point(0, 0);
			this._welcomeTextBox.Name = "_welcomeTextBox";
			this._welcomeTextBox.ReadOnly = true;
			this._welcomeTextBox.Size = new System.Drawing.Size(536, 224);
			this._welcomeTextBox.TabIndex = 0;
			this._welcomeTextBox.TabStop = false;
			this._welcomeTextBox.Text = "";
			// 
			// _instructionPanel
			// 
			this._instructionPanel.Controls.Add(this._welcomeTextBox);
			this._instructionPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._instructionPanel.Location = new System.Drawing.Point(0, 0);
			this._panelExtender.SetMaxWidth(this._instructionPanel, 550);
			this._instructionPanel.Name = "_instructionPanel";
			this._instructionPanel.Size = new System.Drawing.Size(536, 224);
			this._instructionPanel.TabIndex = 1;
			// 
			// WelcomePage
			// 
			this.Controls.Add(this._instructionPanel);
			this.Name = "WelcomePage";
			this.Size = new System.Drawing.Size(536, 224);
			this._instructionPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
