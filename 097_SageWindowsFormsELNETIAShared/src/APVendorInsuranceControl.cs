/*
 * Provides a Windows Forms control for a vendor's insurance record: company, policy number,
 * effective, expiration and received dates, a limit and four check boxes. InitializeComponent
 * builds it as a group box, with the check boxes in a right-anchored panel. SetReadOnly swaps each
 * date picker for a text box and locks the other inputs. The received check box handler keeps the
 * received date in step when the user toggles the box.
 */
namespace Sage.Windows.Forms.ELNETIA.Shared
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Sage.Windows.Forms.Controls;

	public class APVendorInsuranceControl : UserControl
	{
		private IContainer components;

		internal TextBox companyTextBox;

		internal TextBox policyNumberTextBox;

		internal CheckBox requirePerCommitmentCheckBox;

		internal CheckBox overrideCheckBox;

		internal CheckBox receivedCheckBox;

		internal CheckBox proofRequiredCheckBox;

		internal GroupBox insuranceGroupBox;

		private Panel panel1;

		internal DateTimePickerNullable receivedDateTimePickerNullable;

		internal DateTimePickerNullable expirationDateTimePickerNullable;

		internal DateTimePickerNullable effectiveDateTimePickerNullable;

		internal BindableNumericTextBox limitNumericTextBox;

		internal TextBox readOnlyEffectiveDate;

		internal TextBox readOnlyExpirationDate;

		internal TextBox readOnlyReceivedDate;

		public APVendorInsuranceControl()
		{
			this.InitializeComponent();
		}
		/// <summary>
		/// Each read-only date box shares its picker's Location, such as (6, 71) for the effective
		/// date, so swapping Visible replaces the picker in place. Setting AutoCheck to false stops
		/// clicks from toggling the boxes while leaving them enabled.
		/// </summary>
		public void SetReadOnly()
		{
			this.companyTextBox.ReadOnly = true;
			this.policyNumberTextBox.ReadOnly = true;
			this.requirePerCommitmentCheckBox.AutoCheck = false;
			this.overrideCheckBox.AutoCheck = false;
			this.receivedCheckBox.AutoCheck = false;
			this.proofRequiredCheckBox.AutoCheck = false;
			this.readOnlyEffectiveDate.Visible = true;
			this.effectiveDateTimePickerNullable.Visible = false;
			this.readOnlyExpirationDate.Visible = true;
			this.expirationDateTimePickerNullable.Visible = false;
			this.readOnlyReceivedDate.Visible = true;
			this.receivedDateTimePickerNullable.Visible = false;
			this.limitNumericTextBox.ReadOnly = true;
		}
		public void receivedCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Reacts only while the box has focus, so setting Checked from code leaves the date
			// untouched.
			if (this.receivedCheckBox.Focused)
			{
				if (this.receivedCheckBox.Checked)
				{
					// An existing received date is kept; only an empty one becomes the current
					// time.
					if (this.receivedDateTimePickerNullable.IsNullDate)
					{
						this.receivedDateTimePickerNullable.Value = DateTime.Now;
						this.receivedDateTimePickerNullable.Invalidate();
					}
				}
				else
				{
					// Unchecking clears the date, and Invalidate repaints so the picker shows the
					// empty state.
					this.receivedDateTimePickerNullable.Value = null;
					this.receivedDateTimePickerNullable.Invalidate();
				}
			}
		}
		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(APVendorInsuranceControl));
			this.companyTextBox = new System.Windows.Forms.TextBox();
			this.policyNumberTextBox = new System.Windows.Forms.TextBox();
			this.requirePerCommitmentCheckBox = new System.Windows.Forms.CheckBox();
			this.overrideCheckBox = new System.Windows.Forms.CheckBox();
			this.receivedCheckBox = new System.Windows.Forms.CheckBox();
			this.proofRequiredCheckBox = new System.Windows.Forms.CheckBox();
			this.insuranceGroupBox = new System.Windows.Forms.GroupBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.effectiveDateTimePickerNullable = new Sage.Windows.Forms.Controls.DateTimePickerNullable();
			this.expirationDateTimePickerNullable = new Sage.Windows.Forms.Controls.DateTimePickerNullable();
			this.readOnlyEffectiveDate = new System.Windows.Forms.TextBox();
			this.limitNumericTextBox = new Sage.Windows.Forms.Controls.BindableNumericTextBox();
			this.readOnlyExpirationDate = new System.Windows.Forms.TextBox();
			this.receivedDateTimePickerNullable = new Sage.Windows.Forms.Controls.DateTimePickerNullable();
			this.readOnlyReceivedDate = new System.Windows.Forms.TextBox();
			this.insuranceGroupBox.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// companyTextBox
			// 
			this.companyTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.companyTextBox.Location = new System.Drawing.Point(6, 19);
			this.companyTextBox.MaxLength = 30;
			this.companyTextBox.Name = "companyTextBox";
			this.companyTextBox.Size = new System.Drawing.Size(389, 20);
			this.companyTextBox.TabIndex = 0;
			// 
			// policyNumberTextBox
			// 
			this.policyNumberTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.policyNumberTextBox.Location = new System.Drawing.Point(6, 45);
			this.policyNumberTextBox.MaxLength = 25;
			this.policyNumberTextBox.Name = "policyNumberTextBox";
			this.policyNumberTextBox.Size = new System.Drawing.Size(389, 20);
			this.policyNumberTextBox.TabIndex = 1;
			// 
			// requirePerCommitmentCheckBox
			// 
			this.requirePerCommitmentCheckBox.AutoSize = true;
			this.requirePerCommitmentCheckBox.Location = new System.Drawing.Point(3, 3);
			this.requirePerCommitmentCheckBox.Name = "requirePerCommitmentCheckBox";
			this.requirePerCommitmentCheckBox.Size = new System.Drawing.Size(140, 17);
			this.requirePerCommitmentCheckBox.TabIndex = 0;
			this.requirePerCommitmentCheckBox.Text = "Require per commitment";
			this.requirePerCommitmentCheckBox.UseVisualStyleBackColor = true;
			// 
			// overrideCheckBox
			// 
			this.overrideCheckBox.AutoSize = true;
			this.overrideCheckBox.Location = new System.Drawing.Point(3, 53);
			this.overrideCheckBox.Name = "overrideCheckBox";
			this.overrideCheckBox.Size = new System.Drawing.Size(66, 17);
			this.overrideCheckBox.TabIndex = 2;
			this.overrideCheckBox.Text = "Override";
			this.overrideCheckBox.UseVisualStyleBackColor = true;
			// 
			// receivedCheckBox
			// 
			this.receivedCheckBox.AutoSize = true;
			this.receivedCheckBox.Location = new System.Drawing.Point(3, 78);
			this.receivedCheckBox.Name = "receivedCheckBox";
			this.receivedCheckBox.Size = new System.Drawing.Size(72, 17);
			this.receivedCheckBox.TabIndex = 3;
			this.receivedCheckBox.Text = "Received";
			this.receivedCheckBox.UseVisualStyleBackColor = true;
			// 
			// proofRequiredCheckBox
			// 
			this.proofRequiredCheckBox.AutoSize = true;
			this.proofRequiredCheckBox.Location = new System.Drawing.Point(3, 28);
			this.proofRequiredCheckBox.Name = "proofRequiredCheckBox";
			this.proofRequiredCheckBox.Size = new System.Drawing.Size(92, 17);
			this.proofRequiredCheckBox.TabIndex = 1;
			this.proofRequiredCheckBox.Text = "Proof required";
			this.proofRequiredCheckBox.UseVisualStyleBackColor = true;
			// 
			// insuranceGroupBox
			// 
			this.insuranceGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.insuranceGroupBox.Controls.Add(this.panel1);
			this.insuranceGroupBox.Controls.Add(this.policyNumberTextBox);
			this.insuranceGroupBox.Controls.Add(this.companyTextBox);
			this.insuranceGroupBox.Controls.Add(this.effectiveDateTimePickerNullable);
			this.insuranceGroupBox.Controls.Add(this.expirationDateTimePickerNullable);
			this.insuranceGroupBox.Controls.Add(this.readOnlyEffectiveDate);
			this.insuranceGroupBox.Controls.Add(this.limitNumericTextBox);
			this.insuranceGroupBox.Controls.Add(this.readOnlyExpirationDate);
			this.insuranceGroupBox.Controls.Add(this.receivedDateTimePickerNullable);
			this.insuranceGroupBox.Controls.Add(this.readOnlyReceivedDate);
			this.insuranceGroupBox.Location = new System.Drawing.Point(8, 3);
			this.insuranceGroupBox.Name = "insuranceGroupBox";
			this.insuranceGroupBox.Size = new System.Drawing.Size(401, 179);
			this.insuranceGroupBox.TabIndex = 10;
			this.insuranceGroupBox.TabStop = false;
			this.insuranceGroupBox.Text = "Insurance";
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.Controls.Add(this.requirePerCommitmentCheckBox);
			this.panel1.Controls.Add(this.overrideCheckBox);
			this.panel1.Controls.Add(this.proofRequiredCheckBox);
			this.panel1.Controls.Add(this.receivedCheckBox);
			this.panel1.Location = new System.Drawing.Point(239, 73);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(156, 100);
			this.panel1.TabIndex = 9;
			// 
			// effectiveDateTimePickerNullable
			// 
			this.effectiveDateTimePickerNullable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.effectiveDateTimePickerNullable.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.effectiveDateTimePickerNullable.IsNullDate = true;
			this.effectiveDateTimePickerNullable.Location = new System.Drawing.Point(6, 71);
			this.effectiveDateTimePickerNullable.Name = "effectiveDateTimePickerNullable";
			this.effectiveDateTimePickerNullable.Size = new System.Drawing.Size(200, 20);
			this.effectiveDateTimePickerNullable.TabIndex = 2;
			this.effectiveDateTimePickerNullable.Value = resources.GetObject("effectiveDateTimePickerNullable.Value");
			// 
			// expirationDateTimePickerNullable
			// 
			this.expirationDateTimePickerNullable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.expirationDateTimePickerNullable.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.expirationDateTimePickerNullable.IsNullDate = true;
			this.expirationDateTimePickerNullable.Location = new System.Drawing.Point(6, 97);
			this.expirationDateTimePickerNullable.Name = "expirationDateTimePickerNullable";
			this.expirationDateTimePickerNullable.Size = new System.Drawing.Size(200, 20);
			this.expirationDateTimePickerNullable.TabIndex = 4;
			this.expirationDateTimePickerNullable.Value = resources.GetObject("expirationDateTimePickerNullable.Value");
			// 
			// readOnlyEffectiveDate
			// 
			this.readOnlyEffectiveDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.readOnlyEffectiveDate.Location = new System.Drawing.Point(6, 71);
			this.readOnlyEffectiveDate.Name = "readOnlyEffectiveDate";
			this.readOnlyEffectiveDate.ReadOnly = true;
			this.readOnlyEffectiveDate.Size = new System.Drawing.Size(200, 20);
			this.readOnlyEffectiveDate.TabIndex = 3;
			this.readOnlyEffectiveDate.Visible = false;
			// 
			// limitNumericTextBox
			// 
			this.limitNumericTextBox.AllowDecimal = false;
			this.limitNumericTextBox.AllowGroupSeparator = false;
			this.limitNumericTextBox.AllowNegative = false;
			this.limitNumericTextBox.AllowSpace = false;
			this.limitNumericTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.limitNumericTextBox.Location = new System.Drawing.Point(6, 123);
			this.limitNumericTextBox.MaxLength = 13;
			this.limitNumericTextBox.Name = "limitNumericTextBox";
			this.limitNumericTextBox.NegativeColor = System.Drawing.Color.Red;
			this.limitNumericTextBox.PositiveColor = System.Drawing.SystemColors.WindowText;
			this.limitNumericTextBox.Size = new System.Drawing.Size(200, 20);
			this.limitNumericTextBox.TabIndex = 6;
			// 
			// readOnlyExpirationDate
			// 
			this.readOnlyExpirationDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.readOnlyExpirationDate.Location = new System.Drawing.Point(6, 97);
			this.readOnlyExpirationDate.Name = "readOnlyExpirationDate";
			this.readOnlyExpirationDate.ReadOnly = true;
			this.readOnlyExpirationDate.Size = new System.Drawing.Size(200, 20);
			this.readOnlyExpirationDate.TabIndex = 5;
			this.readOnlyExpirationDate.Visible = false;
			// 
			// receivedDateTimePickerNullable
			// 
			this.receivedDateTimePickerNullable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.receivedDateTimePickerNullable.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.receivedDateTimePickerNullable.IsNullDate = true;
			this.receivedDateTimePickerNullable.Location = new System.Drawing.Point(6, 149);
			this.receivedDateTimePickerNullable.Name = "receivedDateTimePickerNullable";
			this.receivedDateTimePickerNullable.Size = new System.Drawing.Size(200, 20);
			this.receivedDateTimePickerNullable.TabIndex = 7;
			this.receivedDateTimePickerNullable.Value = resources.GetObject("receivedDateTimePickerNullable.Value");
			// 
			// readOnlyReceivedDate
			// 
			this.readOnlyReceivedDate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
			this.readOnlyReceivedDate.Location = new System.Drawing.Point(6, 149);
			this.readOnlyReceivedDate.Name = "readOnlyReceivedDate";
			this.readOnlyReceivedDate.ReadOnly = true;
			this.readOnlyReceivedDate.Size = new System.Drawing.Size(200, 20);
			this.readOnlyReceivedDate.TabIndex = 8;
			this.readOnlyReceivedDate.Visible = false;
			// 
			// APVendorInsuranceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.insuranceGroupBox);
			this.Name = "APVendorInsuranceControl";
			this.Size = new System.Drawing.Size(415, 191);
			this.insuranceGroupBox.ResumeLayout(false);
			this.insuranceGroupBox.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
