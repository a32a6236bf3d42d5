/*
 * A wizard page that shows the last invoice number from the AR settings and, when the draw setting
 * allows it, lets the user edit the last draw number. On first activation it binds controls to the
 * "ARSettings" table in the working set. It then loads localized text and hides the draw panel
 * when the draw setting is 3. The draw box is checked for digits as focus leaves it and padded
 * with zeros to five characters. On leaving the page outside preview mode, the edited draw number
 * is copied into the settings row and the table is persisted, and a non-digit entry keeps the user
 * on the page.
 */
#pragma warning disable 1591
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

using Sage.AOF;
using Sage.Windows.Forms.AOF.MINOVIO;
using Sage.Windows.Forms.AOF;
using Sage.Business.ELNETIA;
using Sage.Windows.Forms.ELNETIA.Shared;
using Sage.Data.ELNETIA;

#endregion using

namespace Sage.Windows.Forms.ELNETIA.BegBal.SetupWizard.WizardPages
{

	/// <summary>
	/// Wizard page for the last invoice and draw numbers.
	/// </summary>
	public class AREntrySettingsPage : UIElementsBase
	{
		#region private data members and controls

		private System.ComponentModel.Container components;
		private System.Windows.Forms.Panel pnlInvoiceNumber;
		private System.Windows.Forms.Panel pnlDrawNumber;
		private System.Windows.Forms.TextBox txtInvoiceNumber;
		private System.Windows.Forms.TextBox txtDrawNumber;
		private System.Windows.Forms.Label lblInvoiceNumber;
		private System.Windows.Forms.Label lblDrawNumber;
		private System.Windows.Forms.Panel pnlBuffer;
		private Sage.Windows.Forms.AOF.AgentControlExtender InvoiceNumberAgentControlExtender;
		private Sage.Windows.Forms.AOF.AgentControlExtender DrawNumberAgentControlExtender;
		private Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent InvoiceNumberControlInitializationAgent;
		private Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent DrawNumberControlInitializationAgent;
		private System.Windows.Forms.Panel pnlText;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.Panel pnlTextBuffer;

		private Sage.AOF.WorkingSet		_wSet;
		/// <summary>
		/// True when the settings row has SDRWNUM equal to 3. It picks the "without draw" texts and
		/// hides the draw panel. It stays false when nothing is bound, as in preview mode.
		/// </summary>
		private bool _bEntered;

		#endregion private data members and controls

		#region Constructors

		private AREntrySettingsPage()
		{
			// This empty constructor prevents default creation of an instance of this type

			InitializeComponent();
		}

		public AREntrySettingsPage(object workingSet):base(workingSet)
		{
			// The working set is captured before the controls are built, because later steps read
			// PreviewMode, TextService and ARData from it.
			_wSet			= WorkingSetReference();

			InitializeComponent();
		}

		#endregion Constructors

		#region Overrides

		/// <summary>
		/// Called to activate the UI element, typically as a result of navigating here from preceding UI elements.
		/// </summary>
		/// <returns>True if activation succeeds.</returns>
		public override bool OnElementActivate()
		{
			return base.OnElementActivate();
		}

		/// <summary>
		/// Called to deactivate the UI element, typically as a result of navigating onto another UI element
		/// or completing without cancellation or error.
		/// </summary>
		/// <param name="eDirection">The direction of navigation possible values are Stay, Back, Next or Complete</param>
		/// <returns>True if deactivation succeeds.</returns>
		public override bool OnElementDeactivate(ElementDeactivationDirection eDirection)
		{
			// save controldata to the settings tables - trigger save
			if(!(bool)_wSet.GetValue("PreviewMode"))
				if(!SaveData())
					return false;

			// Reached only in preview mode or after SaveData succeeded, so a failed save stops
			// navigation before the base class runs.
			return base.OnElementDeactivate(eDirection);
		}

		/// <summary>
		/// Called prior to activating this object the first time, since object instantiation .
		/// It is possible that this page will be completed and reactivated multiple times
		/// and object is instantiated once. Between instantiation and this page being
		/// complete(Next button), multiple Back button navigations can take place.
		/// This method is called before OnOneTimeInitialization.
		/// </summary>
		/// <returns>True is successful.</returns>
		public override bool OnOneTimePreActivate()
		{
			// Order matters: InitializeControlText binds the data and sets _bEntered, which
			// InitializeControlDisplay then reads to show or hide the draw panel.
			InitializeControlText();
			InitializeControlDisplay();
			return base.OnOneTimePreActivate ();
		}

		/// <summary>
		/// Called once at the time of object instantiation typically after UIElement.OnOneTimePreActivate(). This method
		/// can be overidden to perfrom initialization specific to the derived wizard's business model. The resolution
		/// service uses this method to initialize the default context menu.
		/// </summary>
		/// <returns>True is successful.</returns>
		public override bool OnOneTimeInitialization ()
		{
			return base.OnOneTimeInitialization ();
		}

		protected override void Dispose( bool disposing )
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion Overrides

		#region Private Methods

		private void InitializeControlText()
		{
			// In preview mode nothing is bound, so the "with draw" texts are used and the draw
			// panel stays visible.
			if(!(bool)_wSet.GetValue("PreviewMode"))
				BindControls();

			TextService textService = _wSet.GetValue("TextService") as TextService;
			if(textService != null)
			{
				Description = _bEntered ? textService.GetText("//ARPages//EntrySettingsPage//PageDescriptionwithoutDraw") : textService.GetText("//ARPages//EntrySettingsPage//PageDescriptionwithDraw");
				lblText.Text = _bEntered ? textService.GetText("//ARPages//EntrySettingsPage//ParaWithoutDraw") : textService.GetText("//ARPages//EntrySettingsPage//ParaWithDraw");
				lblInvoiceNumber.Text = textService.GetText("//ARPages//EntrySettingsPage//LastInvoiceNumberText");
				lblDrawNumber.Text = textService.GetText("//ARPages//EntrySettingsPage//LastDrawNumberText");
			}
		}
		private void InitializeControlDisplay()
		{
			pnlDrawNumber.Visible = !_bEntered;
		}

		
		// Bind the controls to the relevant data tables in the workingset
		private void BindControls()
		{
			// If no table comes back, no control is bound and _bEntered keeps its value.
			DataTable dataTable = SharedDataHelpers.RetrieveDataTable(_wSet,"ARData","AR_Entity_Commands:GetARSettings", "ARSettings");
			// Bind the AgentInvoiceNumberControlExtender 
			if(dataTable != null)
			{
				if(InvoiceNumberAgentControlExtender != null)
				{
					InvoiceNumberAgentControlExtender.UseDataTable(dataTable);
					if(InvoiceNumberControlInitializationAgent != null )
					{
						// The container and extender are stored under the key names the agent
						// holds ("ControlContainer" and "ControlExtender"), then the working set
						// is passed to Activate.
						_wSet.SetValue (InvoiceNumberControlInitializationAgent.ControlContainer, this.Controls);
						_wSet.SetValue (InvoiceNumberControlInitializationAgent.ControlExtender, InvoiceNumberAgentControlExtender);
						InvoiceNumberControlInitializationAgent.Activate(_wSet);	
					}
				}

				// Only the invoice box is bound through an extender. The draw box is filled by
				// hand from row 0's SLSTINN as a uint, so 42 shows as "00042".
				this.txtDrawNumber.Text = MaskedDrawNumber(((uint)dataTable.Rows[0]["SLSTINN"]).ToString());
				this._bEntered = ((short)dataTable.Rows[0]["SDRWNUM"] == 3) ? true : false;
			}
		}

		// Perform any validation & save data to data source
		private bool SaveData()
		{
			// Copy the user edited draw number into the AR settings data
			if(pnlDrawNumber.Visible)
			{
				// ValidateDrawNumber has already shown its message, so focus goes back to the box
				// and false blocks navigation.
				if(!ValidateDrawNumber())
				{
					txtDrawNumber.Focus();
					return false;
				}

				DataSet dSet = SharedDataHelpers.RetrieveDataSet(_wSet,"ARData");
				if(dSet != null && dSet.Tables.Contains("ARSettings"))
				{
					DataTable dtbl = dSet.Tables["ARSettings"];
					// The digits are parsed back into row 0 and the DataSet is stored again under
					// "ARData" before the table is persisted.
					dtbl.Rows[0]["SLSTINN"] = uint.Parse(txtDrawNumber.Text);
					_wSet.SetValue("ARData",dSet);
				}
			}

			// Persist the AR settings
			SharedDataHelpers.PersistDataTable(_wSet,"ARData","AR_Entity_Commands:UpdateARSettings", "ARSettings");

			// Persisting happens whether or not the draw panel is visible, so the settings table
			// is saved in both cases.
			return true;
		}

		private string MaskedDrawNumber(string sValue)
		{
            string sFormattedValue = "";

            // Leading zeros are added until the length reaches five, so "7" becomes "00007". Input
            // of five or more characters is returned unchanged.
            for (int nIndex = sValue.Length; nIndex < 5; nIndex++)  // 5 is the max length accepted by the field
                sFormattedValue += "0";

            sFormattedValue += sValue;

			return sFormattedValue;
		}

		private string UnMaskedDrawNumber()
		{
			return null;
		}

		private bool ValidateDrawNumber()
		{
			// Char.IsNumber accepts any Unicode numeric character, not just 0 to 9. Empty text
			// passes with no message.
			for(int nIndex = 0; nIndex < txtDrawNumber.Text.Length; nIndex++)
			{
				if(!Char.IsNumber(txtDrawNumber.Text, nIndex))
				{
					MessageBox.Show ("Invalid characters were entered. This entry must be a number");
					return false;
				}
			}

			return true;
		}


		#endregion Private Methods

		#region Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pnlInvoiceNumber = new System.Windows.Forms.Panel();
            this.lblInvoiceNumber = new System.Windows.Forms.Label();
            this.txtInvoiceNumber = new System.Windows.Forms.TextBox();
            this.pnlDrawNumber = new System.Windows.Forms.Panel();
            this.lblDrawNumber = new System.Windows.Forms.Label();
            this.txtDrawNumber = new System.Windows.Forms.TextBox();
            this.pnlBuffer = new System.Windows.Forms.Panel();
            this.InvoiceNumberAgentControlExtender = new Sage.Windows.Forms.AOF.AgentControlExtender();
            this.pnlText = new System.Windows.Forms.Panel();
            this.lblText = new System.Windows.Forms.Label();
            this.pnlTextBuffer = new System.Windows.Forms.Panel();
            this.DrawNumberAgentControlExtender = new Sage.Windows.Forms.AOF.AgentControlExtender();
            this.InvoiceNumberControlInitializationAgent = new Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent();
            this.DrawNumberControlInitializationAgent = new Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent();
            this.pnlInvoiceNumber.SuspendLayout();
            this.pnlDrawNumber.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceNumberAgentControlExtender)).BeginInit();
            this.pnlText.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DrawNumberAgentControlExtender)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlInvoiceNumber
            // 
            this.pnlInvoiceNumber.Controls.Add(this.lblInvoiceNumber);
            this.pnlInvoiceNumber.Controls.Add(this.txtInvoiceNumber);
            this.pnlInvoiceNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlInvoiceNumber.Location = new System.Drawing.Point(0, 64);
            this.pnlInvoiceNumber.Name = "pnlInvoiceNumber";
            this.pnlInvoiceNumber.Size = new System.Drawing.Size(480, 32);
            this.pnlInvoiceNumber.TabIndex = 0;
            // 
            // lblInvoiceNumber
            // 
            this.lblInvoiceNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblInvoiceNumber.Location = new System.Drawing.Point(0, 0);
            this.lblInvoiceNumber.Name = "lblInvoiceNumber";
            this.lblInvoiceNumber.Size = new System.Drawing.Size(152, 32);
            this.lblInvoiceNumber.TabIndex = 0;
            this.lblInvoiceNumber.Text = "2";
            // 
            // txtInvoiceNumber
            // 
            this.txtInvoiceNumber.AccessibleDescription = "";
            this.txtInvoiceNumber.AccessibleName = "";
            this.txtInvoiceNumber.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.txtInvoiceNumber.Location = new System.Drawing.Point(168, 0);
            this.txtInvoiceNumber.MaxLength = 15;
            this.txtInvoiceNumber.Name = "txtInvoiceNumber";
            this.txtInvoiceNumber.Size = new System.Drawing.Size(144, 20);
            this.txtInvoiceNumber.TabIndex = 1;
            this.txtInvoiceNumber.Text = "";
            this.txtInvoiceNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // pnlDrawNumber
            // 
            this.pnlDrawNumber.Controls.Add(this.lblDrawNumber);
            this.pnlDrawNumber.Controls.Add(this.txtDrawNumber);
            this.pnlDrawNumber.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDrawNumber.Location = new System.Drawing.Point(0, 112);
            this.pnlDrawNumber.Name = "pnlDrawNumber";
            this.pnlDrawNumber.Size = new System.Drawing.Size(480, 32);
            this.pnlDrawNumber.TabIndex = 1;
            // 
            // lblDrawNumber
            // 
            this.lblDrawNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDrawNumber.Location = new System.Drawing.Point(0, 0);
            this.lblDrawNumber.Name = "lblDrawNumber";
            this.lblDrawNumber.Size = new System.Drawing.Size(152, 32);
            this.lblDrawNumber.TabIndex = 0;
            this.lblDrawNumber.Text = "3";
            // 
            // txtDrawNumber
            // 
            this.txtDrawNumber.AccessibleRole = System.Windows.Forms.AccessibleRole.Text;
            this.txtDrawNumber.Location = new System.Drawing.Point(168, 0);
            this.txtDrawNumber.MaxLength = 5;
            this.txtDrawNumber.Name = "txtDrawNumber";
            this.txtDrawNumber.Size = new System.Drawing.Size(144, 20);
            this.txtDrawNumber.TabIndex = 1;
            this.txtDrawNumber.Text = "";
            this.txtDrawNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtDrawNumber.WordWrap = false;
            this.txtDrawNumber.Validating += new System.ComponentModel.CancelEventHandler(this.OnDrawNumberValidating);
            this.txtDrawNumber.Validated += new System.EventHandler(this.OnDrawNumberValidated);
            // 
            // pnlBuffer
            // 
            this.pnlBuffer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlBuffer.Location = new System.Drawing.Point(0, 96);
            this.pnlBuffer.Name = "pnlBuffer";
            this.pnlBuffer.Size = new System.Drawing.Size(480, 16);
            this.pnlBuffer.TabIndex = 1;
            // 
            // InvoiceNumberAgentControlExtender
            // 
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.pnlInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.pnlInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.pnlInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.pnlInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.pnlInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.pnlInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.pnlInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.pnlInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.lblInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.lblInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.lblInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.lblInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.lblInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.lblInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.lblInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.lblInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.txtInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.txtInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.txtInvoiceNumber, "SLSTINV");
            this.DrawNumberAgentControlExtender.SetMappingName(this.txtInvoiceNumber, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.txtInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.txtInvoiceNumber, "ARM_MASTER_AR_SETTINGS");
            this.DrawNumberAgentControlExtender.SetTableName(this.txtInvoiceNumber, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.txtInvoiceNumber, "ARSettings");
            this.DrawNumberAgentControlExtender.SetColumnName(this.pnlDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.pnlDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.pnlDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.pnlDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.pnlDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.pnlDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.pnlDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.pnlDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.lblDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.lblDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.lblDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.lblDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.lblDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.lblDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.lblDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.lblDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.txtDrawNumber, null);
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.txtDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.txtDrawNumber, "SLSTINN");
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.txtDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.txtDrawNumber, "ARM_MASTER_AR_SETTINGS");
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.txtDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.txtDrawNumber, "ARSettings");
            this.InvoiceNumberAgentControlExtender.SetTableName(this.txtDrawNumber, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.pnlBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.pnlBuffer, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.pnlBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.pnlBuffer, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.pnlBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.pnlBuffer, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.pnlBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.pnlBuffer, null);
            // 
            // pnlText
            // 
            this.pnlText.Controls.Add(this.lblText);
            this.pnlText.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlText.Location = new System.Drawing.Point(0, 0);
            this.pnlText.Name = "pnlText";
            this.pnlText.Size = new System.Drawing.Size(480, 48);
            this.pnlText.TabIndex = 3;
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.pnlText, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.pnlText, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.pnlText, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.pnlText, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.pnlText, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.pnlText, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.pnlText, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.pnlText, null);
            // 
            // lblText
            // 
            this.lblText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblText.Location = new System.Drawing.Point(0, 0);
            this.lblText.Name = "lblText";
            this.lblText.Size = new System.Drawing.Size(480, 48);
            this.lblText.TabIndex = 0;
            this.lblText.Text = "1";
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.lblText, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this.lblText, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.lblText, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.lblText, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.lblText, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.lblText, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.lblText, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.lblText, null);
            // 
            // pnlTextBuffer
            // 
            this.pnlTextBuffer.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTextBuffer.Location = new System.Drawing.Point(0, 48);
            this.pnlTextBuffer.Name = "pnlTextBuffer";
            this.pnlTextBuffer.Size = new System.Drawing.Size(480, 16);
            this.pnlTextBuffer.TabIndex = 0;
            this.DrawNumberAgentControlExtender.SetColumnName(this.pnlTextBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetColumnName(this.pnlTextBuffer, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this.pnlTextBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this.pnlTextBuffer, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this.pnlTextBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this.pnlTextBuffer, null);
            this.DrawNumberAgentControlExtender.SetTableName(this.pnlTextBuffer, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this.pnlTextBuffer, null);
            // 
            // InvoiceNumberControlInitializationAgent
            // 
            this.InvoiceNumberControlInitializationAgent.ControlContainer = "ControlContainer";
            this.InvoiceNumberControlInitializationAgent.ControlExtender = "ControlExtender";
            this.InvoiceNumberControlInitializationAgent.InstanceName = "ControlInitializationAgent";
            this.InvoiceNumberControlInitializationAgent.MetaDataConnectionType = Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent.MetaDataSource.ClientData;
            // 
            // DrawNumberControlInitializationAgent
            // 
            this.DrawNumberControlInitializationAgent.ControlContainer = "ControlContainer";
            this.DrawNumberControlInitializationAgent.ControlExtender = "ControlExtender";
            this.DrawNumberControlInitializationAgent.InstanceName = "ControlInitializationAgent";
            this.DrawNumberControlInitializationAgent.MetaDataConnectionType = Sage.Windows.Forms.AOF.MINOVIO.ControlInitializationAgent.MetaDataSource.ClientData;
            // 
            // AREntrySettingsPage
            // 
            this.InvoiceNumberAgentControlExtender.SetColumnName(this, null);
            this.DrawNumberAgentControlExtender.SetColumnName(this, null);
            this.DrawNumberAgentControlExtender.SetMappingName(this, null);
            this.InvoiceNumberAgentControlExtender.SetMappingName(this, null);
            this.DrawNumberAgentControlExtender.SetSourceTableName(this, null);
            this.InvoiceNumberAgentControlExtender.SetSourceTableName(this, null);
            this.DrawNumberAgentControlExtender.SetTableName(this, null);
            this.InvoiceNumberAgentControlExtender.SetTableName(this, null);
            this.Controls.Add(this.pnlDrawNumber);
            this.Controls.Add(this.pnlBuffer);
            this.Controls.Add(this.pnlInvoiceNumber);
            this.Controls.Add(this.pnlTextBuffer);
            this.Controls.Add(this.pnlText);
            this.Name = "AREntrySettingsPage";
            this.Size = new System.Drawing.Size(480, 144);
            this.pnlInvoiceNumber.ResumeLayout(false);
            this.pnlDrawNumber.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.InvoiceNumberAgentControlExtender)).EndInit();
            this.pnlText.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DrawNumberAgentControlExtender)).EndInit();
            this.ResumeLayout(false);

		}


		#endregion Designer generated code

		#region Event Handlers

		/// <summary>
		/// Validated fires only when Validating was not cancelled, so only text that passed the
		/// digit check gets padded.
		/// </summary>
		private void OnDrawNumberValidated(object sender, System.EventArgs e)
		{
			txtDrawNumber.Text = MaskedDrawNumber(txtDrawNumber.Text);
		}

		private void OnDrawNumberValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Setting Cancel keeps focus in the draw box until the text is digits only, and the
			// message box comes from ValidateDrawNumber.
			if(!ValidateDrawNumber())
			{
				e.Cancel = true;
			}
		}

		#endregion Event Handlers
	}
}
