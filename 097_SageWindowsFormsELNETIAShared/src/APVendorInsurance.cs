/*
 * The caller fills the dialog one policy at a time with AddInsurance, shows it with
 * ShowCommitmentInsuranceDialog, then reads each policy back by index with GetInsuranceValues. The
 * list and the panel receive each policy together, so index 0 is the first one added. Dates cross
 * this boundary as month, day and year shorts, and inside the pickers they are a DateTime or null.
 * Just before showing, the dialog takes a snapshot of every value as one string, and IsDirty
 * compares the current values with it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Sage.Windows.Forms.ELNETIA.Shared
{
	/// <summary>
	/// The vendor insurance dialog: one APVendorInsuranceControl a policy, in the order the
	/// policies were added, with OK and Cancel. Dates travel as month, day and year (0 for none).
	/// </summary>
	public class APVendorInsurance : Form
	{
		private readonly List<APVendorInsuranceControl> _insurances = new List<APVendorInsuranceControl>();
		private readonly FlowLayoutPanel _panel = new FlowLayoutPanel();
		/// <summary>
		/// Snapshot of Values() taken just before the dialog is shown. It stays null until then,
		/// which keeps IsDirty false.
		/// </summary>
		private string _loadedValues;
		private int _file;
		private string _vendor;

		public APVendorInsurance()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(440, 420);
			_panel.SetBounds(0, 0, 440, 380);
			_panel.AutoScroll = true;
			_panel.FlowDirection = FlowDirection.TopDown;
			_panel.WrapContents = false;
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(270, 388) };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(355, 388) };
			Controls.Add(_panel);
			Controls.Add(ok);
			Controls.Add(cancel);
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>True when the policies came from a commitment: per-commitment is then not theirs to change.</summary>
		public bool DataInitiallyLoadedFromCommitment { get; set; }

		/// <summary>Whether the dialog was closed with OK.</summary>
		public bool OK { get; private set; }

		public void SetVendorInfo(int file, string vendor)
		{
			_file = file;
			_vendor = vendor;
		}

		public void AddInsurance(bool proofRequired, bool requirePerCommitment, string company, string policyNumber, bool received, short receivedMonth, short receivedDay, short receivedYear, bool overrideComplianceCheck, short effectiveMonth, short effectiveDay, short effectiveYear, short expirationMonth, short expirationDay, short expirationYear, ref double limit)
		{
			APVendorInsuranceControl insurance = new APVendorInsuranceControl();
			insurance.proofRequiredCheckBox.Checked = proofRequired;
			insurance.requirePerCommitmentCheckBox.Checked = requirePerCommitment;
			insurance.companyTextBox.Text = company;
			insurance.policyNumberTextBox.Text = policyNumber;
			insurance.receivedCheckBox.Checked = received;
			insurance.overrideCheckBox.Checked = overrideComplianceCheck;
			// A zero part means no date: ToDate gives null and the picker shows none.
			insurance.receivedDateTimePickerNullable.Value = ToDate(receivedMonth, receivedDay, receivedYear);
			insurance.effectiveDateTimePickerNullable.Value = ToDate(effectiveMonth, effectiveDay, effectiveYear);
			insurance.expirationDateTimePickerNullable.Value = ToDate(expirationMonth, expirationDay, expirationYear);
			// The limit is written in the current culture, the same culture GetInsuranceValues
			// uses to parse it back.
			insurance.limitNumericTextBox.Text = limit.ToString(CultureInfo.CurrentCulture);
			insurance.receivedCheckBox.CheckedChanged += insurance.receivedCheckBox_CheckedChanged;
			_insurances.Add(insurance);
			_panel.Controls.Add(insurance);
		}

		public void GetInsuranceValues(int index, out bool proofRequired, out bool requirePerCommitment, out string company, out string policyNumber, out bool received, out short receivedMonth, out short receivedDay, out short receivedYear, out bool overrideComplianceCheck, out short effectiveMonth, out short effectiveDay, out short effectiveYear, out short expirationMonth, out short expirationDay, out short expirationYear, ref double limit)
		{
			APVendorInsuranceControl insurance = _insurances[index];
			proofRequired = insurance.proofRequiredCheckBox.Checked;
			requirePerCommitment = insurance.requirePerCommitmentCheckBox.Checked;
			company = insurance.companyTextBox.Text;
			policyNumber = insurance.policyNumberTextBox.Text;
			received = insurance.receivedCheckBox.Checked;
			overrideComplianceCheck = insurance.overrideCheckBox.Checked;
			FromDate(insurance.receivedDateTimePickerNullable.Value, out receivedMonth, out receivedDay, out receivedYear);
			FromDate(insurance.effectiveDateTimePickerNullable.Value, out effectiveMonth, out effectiveDay, out effectiveYear);
			FromDate(insurance.expirationDateTimePickerNullable.Value, out expirationMonth, out expirationDay, out expirationYear);
			double value;
			// Text that does not parse as a number, an empty box included, comes back as a limit
			// of 0. NumberStyles.Number accepts group separators, so "1,500.00" under an en-US
			// culture gives 1500.
			limit = double.TryParse(insurance.limitNumericTextBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) ? value : 0;
		}

		/// <summary>Shows the policies modally; OK tells how it was closed.</summary>
		public void ShowCommitmentInsuranceDialog()
		{
			// This runs at each showing, so a change to DataInitiallyLoadedFromCommitment made
			// after AddInsurance still takes effect.
			foreach (APVendorInsuranceControl insurance in _insurances)
				insurance.requirePerCommitmentCheckBox.Enabled = !DataInitiallyLoadedFromCommitment;
			// The snapshot is taken before ShowDialog, so IsDirty, asked after the dialog closes,
			// compares the user's edits with the values shown. Cancel leaves the edited controls
			// as they are, so IsDirty can be true after Cancel.
			_loadedValues = Values();
			OK = ShowDialog() == DialogResult.OK;
		}

		/// <summary>Whether any value differs from what the dialog was shown with.</summary>
		public bool IsDirty()
		{
			return _loadedValues != null && _loadedValues != Values();
		}

		private string Values()
		{
			List<string> values = new List<string>();
			foreach (APVendorInsuranceControl insurance in _insurances)
			{
				// Each policy becomes one '|'-joined line of its fields in a fixed order. The
				// string is only compared with the snapshot and never split back.
				values.Add(string.Join("|", insurance.proofRequiredCheckBox.Checked, insurance.requirePerCommitmentCheckBox.Checked, insurance.companyTextBox.Text,
					insurance.policyNumberTextBox.Text, insurance.receivedCheckBox.Checked, insurance.overrideCheckBox.Checked, insurance.receivedDateTimePickerNullable.Value,
					insurance.effectiveDateTimePickerNullable.Value, insurance.expirationDateTimePickerNullable.Value, insurance.limitNumericTextBox.Text));
			}
			return string.Join("\n", values);
		}

		/// <summary>
		/// Any part equal to 0 gives null, whatever the other two are. Nonzero parts out of range,
		/// such as month 2 with day 30, make the DateTime constructor throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private static object ToDate(short month, short day, short year)
		{
			if (month == 0 || day == 0 || year == 0)
				return null;
			return new DateTime(year, month, day);
		}

		private static void FromDate(object value, out short month, out short day, out short year)
		{
			// A null picker value gives 0 for all three parts, the same no-date form that ToDate
			// reads. .Date drops any time of day.
			DateTime date = value == null ? DateTime.MinValue : ((DateTime)value).Date;
			month = value == null ? (short)0 : (short)date.Month;
			day = value == null ? (short)0 : (short)date.Day;
			year = value == null ? (short)0 : (short)date.Year;
		}
	}
}
