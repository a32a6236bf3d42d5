/*
 * Lays out a help page of four tip icons at x 4, each with a read-only rich text description at x
 * 40, stepped 48 pixels down below a navigation heading and text. The constructor builds the
 * controls and sets Description, while the five description texts are loaded from resources only
 * in OnOneTimeInitialization, the first time the page is walked through. AutoScrollMinSize of 450
 * by 368 gives the page scroll bars when it is shown smaller than that.
 */
using System;
using System.Windows.Forms;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.CompositeControls;

namespace Sage.Windows.Forms.ELNETIA.SetupCentral
{
	/// <summary>
	/// An instructions page for the Setup Central wizards.
	/// </summary>
	public class WizardInstructionsPage : UIElementsBase
	{
		private Panel _mainPanel;

		/// <summary>
		/// Caps the main panel at 550 pixels wide; it is created with the components container, so
		/// disposing that container releases it.
		/// </summary>
		private PanelExtender _panelExtender;

		RichTextBox _showMeHowIconDescription;
		RichTextBox _didYouKnowIconDescription;
		RichTextBox _importantInformationIconDescription;
		RichTextBox _cutAndPasteIconDescription;
		Label _navigationLabel;
		Label _helpfulInformationLabel;
		RichTextBox _navigationDescription;
		private DataEntryTipControl _didYouKnow;
		private DataEntryTipControl _showMeHow;
		private DataEntryTipControl _importantInfo;
		private DataEntryTipControl _;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Variable to hold access to the resources.
		/// </summary>
		private SetupCentralResources _resources = new SetupCentralResources();


		/// <summary>
		/// Creates an instance of the WizardInstructionsPage.
		/// </summary>
		/// <param name="oWorkingSet"></param>
		public WizardInstructionsPage(object oWorkingSet)
			: base(oWorkingSet)
		{
			// Initialize the components from the Windows form designer.
			InitializeComponent();
			// Set the description.
			Description = _resources.GetText("//WelcomePages/WizardInstructionsPage/Description");
		} // WizardInstructionsPage()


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

				if (_resources != null)
					_resources.Dispose();
			}
			base.Dispose(disposing);
		}


		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._mainPanel = new System.Windows.Forms.Panel();
			this._ = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
			this._importantInfo = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
			this._showMeHow = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
			this._didYouKnow = new Sage.Windows.Forms.CompositeControls.DataEntryTipControl();
			this._navigationDescription = new System.Windows.Forms.RichTextBox();
			this._helpfulInformationLabel = new System.Windows.Forms.Label();
			this._navigationLabel = new System.Windows.Forms.Label();
			this._cutAndPasteIconDescription = new System.Windows.Forms.RichTextBox();
			this._importantInformationIconDescription = new System.Windows.Forms.RichTextBox();
			this._didYouKnowIconDescription = new System.Windows.Forms.RichTextBox();
			this._showMeHowIconDescription = new System.Windows.Forms.RichTextBox();
			this._panelExtender = new Sage.Windows.Forms.Controls.PanelExtender(this.components);
			this._mainPanel.SuspendLayout();
            this.SuspendLayout();
			// 
			// _mainPanel
			// 
			this._mainPanel.Controls.Add(this._);
			this._mainPanel.Controls.Add(this._importantInfo);
			this._mainPanel.Controls.Add(this._showMeHow);
			this._mainPanel.Controls.Add(this._didYouKnow);
			this._mainPanel.Controls.Add(this._navigationDescription);
			this._mainPanel.Controls.Add(this._helpfulInformationLabel);
			this._mainPanel.Controls.Add(this._navigationLabel);
			this._mainPanel.Controls.Add(this._cutAndPasteIconDescription);
			this._mainPanel.Controls.Add(this._importantInformationIconDescription);
			this._mainPanel.Controls.Add(this._didYouKnowIconDescription);
			this._mainPanel.Controls.Add(this._showMeHowIconDescription);
			this._mainPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this._mainPanel.Location = new System.Drawing.Point(0, 0);
			this._panelExtender.SetMaxWidth(this._mainPanel, 550);
			this._mainPanel.Name = "_mainPanel";
			this._mainPanel.Size = new System.Drawing.Size(550, 368);
			this._mainPanel.TabIndex = 0;
			// 
			// _
			// 
			this._.BackColor = System.Drawing.SystemColors.Window;
			this._.Cursor = System.Windows.Forms.Cursors.Default;
			this._.Location = new System.Drawing.Point(4, 267);
			this._.Name = "_";
			this._.Size = new System.Drawing.Size(32, 32);
			this._.TabIndex = 16;
			this._.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.CutAndPaste;
			this._.TipWindowFilePath = null;
			this._.TipWindowHelpPage = null;
			// 
			// _importantInfo
			// 
			this._importantInfo.BackColor = System.Drawing.SystemColors.Window;
			this._importantInfo.Cursor = System.Windows.Forms.Cursors.Default;
			this._importantInfo.Location = new System.Drawing.Point(4, 219);
			this._importantInfo.Name = "_importantInfo";
			this._importantInfo.Size = new System.Drawing.Size(32, 32);
			this._importantInfo.TabIndex = 15;
			this._importantInfo.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.ImportantInformation;
			this._importantInfo.TipWindowFilePath = null;
			this._importantInfo.TipWindowHelpPage = null;
			// 
			// _showMeHow
			// 
			this._showMeHow.BackColor = System.Drawing.SystemColors.Window;
			this._showMeHow.Cursor = System.Windows.Forms.Cursors.Default;
			this._showMeHow.Location = new System.Drawing.Point(4, 123);
			this._showMeHow.Name = "_showMeHow";
			this._showMeHow.Size = new System.Drawing.Size(32, 32);
			this._showMeHow.TabIndex = 14;
			this._showMeHow.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.ShowMeHow;
			this._showMeHow.TipWindowFilePath = null;
			this._showMeHow.TipWindowHelpPage = null;
			// 
			// _didYouKnow
			// 
			this._didYouKnow.BackColor = System.Drawing.SystemColors.Window;
			this._didYouKnow.Cursor = System.Windows.Forms.Cursors.Default;
			this._didYouKnow.Location = new System.Drawing.Point(4, 171);
			this._didYouKnow.Name = "_didYouKnow";
			this._didYouKnow.Size = new System.Drawing.Size(32, 32);
			this._didYouKnow.TabIndex = 13;
			this._didYouKnow.TipType = Sage.Windows.Forms.CompositeControls.DataEntryTipType.DidYouKnow;
			this._didYouKnow.TipWindowFilePath = null;
			this._didYouKnow.TipWindowHelpPage = null;
			// 
			// _navigationDescription
			// 
			this._navigationDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._navigationDescription.AutoSize = true;
			this._navigationDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._navigationDescription.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._navigationDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._navigationDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this._navigationDescription.Location = new System.Drawing.Point(8, 24);
			this._navigationDescription.Name = "_navigationDescription";
			this._navigationDescription.ReadOnly = true;
			this._navigationDescription.Size = new System.Drawing.Size(534, 80);
			this._navigationDescription.TabIndex = 12;
			this._navigationDescription.TabStop = false;
			this._navigationDescription.Text = "";
			// 
			// _helpfulInformationLabel
			// 
			this._helpfulInformationLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._helpfulInformationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._helpfulInformationLabel.Location = new System.Drawing.Point(0, 104);
			this._helpfulInformationLabel.Name = "_helpfulInformationLabel";
			this._helpfulInformationLabel.Size = new System.Drawing.Size(136, 23);
			this._helpfulInformationLabel.TabIndex = 11;
			this._helpfulInformationLabel.Text = "Helpful Information";
			// 
			// _navigationLabel
			// 
			this._navigationLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._navigationLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this._navigationLabel.Location = new System.Drawing.Point(0, 0);
			this._navigationLabel.Name = "_navigationLabel";
			this._navigationLabel.Size = new System.Drawing.Size(136, 23);
			this._navigationLabel.TabIndex = 10;
			this._navigationLabel.Text = "Navigating Around";
			// 
			// _cutAndPasteIconDescription
			// 
			this._cutAndPasteIconDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._cutAndPasteIconDescription.AutoSize = true;
			this._cutAndPasteIconDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._cutAndPasteIconDescription.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._cutAndPasteIconDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._cutAndPasteIconDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this._cutAndPasteIconDescription.Location = new System.Drawing.Point(40, 272);
			this._cutAndPasteIconDescription.Name = "_cutAndPasteIconDescription";
			this._cutAndPasteIconDescription.ReadOnly = true;
			this._cutAndPasteIconDescription.Size = new System.Drawing.Size(502, 48);
			this._cutAndPasteIconDescription.TabIndex = 9;
			this._cutAndPasteIconDescription.TabStop = false;
			this._cutAndPasteIconDescription.Text = "";
			// 
			// _importantInformationIconDescription
			// 
			this._importantInformationIconDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._importantInformationIconDescription.AutoSize = true;
			this._importantInformationIconDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._importantInformationIconDescription.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._importantInformationIconDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._importantInformationIconDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this._importantInformationIconDescription.Location = new System.Drawing.Point(40, 224);
			this._importantInformationIconDescription.Name = "_importantInformationIconDescription";
			this._importantInformationIconDescription.ReadOnly = true;
			this._importantInformationIconDescription.Size = new System.Drawing.Size(502, 48);
			this._importantInformationIconDescription.TabIndex = 8;
			this._importantInformationIconDescription.TabStop = false;
			this._importantInformationIconDescription.Text = "";
			// 
			// _didYouKnowIconDescription
			// 
			this._didYouKnowIconDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._didYouKnowIconDescription.AutoSize = true;
			this._didYouKnowIconDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._didYouKnowIconDescription.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._didYouKnowIconDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._didYouKnowIconDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this._didYouKnowIconDescription.Location = new System.Drawing.Point(40, 176);
			this._didYouKnowIconDescription.Name = "_didYouKnowIconDescription";
			this._didYouKnowIconDescription.ReadOnly = true;
			this._didYouKnowIconDescription.Size = new System.Drawing.Size(502, 48);
			this._didYouKnowIconDescription.TabIndex = 7;
			this._didYouKnowIconDescription.TabStop = false;
			this._didYouKnowIconDescription.Text = "";
			// 
			// _showMeHowIconDescription
			// 
			this._showMeHowIconDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this._showMeHowIconDescription.AutoSize = true;
			this._showMeHowIconDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._showMeHowIconDescription.Cursor = System.Windows.Forms.Cursors.Arrow;
			this._showMeHowIconDescription.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this._showMeHowIconDescription.ForeColor = System.Drawing.SystemColors.ControlText;
			this._showMeHowIconDescription.Location = new System.Drawing.Point(40, 128);
			this._showMeHowIconDescription.Name = "_showMeHowIconDescription";
			this._showMeHowIconDescription.ReadOnly = true;
			this._showMeHowIconDescription.Size = new System.Drawing.Size(502, 48);
			this._showMeHowIconDescription.TabIndex = 6;
			this._showMeHowIconDescription.TabStop = false;
			this._showMeHowIconDescription.Text = "";
			// 
			// WizardInstructionsPage
			// 
			this.AutoScroll = true;
			this.AutoScrollMinSize = new System.Drawing.Size(450, 368);
			this.Controls.Add(this._mainPanel);
			this.Name = "WizardInstructionsPage";
			this.Size = new System.Drawing.Size(560, 368);
			this._mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}


		/// <summary>
		/// OnOneTimeInitialization is called once for each UIElement that is being walked though for the first time.
		/// </summary>
		/// <returns></returns>
		public override bool OnOneTimeInitialization()
		{
			// The descriptions stay empty until this runs; each one sits 5 pixels below its icon,
			// for example the show-me-how icon at y 123 and its text at y 128.
			_navigationDescription.Rtf = _resources.GetText("//WelcomePages/WizardInstructionsPage/NavigationDescription");
			_didYouKnowIconDescription.Rtf = _resources.GetText("//WelcomePages/WizardInstructionsPage/DidYouKnowDescription");
			_importantInformationIconDescription.Rtf = _resources.GetText("//WelcomePages/WizardInstructionsPage/ImportantInformationDescription");
			_cutAndPasteIconDescription.Rtf = _resources.GetText("//WelcomePages/WizardInstructionsPage/CutAndPasteDescription");
			_showMeHowIconDescription.Rtf = _resources.GetText("//WelcomePages/WizardInstructionsPage/ShowMeHowDescription");
			// The base result is returned so its own first-time setup still decides success.
			return base.OnOneTimeInitialization();
		}

	}
}
