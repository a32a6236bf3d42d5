/*
 * Wizard page for accounts receivable beginning balances. It shows three numbered, read-only rich
 * text sections and lets the user choose whether progress billing is by job or by contract item.
 * On one-time initialization the page loads its text from the working set's text service, then
 * sets the radio buttons from a stored configuration flag. Each radio change writes the
 * contract-item choice into the working set. Leaving the page stores that choice in configuration
 * under "BBSetup\\ARPageSelection".
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Sage.AOF;
using Sage.Windows.Forms.Controls;
using Sage.Windows.Forms.ELNETIA.SetupCentral;
using Sage.Business.ELNETIA;

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{
	public class ARBegBalPage : UIElementsBase
	{
		private System.ComponentModel.Container components = null;

		#region Form Variables

		private System.Windows.Forms.Panel pnlRetainage;
		private Sage.Windows.Forms.Controls.RichTextBoxWithPrint rtcRetainage;
		private System.Windows.Forms.Panel pnlOpenInvoice;
		private Sage.Windows.Forms.Controls.RichTextBoxWithPrint rtcOpenInvoices;
		private System.Windows.Forms.Label lblOpenInvoiceTitle;
		private System.Windows.Forms.Panel pnlLeftBuffer1;
		private Sage.Windows.Forms.Controls.RichTextBoxWithPrint rtcProgressBilling;
		private System.Windows.Forms.RadioButton rbByCNItem;
		private System.Windows.Forms.RadioButton rbByJob;
		private System.Windows.Forms.Panel pnlSubLeftBuf2;
		private System.Windows.Forms.Label lblProgressBillingTitle;
		private System.Windows.Forms.Panel pnlLeftBuffer2;
		private System.Windows.Forms.Label lblNo2;
		private System.Windows.Forms.Label lblNo1;
		private System.Windows.Forms.Panel pnlProgressBilling;
		private System.Windows.Forms.Panel pnlrbProgressBilling;

		#endregion

		#region Member Fields

		/// <summary>
		/// Comes from the base class; if it is null, the public constructor returns without
		/// creating any controls.
		/// </summary>
		private Sage.AOF.WorkingSet _wSet;

		#endregion

		#region Class Construction and Destruction
		// Hide the default constructor.
		private ARBegBalPage()
		{
			InitializeComponent();
		}

		public ARBegBalPage(object workingSet) : base(workingSet)
		{
			_wSet = WorkingSetReference();
			if (_wSet == null) 
			{
				return;
			}
			InitializeComponent();
		}
		#endregion

			#region base class overrides
		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBegBalPage"]/method[@name="OnElementActivate"]/*' />
		public override bool OnElementActivate()
		{
			return base.OnElementActivate();						
		}

		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBegBalPage"]/method[@name="OnElementDeactivate"]/*' />
		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			// Saving comes before base deactivation, so the choice is stored whichever direction
			// the user leaves in.
			SaveConfiguration();
			return base.OnElementDeactivate(eDirection);
		}

		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBegBalPage"]/method[@name="OnOneTimePreActivate"]/*' />
		public override bool OnOneTimePreActivate()
		{
			return base.OnOneTimePreActivate();
		}

		/// <include file='CREAPIDoc.xml' path='doc/class[@name="ARBegBalPage"]/method[@name="OnOneTimeInitialization"]/*' />
		public override bool OnOneTimeInitialization()
		{
			// InitializeControls sets Checked, which raises OnProgressBillingOptionChanged, so the
			// working set also receives the stored choice at this point.
			InitializeControlText();
			InitializeControls();
			return base.OnOneTimeInitialization();
		}

		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <remarks> Dispose is called automatically by the AOF when the current wizard
		/// terminates, as opposed to the destructor, which is not deterministic and may cause
		/// a resource deadlock because the destructor is called on a finalization thread.</remarks>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null)) 
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeControlText()
		{

			// The cast to WorkingSetV1 throws if the working set is another type; the
			// as-conversion gives null for a non-TextService value, and then every text stays
			// blank.
			TextService tx = ((WorkingSetV1)_wSet).GetValue("TextService") as Sage.Business.ELNETIA.TextService;
			if (tx != null)
			{
				this.lblProgressBillingTitle.Text
					= tx.GetText("//ARPages//OverviewPage//ProgressBilling//Title");
				this.rtcProgressBilling.Rtf
					= tx.GetText("//ARPages//OverviewPage//ProgressBilling//Text");
				this.rbByJob.Text
					= tx.GetText("//ARPages//OverviewPage//ProgressBilling//ByJobText");
				this.rbByCNItem.Text
					= tx.GetText("//ARPages//OverviewPage//ProgressBilling//ByCNItemText");
				this.lblOpenInvoiceTitle.Text
					= tx.GetText("//ARPages//OverviewPage//Invoices//Title");
				rtcOpenInvoices.Rtf
					= tx.GetText("//ARPages//OverviewPage//Invoices//Text");
				rtcRetainage.Rtf
					= tx.GetText("//ARPages//OverviewPage//Retainage//Text");
				Description
					= tx.GetText("//ARPages//OverviewPage//PageDescription");
			}
		}

		private void SaveConfiguration()
		{
			// Only the contract-item flag is stored; the by-job choice is implied as its negation.
			SharedStaticHelpers.SetConfigurationBoolean(_wSet, "BBSetup\\ARPageSelection",
														"ProgressBillingByContractItem",
														this.rbByCNItem.Checked);
		}

		private void InitializeControls()
		{
			// The assignment expression yields the loaded value, so the two buttons always start
			// opposite; for example, a stored true checks rbByCNItem and unchecks rbByJob.
			this.rbByJob.Checked =
				!(this.rbByCNItem.Checked = SharedStaticHelpers.GetConfigurationBoolean(_wSet,
				   "BBSetup\\ARPageSelection",
				   "ProgressBillingByContractItem"));
		}

		private void UpdateWorkingSet()
		{
			((WorkingSetV1)_wSet).SetValue("ProgressBillingByContractItem", this.rbByCNItem.Checked);
		}

		/// <summary>
		/// All three top-level panels dock Top, and the last one added docks first, so progress
		/// billing sits at y 0, open invoices at 184 and retainage at 336.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlRetainage = new System.Windows.Forms.Panel();
			this.rtcRetainage = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			this.pnlOpenInvoice = new System.Windows.Forms.Panel();
			this.rtcOpenInvoices = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			this.lblOpenInvoiceTitle = new System.Windows.Forms.Label();
			this.pnlLeftBuffer1 = new System.Windows.Forms.Panel();
			this.lblNo2 = new System.Windows.Forms.Label();
			this.pnlProgressBilling = new System.Windows.Forms.Panel();
			this.rtcProgressBilling = new Sage.Windows.Forms.Controls.RichTextBoxWithPrint();
			this.pnlrbProgressBilling = new System.Windows.Forms.Panel();
			this.rbByCNItem = new System.Windows.Forms.RadioButton();
			this.rbByJob = new System.Windows.Forms.RadioButton();
			this.pnlSubLeftBuf2 = new System.Windows.Forms.Panel();
			this.lblProgressBillingTitle = new System.Windows.Forms.Label();
			this.pnlLeftBuffer2 = new System.Windows.Forms.Panel();
			this.lblNo1 = new System.Windows.Forms.Label();
			this.pnlRetainage.SuspendLayout();
			this.pnlOpenInvoice.SuspendLayout();
			this.pnlLeftBuffer1.SuspendLayout();
			this.pnlProgressBilling.SuspendLayout();
			this.pnlrbProgressBilling.SuspendLayout();
			this.pnlLeftBuffer2.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlRetainage
			// 
			this.pnlRetainage.Controls.Add(this.rtcRetainage);
			this.pnlRetainage.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlRetainage.Location = new System.Drawing.Point(0, 336);
			this.pnlRetainage.Name = "pnlRetainage";
			this.pnlRetainage.Size = new System.Drawing.Size(520, 72);
			this.pnlRetainage.TabIndex = 5;
			// 
			// rtcRetainage
			// 
			this.rtcRetainage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcRetainage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtcRetainage.Location = new System.Drawing.Point(0, 0);
			this.rtcRetainage.Name = "rtcRetainage";
			this.rtcRetainage.ProvideContextMenu = false;
			this.rtcRetainage.ReadOnly = true;
			this.rtcRetainage.Size = new System.Drawing.Size(520, 72);
			this.rtcRetainage.TabIndex = 2;
			this.rtcRetainage.TabStop = false;
			this.rtcRetainage.Text = "";
			// 
			// pnlOpenInvoice
			// 
			this.pnlOpenInvoice.Controls.Add(this.rtcOpenInvoices);
			this.pnlOpenInvoice.Controls.Add(this.lblOpenInvoiceTitle);
			this.pnlOpenInvoice.Controls.Add(this.pnlLeftBuffer1);
			this.pnlOpenInvoice.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlOpenInvoice.Location = new System.Drawing.Point(0, 184);
			this.pnlOpenInvoice.Name = "pnlOpenInvoice";
			this.pnlOpenInvoice.Size = new System.Drawing.Size(520, 152);
			this.pnlOpenInvoice.TabIndex = 4;
			// 
			// rtcOpenInvoices
			// 
			this.rtcOpenInvoices.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcOpenInvoices.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtcOpenInvoices.Location = new System.Drawing.Point(48, 24);
			this.rtcOpenInvoices.Name = "rtcOpenInvoices";
			this.rtcOpenInvoices.ProvideContextMenu = false;
			this.rtcOpenInvoices.ReadOnly = true;
			this.rtcOpenInvoices.Size = new System.Drawing.Size(472, 128);
			this.rtcOpenInvoices.TabIndex = 3;
			this.rtcOpenInvoices.TabStop = false;
			this.rtcOpenInvoices.Text = "";
			// 
			// lblOpenInvoiceTitle
			// 
			this.lblOpenInvoiceTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblOpenInvoiceTitle.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblOpenInvoiceTitle.Location = new System.Drawing.Point(48, 0);
			this.lblOpenInvoiceTitle.Name = "lblOpenInvoiceTitle";
			this.lblOpenInvoiceTitle.Size = new System.Drawing.Size(472, 24);
			this.lblOpenInvoiceTitle.TabIndex = 1;
			// 
			// pnlLeftBuffer1
			// 
			this.pnlLeftBuffer1.Controls.Add(this.lblNo2);
			this.pnlLeftBuffer1.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeftBuffer1.Location = new System.Drawing.Point(0, 0);
			this.pnlLeftBuffer1.Name = "pnlLeftBuffer1";
			this.pnlLeftBuffer1.Size = new System.Drawing.Size(48, 152);
			this.pnlLeftBuffer1.TabIndex = 0;
			// 
			// lblNo2
			// 
			this.lblNo2.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNo2.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNo2.Location = new System.Drawing.Point(0, 0);
			this.lblNo2.Name = "lblNo2";
			this.lblNo2.Size = new System.Drawing.Size(48, 24);
			this.lblNo2.TabIndex = 0;
			this.lblNo2.Text = "2.";
			// 
			// pnlProgressBilling
			// 
			this.pnlProgressBilling.Controls.Add(this.rtcProgressBilling);
			this.pnlProgressBilling.Controls.Add(this.pnlrbProgressBilling);
			this.pnlProgressBilling.Controls.Add(this.lblProgressBillingTitle);
			this.pnlProgressBilling.Controls.Add(this.pnlLeftBuffer2);
			this.pnlProgressBilling.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlProgressBilling.Location = new System.Drawing.Point(0, 0);
			this.pnlProgressBilling.Name = "pnlProgressBilling";
			this.pnlProgressBilling.Size = new System.Drawing.Size(520, 184);
			this.pnlProgressBilling.TabIndex = 3;
			// 
			// rtcProgressBilling
			// 
			this.rtcProgressBilling.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.rtcProgressBilling.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtcProgressBilling.Location = new System.Drawing.Point(48, 23);
			this.rtcProgressBilling.Name = "rtcProgressBilling";
			this.rtcProgressBilling.ProvideContextMenu = false;
			this.rtcProgressBilling.ReadOnly = true;
			this.rtcProgressBilling.Size = new System.Drawing.Size(472, 89);
			this.rtcProgressBilling.TabIndex = 3;
			this.rtcProgressBilling.TabStop = false;
			this.rtcProgressBilling.Text = "";
			// 
			// pnlrbProgressBilling
			// 
			this.pnlrbProgressBilling.Controls.Add(this.rbByCNItem);
			this.pnlrbProgressBilling.Controls.Add(this.rbByJob);
			this.pnlrbProgressBilling.Controls.Add(this.pnlSubLeftBuf2);
			this.pnlrbProgressBilling.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlrbProgressBilling.Location = new System.Drawing.Point(48, 112);
			this.pnlrbProgressBilling.Name = "pnlrbProgressBilling";
			this.pnlrbProgressBilling.Size = new System.Drawing.Size(472, 72);
			this.pnlrbProgressBilling.TabIndex = 2;
			// 
			// rbByCNItem
			// 
			this.rbByCNItem.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rbByCNItem.Location = new System.Drawing.Point(32, 32);
			this.rbByCNItem.Name = "rbByCNItem";
			this.rbByCNItem.Size = new System.Drawing.Size(440, 40);
			this.rbByCNItem.TabIndex = 2;
			this.rbByCNItem.CheckedChanged += new System.EventHandler(this.OnProgressBillingOptionChanged);
			// 
			// rbByJob
			// 
			this.rbByJob.Dock = System.Windows.Forms.DockStyle.Top;
			this.rbByJob.Location = new System.Drawing.Point(32, 0);
			this.rbByJob.Name = "rbByJob";
			this.rbByJob.Size = new System.Drawing.Size(440, 32);
			this.rbByJob.TabIndex = 1;
			this.rbByJob.CheckedChanged += new System.EventHandler(this.OnProgressBillingOptionChanged);
			// 
			// pnlSubLeftBuf2
			// 
			this.pnlSubLeftBuf2.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlSubLeftBuf2.Location = new System.Drawing.Point(0, 0);
			this.pnlSubLeftBuf2.Name = "pnlSubLeftBuf2";
			this.pnlSubLeftBuf2.Size = new System.Drawing.Size(32, 72);
			this.pnlSubLeftBuf2.TabIndex = 0;
			// 
			// lblProgressBillingTitle
			// 
			this.lblProgressBillingTitle.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblProgressBillingTitle.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblProgressBillingTitle.Location = new System.Drawing.Point(48, 0);
			this.lblProgressBillingTitle.Name = "lblProgressBillingTitle";
			this.lblProgressBillingTitle.Size = new System.Drawing.Size(472, 23);
			this.lblProgressBillingTitle.TabIndex = 1;
			// 
			// pnlLeftBuffer2
			// 
			this.pnlLeftBuffer2.Controls.Add(this.lblNo1);
			this.pnlLeftBuffer2.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeftBuffer2.Location = new System.Drawing.Point(0, 0);
			this.pnlLeftBuffer2.Name = "pnlLeftBuffer2";
			this.pnlLeftBuffer2.Size = new System.Drawing.Size(48, 184);
			this.pnlLeftBuffer2.TabIndex = 0;
			// 
			// lblNo1
			// 
			this.lblNo1.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblNo1.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblNo1.Location = new System.Drawing.Point(0, 0);
			this.lblNo1.Name = "lblNo1";
			this.lblNo1.Size = new System.Drawing.Size(48, 23);
			this.lblNo1.TabIndex = 0;
			this.lblNo1.Text = "1.";
			// 
			// ARBegBalPage
			// 
			this.Controls.Add(this.pnlRetainage);
			this.Controls.Add(this.pnlOpenInvoice);
			this.Controls.Add(this.pnlProgressBilling);
			this.Font = new System.Drawing.Font("Arial", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ARBegBalPage";
			this.Size = new System.Drawing.Size(520, 376);
			this.pnlRetainage.ResumeLayout(false);
			this.pnlOpenInvoice.ResumeLayout(false);
			this.pnlLeftBuffer1.ResumeLayout(false);
			this.pnlProgressBilling.ResumeLayout(false);
			this.pnlrbProgressBilling.ResumeLayout(false);
			this.pnlLeftBuffer2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region control event handlers
		/// <summary>
		/// Both radio buttons share this handler, so one click raises it twice, once for the button
		/// being unchecked and once for the button being checked; each call writes the same final
		/// value.
		/// </summary>
		private void OnProgressBillingOptionChanged(object sender, System.EventArgs e)
		{
			UpdateWorkingSet();
		}
		#endregion
	}
}
