/*
 * A fixed dialog with two radio buttons and OK and Cancel; Enter and Esc act as OK and Cancel, and
 * each button's DialogResult closes the dialog when it is shown with ShowDialog. Mode reads and
 * writes the choice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UpgradeCrystalReports
{
	/// <summary>
	/// Asks how the upgrade works: on the reports of a folder, or on the reports a company's menus and settings name.
	/// </summary>
	public class SelectModeForm : Form
	{
		public enum ModeOfOperation
		{
			ReportFolder,
			CompanyFolder
		}

		/// <summary>
		/// The report folder button starts checked, so Mode reads ReportFolder until the user
		/// changes it.
		/// </summary>
		private readonly RadioButton _reportFolder = new RadioButton { Name = "ReportFolder", Text = "Upgrade the reports in a folder", Checked = true, AutoSize = true };
		private readonly RadioButton _companyFolder = new RadioButton { Name = "CompanyFolder", Text = "Upgrade the reports of a company", AutoSize = true };

		public SelectModeForm()
		{
			Text = "Upgrade Crystal Reports";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterScreen;
			MaximizeBox = false;
			MinimizeBox = false;
			ClientSize = new Size(320, 120);
			_reportFolder.Location = new Point(12, 12);
			_companyFolder.Location = new Point(12, 40);
			Button ok = new Button { Name = "OK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(152, 84) };
			Button cancel = new Button { Name = "Cancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(236, 84) };
			Controls.AddRange(new Control[] { _reportFolder, _companyFolder, ok, cancel });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		/// <summary>
		/// Reports CompanyFolder only when that button is checked. Setting checks exactly one
		/// button: for example, ReportFolder leaves CompanyFolder unchecked and ReportFolder
		/// checked.
		/// </summary>
		public ModeOfOperation Mode
		{
			get { return _companyFolder.Checked ? ModeOfOperation.CompanyFolder : ModeOfOperation.ReportFolder; }
			set
			{
				_companyFolder.Checked = value == ModeOfOperation.CompanyFolder;
				_reportFolder.Checked = value != ModeOfOperation.CompanyFolder;
			}
		}
	}
}
