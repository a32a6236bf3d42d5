/*
 * Wizard page where the user picks accounts payable beginning-balance options: simple or detail
 * entry, and whether to enter purchase orders and subcontracts. Its labels and rich text come from
 * the TextService held in the working set. The purchase order and invoice sections appear only
 * when the working set reports JCInstalled. Each radio change copies both choices into the working
 * set and raises UpdateElementStatus. Leaving the page in either direction writes them to the
 * BBSetup\APPageSelection configuration, which InitializeControls reads back on the next one-time
 * initialization.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Sage.Business.ELNETIA;
using Sage.Services;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	public class APBegBalPage : UIElementsBase
	{
		#region Fields

		// Required designer variable.
		private Container components;

		private Panel pnlSimpleDetail;
		private Panel pnlPOAndSubContract;
		private Panel pnlLeftBuffer1;
		private Panel pnlLeftBuffer2;
		private Panel pnlLeftBuffer3;
		/// <summary>
		/// Shows "2.", lblNo2 shows "1." and lblNo3 shows "3.", matching the top-to-bottom order:
		/// PO/subcontract at y 0, simple/detail at 120, invoice at 280, paragraph at 352.
		/// </summary>
		private Label lblNo1;
		private Label lblSimpleDetailTitle;
		private Label lblNo2;
		private Label lblPOandSubTitle;
		private Label lblNo3;
		private Panel pnlRadioSimpleDetail;
		private Panel pnlRadioPOandSub;
		private Label lblOpenInvoiceTitle;
		private RichTextBoxWithPrint rtcSimpleDetailText;
		private RichTextBoxWithPrint rtcPOandSubText;
		private RichTextBoxWithPrint rtcOpenInvoiceText;
		private Panel pnlSubLeftBuf2;
		private Panel pnlSubLeftBuf1;
		private RadioButton rbSimple;
		private RadioButton rbDetail;
		private RadioButton rbYes;
		private RadioButton rbNo;
		private Panel pnlInvoice;
		private Panel pnlParagraph;
		private RichTextBoxWithPrint rtcParagraph;
		private Panel pnlBuffer;

		/// <summary>
		/// Shared wizard state; supplies TextService and JCInstalled and receives the radio
		/// selections.
		/// </summary>
		private Sage.AOF.WorkingSet _wSet;

		#endregion

		#region Events

		/// <summary>
		/// Raised after every radio change so the host can re-evaluate the page; may have no
		/// subscribers.
		/// </summary>
		public event UpdateElementStatusEventHandler UpdateElementStatus;

		#endregion

		#region Constructors
		/// <summary>
		/// Parameterless constructor for the designer only; it leaves _wSet null, so the text and
		/// control setup would fail on an instance built this way.
		/// </summary>
		private APBegBalPage()
		{
			InitializeComponent();
		}

		/// <summary>
		/// _wSet is captured before InitializeComponent, because radio events wired there call
		/// UpdateUI, which writes to it.
		/// </summary>
		public APBegBalPage(object workingSet)
			: base(workingSet)
		{
			// Save working set reference
			_wSet = WorkingSetReference();

			// Required for Windows Form Designer support
			InitializeComponent();
		}

		#endregion

		#region Exposed Element Properties and Methods

		/// <summary>
		/// Activates the page
		/// </summary>
		/// <returns>True if the page was sucessfully and completly activated</returns>
		public override bool OnElementActivate()
		{
			return base.OnElementActivate();
		}

		/// <summary>
		/// Deactivates the current page
		/// </summary>
		/// <param name="eDirection">The direction being navigated</param>
		/// <returns>True if the page is successfully deactivated and the naviagtion
		/// can continue, or false to block further navigation</returns>
		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			// Persisting happens before the base call, on both back and next navigation.
			SaveConfiguration();
			return base.OnElementDeactivate(eDirection);
		}

		/// <summary>
		/// Performs one-time operations specific to this page before activation
		/// </summary>
		public override bool OnOneTimePreActivate()
		{
			return base.OnOneTimePreActivate();
		}

		/// <summary>
		/// Performs any one-time initialization needed for this page
		/// once all control elements have been loaded and initialized
		/// </summary>
		/// <returns></returns>
		public override bool OnOneTimeInitialization()
		{
			// Text first, then values; InitializeControls needs the radios to exist but not their
			// captions.
			InitializeControlText();
			InitializeControls();

			return base.OnOneTimeInitialization();
		}

		#endregion

		#region Overridden Base-Class Methods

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

		#endregion Overridden Base-Class Methods


		#region Form Designer-Generated Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlSimpleDetail = new System.Windows.Forms.Panel();
			this.rtcSimpleDetailText = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			this.pnlRadioSimpleDetail = new System.Windows.Forms.Panel();
			this.rbDetail = new System.Windows.Forms.RadioButton();
			this.rbSimple = new System.Windows.Forms.RadioButton();
			this.pnlSubLeftBuf1 = new System.Windows.Forms.Panel();
			this.lblSimpleDetailTitle = new System.Windows.Forms.Label();
			this.pnlLeftBuffer1 = new System.Windows.Forms.Panel();
			this.lblNo1 = new System.Windows.Forms.Label();
			this.pnlPOAndSubContract = new System.Windows.Forms.Panel();
			this.rtcPOandSubText = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			this.pnlRadioPOandSub = new System.Windows.Forms.Panel();
			this.rbNo = new System.Windows.Forms.RadioButton();
			this.rbYes = new System.Windows.Forms.RadioButton();
			this.pnlSubLeftBuf2 = new System.Windows.Forms.Panel();
			this.lblPOandSubTitle = new System.Windows.Forms.Label();
			this.pnlLeftBuffer2 = new System.Windows.Forms.Panel();
			this.lblNo2 = new System.Windows.Forms.Label();
			this.pnlInvoice = new System.Windows.Forms.Panel();
			this.rtcOpenInvoiceText = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			this.lblOpenInvoiceTitle = new System.Windows.Forms.Label();
			this.pnlLeftBuffer3 = new System.Windows.Forms.Panel();
			this.lblNo3 = new System.Windows.Forms.Label();
			this.pnlParagraph = new System.Windows.Forms.Panel();
			this.rtcParagraph = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			this.pnlBuffer = new System.Windows.Forms.Panel();
			this.pnlSimpleDetail.SuspendLayout();
			this.pnlRadioSimpleDetail.SuspendLayout();
			this.pnlLeftBuffer1.SuspendLayout();
			this.pnlPOAndSubContract.SuspendLayout();
			this.pnlRadioPOandSub.SuspendLayout();
			this.pnlLeftBuffer2.SuspendLayout();
			this.pnlInvoice.SuspendLayout();
			this.pnlLeftBuffer3.SuspendLayout();
			this.pnlParagraph.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlSimpleDetail
			// 
			this.pnlSimpleDetail.Controls.Add(this.rtcSimpleDetailText);
			this.pnlSimpleDetail.Controls.Add(this.pnlRadioSimpleDetail);
			this.pnlSimpleDetail.Controls.Add(this.lblSimpleDetailTitle);
			this.pnlSimpleDetail.Controls.Add(this.pnlLeftBuffer1);
			this.pnlSimpleDetail.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSimpleDetail.Location = new System.Drawing.Point(0, 120);
			this.pnlSimpleDetail.Name = "pnlSimpleDetail";
			this.pnlSimpleDetail.Size = new System.Drawing.Size(504, 160);
			this.pnlSimpleDetail.TabIndex = 1;
			// 
			// rtcSimpleDetailText
			// 
			this.rtcSimpleDetailText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcSimpleDetailText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtcSimpleDetailText.Location = new System.Drawing.Point(48, 24);
			this.rtcSimpleDetailText.Name = "rtcSimpleDetailText";
			this.rtcSimpleDetailText.ProvideContextMenu = false;
			this.rtcSimpleDetailText.ReadOnly = true;
			this.rtcSimpleDetailText.Size = new System.Drawing.Size(456, 80);
			this.rtcSimpleDetailText.TabIndex = 3;
			this.rtcSimpleDetailText.TabStop = false;
			this.rtcSimpleDetailText.Text = "";
			// 
			// pnlRadioSimpleDetail
			// 
			this.pnlRadioSimpleDetail.Controls.Add(this.rbDetail);
			this.pnlRadioSimpleDetail.Controls.Add(this.rbSimple);
			this.pnlRadioSimpleDetail.Controls.Add(this.pnlSubLeftBuf1);
			this.pnlRadioSimpleDetail.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlRadioSimpleDetail.Location = new System.Drawing.Point(48, 104);
			this.pnlRadioSimpleDetail.Name = "pnlRadioSimpleDetail";
			this.pnlRadioSimpleDetail.Size = new System.Drawing.Size(456, 56);
			this.pnlRadioSimpleDetail.TabIndex = 2;
			// 
			// rbDetail
			// 
			this.rbDetail.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbDetail.Location = new System.Drawing.Point(32, 18);
			this.rbDetail.Name = "rbDetail";
			this.rbDetail.Size = new System.Drawing.Size(424, 18);
			this.rbDetail.TabIndex = 2;
			this.rbDetail.CheckedChanged += new System.EventHandler(this.OnSimpleDetailCheckChanged);
			// 
			// rbSimple
			// 
			this.rbSimple.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbSimple.Location = new System.Drawing.Point(32, 0);
			this.rbSimple.Name = "rbSimple";
			this.rbSimple.Size = new System.Drawing.Size(424, 18);
			this.rbSimple.TabIndex = 2;
			this.rbSimple.CheckedChanged += new System.EventHandler(this.OnSimpleDetailCheckChanged);

			// 
			// pnlSubLeftBuf1
			// 
			this.pnlSubLeftBuf1.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlSubLeftBuf1.Location = new System.Drawing.Point(0, 0);
			this.pnlSubLeftBuf1.Name = "pnlSubLeftBuf1";
			this.pnlSubLeftBuf1.Size = new System.Drawing.Size(32, 56);
			this.pnlSubLeftBuf1.TabIndex = 1;
			// 
			// lblSimpleDetailTitle
			// 
			this.lblSimpleDetailTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblSimpleDetailTitle.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblSimpleDetailTitle.Location = new System.Drawing.Point(48, 0);
			this.lblSimpleDetailTitle.Name = "lblSimpleDetailTitle";
			this.lblSimpleDetailTitle.Size = new System.Drawing.Size(456, 24);
			this.lblSimpleDetailTitle.TabIndex = 1;
			this.lblSimpleDetailTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlLeftBuffer1
			// 
			this.pnlLeftBuffer1.Controls.Add(this.lblNo1);
			this.pnlLeftBuffer1.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeftBuffer1.Location = new System.Drawing.Point(0, 0);
			this.pnlLeftBuffer1.Name = "pnlLeftBuffer1";
			this.pnlLeftBuffer1.Size = new System.Drawing.Size(48, 160);
			this.pnlLeftBuffer1.TabIndex = 0;
			// 
			// lblNo1
			// 
			this.lblNo1.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNo1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNo1.Location = new System.Drawing.Point(0, 0);
			this.lblNo1.Name = "lblNo1";
			this.lblNo1.Size = new System.Drawing.Size(48, 24);
			this.lblNo1.TabIndex = 0;
			this.lblNo1.Text = "2.";
			this.lblNo1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlPOAndSubContract
			// 
			this.pnlPOAndSubContract.Controls.Add(this.rtcPOandSubText);
			this.pnlPOAndSubContract.Controls.Add(this.pnlRadioPOandSub);
			this.pnlPOAndSubContract.Controls.Add(this.lblPOandSubTitle);
			this.pnlPOAndSubContract.Controls.Add(this.pnlLeftBuffer2);
			this.pnlPOAndSubContract.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlPOAndSubContract.Location = new System.Drawing.Point(0, 0);
			this.pnlPOAndSubContract.Name = "pnlPOAndSubContract";
			this.pnlPOAndSubContract.Size = new System.Drawing.Size(504, 120);
			this.pnlPOAndSubContract.TabIndex = 0;
			// 
			// rtcPOandSubText
			// 
			this.rtcPOandSubText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcPOandSubText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtcPOandSubText.Location = new System.Drawing.Point(48, 23);
			this.rtcPOandSubText.Name = "rtcPOandSubText";
			this.rtcPOandSubText.ProvideContextMenu = false;
			this.rtcPOandSubText.ReadOnly = true;
			this.rtcPOandSubText.Size = new System.Drawing.Size(456, 41);
			this.rtcPOandSubText.TabIndex = 3;
			this.rtcPOandSubText.TabStop = false;
			this.rtcPOandSubText.Text = "";
			// 
			// pnlRadioPOandSub
			// 
			this.pnlRadioPOandSub.Controls.Add(this.rbNo);
			this.pnlRadioPOandSub.Controls.Add(this.rbYes);
			this.pnlRadioPOandSub.Controls.Add(this.pnlSubLeftBuf2);
			this.pnlRadioPOandSub.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlRadioPOandSub.Location = new System.Drawing.Point(48, 64);
			this.pnlRadioPOandSub.Name = "pnlRadioPOandSub";
			this.pnlRadioPOandSub.Size = new System.Drawing.Size(456, 56);
			this.pnlRadioPOandSub.TabIndex = 2;
			// 
			// rbNo
			// 
			this.rbNo.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbNo.Location = new System.Drawing.Point(32, 18);
			this.rbNo.Name = "rbNo";
			this.rbNo.Size = new System.Drawing.Size(424, 18);
			this.rbNo.TabIndex = 2;
			this.rbNo.CheckedChanged += new System.EventHandler(this.OnYesNoCheckChanged);
			// 
			// rbYes
			// 
			this.rbYes.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbYes.Location = new System.Drawing.Point(32, 0);
			this.rbYes.Name = "rbYes";
			this.rbYes.Size = new System.Drawing.Size(424, 18);
			this.rbYes.TabIndex = 1;
			this.rbYes.CheckedChanged += new System.EventHandler(this.OnYesNoCheckChanged);
			// 
			// pnlSubLeftBuf2
			// 
			this.pnlSubLeftBuf2.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlSubLeftBuf2.Location = new System.Drawing.Point(0, 0);
			this.pnlSubLeftBuf2.Name = "pnlSubLeftBuf2";
			this.pnlSubLeftBuf2.Size = new System.Drawing.Size(32, 56);
			this.pnlSubLeftBuf2.TabIndex = 0;
			// 
			// lblPOandSubTitle
			// 
			this.lblPOandSubTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblPOandSubTitle.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPOandSubTitle.Location = new System.Drawing.Point(48, 0);
			this.lblPOandSubTitle.Name = "lblPOandSubTitle";
			this.lblPOandSubTitle.Size = new System.Drawing.Size(456, 23);
			this.lblPOandSubTitle.TabIndex = 1;
			this.lblPOandSubTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlLeftBuffer2
			// 
			this.pnlLeftBuffer2.Controls.Add(this.lblNo2);
			this.pnlLeftBuffer2.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeftBuffer2.Location = new System.Drawing.Point(0, 0);
			this.pnlLeftBuffer2.Name = "pnlLeftBuffer2";
			this.pnlLeftBuffer2.Size = new System.Drawing.Size(48, 120);
			this.pnlLeftBuffer2.TabIndex = 0;
			// 
			// lblNo2
			// 
			this.lblNo2.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNo2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNo2.Location = new System.Drawing.Point(0, 0);
			this.lblNo2.Name = "lblNo2";
			this.lblNo2.Size = new System.Drawing.Size(48, 23);
			this.lblNo2.TabIndex = 0;
			this.lblNo2.Text = "1.";
			this.lblNo2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlInvoice
			// 
			this.pnlInvoice.Controls.Add(this.rtcOpenInvoiceText);
			this.pnlInvoice.Controls.Add(this.lblOpenInvoiceTitle);
			this.pnlInvoice.Controls.Add(this.pnlLeftBuffer3);
			this.pnlInvoice.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlInvoice.Location = new System.Drawing.Point(0, 280);
			this.pnlInvoice.Name = "pnlInvoice";
			this.pnlInvoice.Size = new System.Drawing.Size(504, 72);
			this.pnlInvoice.TabIndex = 2;
			// 
			// rtcOpenInvoiceText
			// 
			this.rtcOpenInvoiceText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcOpenInvoiceText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtcOpenInvoiceText.Location = new System.Drawing.Point(48, 23);
			this.rtcOpenInvoiceText.Name = "rtcOpenInvoiceText";
			this.rtcOpenInvoiceText.ProvideContextMenu = false;
			this.rtcOpenInvoiceText.ReadOnly = true;
			this.rtcOpenInvoiceText.Size = new System.Drawing.Size(456, 49);
			this.rtcOpenInvoiceText.TabIndex = 2;
			this.rtcOpenInvoiceText.TabStop = false;
			this.rtcOpenInvoiceText.Text = "";
			// 
			// lblOpenInvoiceTitle
			// 
			this.lblOpenInvoiceTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblOpenInvoiceTitle.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOpenInvoiceTitle.Location = new System.Drawing.Point(48, 0);
			this.lblOpenInvoiceTitle.Name = "lblOpenInvoiceTitle";
			this.lblOpenInvoiceTitle.Size = new System.Drawing.Size(456, 23);
			this.lblOpenInvoiceTitle.TabIndex = 0;
			this.lblOpenInvoiceTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlLeftBuffer3
			// 
			this.pnlLeftBuffer3.Controls.Add(this.lblNo3);
			this.pnlLeftBuffer3.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeftBuffer3.Location = new System.Drawing.Point(0, 0);
			this.pnlLeftBuffer3.Name = "pnlLeftBuffer3";
			this.pnlLeftBuffer3.Size = new System.Drawing.Size(48, 72);
			this.pnlLeftBuffer3.TabIndex = 0;
			// 
			// lblNo3
			// 
			this.lblNo3.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNo3.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNo3.Location = new System.Drawing.Point(0, 0);
			this.lblNo3.Name = "lblNo3";
			this.lblNo3.Size = new System.Drawing.Size(48, 23);
			this.lblNo3.TabIndex = 0;
			this.lblNo3.Text = "3.";
			this.lblNo3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlParagraph
			// 
			this.pnlParagraph.Controls.Add(this.rtcParagraph);
			this.pnlParagraph.Controls.Add(this.pnlBuffer);
			this.pnlParagraph.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlParagraph.Location = new System.Drawing.Point(0, 352);
			this.pnlParagraph.Name = "pnlParagraph";
			this.pnlParagraph.Size = new System.Drawing.Size(504, 72);
			this.pnlParagraph.TabIndex = 3;
			// 
			// rtcParagraph
			// 
			this.rtcParagraph.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcParagraph.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtcParagraph.Location = new System.Drawing.Point(0, 16);
			this.rtcParagraph.Name = "rtcParagraph";
			this.rtcParagraph.ProvideContextMenu = false;
			this.rtcParagraph.ReadOnly = true;
			this.rtcParagraph.Size = new System.Drawing.Size(504, 56);
			this.rtcParagraph.TabIndex = 0;
			this.rtcParagraph.TabStop = false;
			this.rtcParagraph.Text = "";
			// 
			// pnlBuffer
			// 
			this.pnlBuffer.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlBuffer.Location = new System.Drawing.Point(0, 0);
			this.pnlBuffer.Name = "pnlBuffer";
			this.pnlBuffer.Size = new System.Drawing.Size(504, 16);
			this.pnlBuffer.TabIndex = 1;
			// 
			// APBegBalPage
			// 
			this.Controls.Add(this.pnlParagraph);
			this.Controls.Add(this.pnlInvoice);
			this.Controls.Add(this.pnlSimpleDetail);
			this.Controls.Add(this.pnlPOAndSubContract);
            this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "APBegBalPage";
			this.Size = new System.Drawing.Size(504, 432);
			this.pnlSimpleDetail.ResumeLayout(false);
			this.pnlRadioSimpleDetail.ResumeLayout(false);
			this.pnlLeftBuffer1.ResumeLayout(false);
			this.pnlPOAndSubContract.ResumeLayout(false);
			this.pnlRadioPOandSub.ResumeLayout(false);
			this.pnlLeftBuffer2.ResumeLayout(false);
			this.pnlInvoice.ResumeLayout(false);
			this.pnlLeftBuffer3.ResumeLayout(false);
			this.pnlParagraph.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion Form Designer-Generated Code


		private void InitializeControlText()
		{
			// Access the Page content/text resource
			TextService ts = _wSet.GetValue("TextService") as TextService;
			// Without a TextService, every caption stays empty and Description is unchanged.
			if (ts != null)
			{
				// Initialize RichTextBox text
				rtcParagraph.Rtf = ts.GetText("//APPages//Overview//ParaText");
				lblSimpleDetailTitle.Text = ts.GetText("//APPages//Overview//Set1//Title");
				rtcSimpleDetailText.Rtf = ts.GetText("//APPages//Overview//Set1//Text");
				rbSimple.Text = ts.GetText("//APPages//Overview//Set1//SimpleRadioText");
				rbDetail.Text = ts.GetText("//APPages//Overview//Set1//DetailRadioText");
				lblPOandSubTitle.Text = ts.GetText("//APPages//Overview//Set2//Title");
				rtcPOandSubText.Rtf = ts.GetText("//APPages//Overview//Set2//Text");
				rbYes.Text = ts.GetText("//APPages//Overview//Set2//YesRadioText");
				rbNo.Text = ts.GetText("//APPages//Overview//Set2//NoRadioText");
				lblOpenInvoiceTitle.Text = ts.GetText("//APPages//Overview//Set3//Title");
				rtcOpenInvoiceText.Rtf = ts.GetText("//APPages//Overview//Set3//Text");

				// Access the text values for the Page
				Description = ts.GetText("//APPages//Overview//PageDescription");
			}
		}


		/// <summary>
		/// Initializes the display controls for the page
		/// </summary>
		private void InitializeControls()
		{
			// Enable/Disable controls
			bool jcInstalled = false;
			// A missing JCInstalled counts as false; a present value must be a boolean or the cast
			// throws.
			if (_wSet.Contains("JCInstalled"))
			{
                jcInstalled = (bool)_wSet.GetValue("JCInstalled");
			}
			pnlInvoice.Visible = jcInstalled;
			pnlPOAndSubContract.Visible = jcInstalled;

			// Display data
			rbSimple.Checked = !(rbDetail.Checked = SharedStaticHelpers.GetConfigurationBoolean(_wSet, "BBSetup\\APPageSelection", "DetailPageSelected"));

			// Without JC the yes/no pair is never set, so rbYes stays unchecked and
			// EnterPOandSubcontract is recorded as false.
			if (jcInstalled)
			{
				rbNo.Checked = !(rbYes.Checked = SharedStaticHelpers.GetConfigurationBoolean(_wSet, "BBSetup\\APPageSelection", "EnterPOandSubcontract"));
			}
		}

		private void UpdateUI()
		{
			// Working-set keys are plain names, while SaveConfiguration uses the same names under
			// BBSetup\APPageSelection.
			_wSet.SetValue("DetailPageSelected", rbDetail.Checked);
			_wSet.SetValue("EnterPOandSubcontract", rbYes.Checked);

			if (UpdateElementStatus != null) UpdateElementStatus();
		}

		private void SaveConfiguration()
		{
			// Same section and keys InitializeControls reads, so the choices survive to the next
			// session.
			SharedStaticHelpers.SetConfigurationBoolean(_wSet, "BBSetup\\APPageSelection", "DetailPageSelected", rbDetail.Checked);
			SharedStaticHelpers.SetConfigurationBoolean(_wSet, "BBSetup\\APPageSelection", "EnterPOandSubcontract", rbYes.Checked);
		}

		/// <summary>
		/// Switching a pair fires this once for the button that clears and once for the one that
		/// sets; both runs write the same final values.
		/// </summary>
		private void OnSimpleDetailCheckChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

		private void OnYesNoCheckChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

	}
}
