/*
 * Shows a progress dialog while a ReportValidatorWorker validates a report file, then closes with
 * a result. Set ReportFile and AllowReportParameters before the form loads, because Load hands
 * both to the worker. A half-second timer animates the progress bar until the worker's completion
 * event stops it. If the worker produced a task, ValidatedReportTask holds it and DialogResult is
 * OK. Otherwise the worker's error message is shown and DialogResult is Abort.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sage.UI.AppShell
{
	/// <summary>
	/// Summary description for ReportValidationForm.
	/// </summary>
	public class ReportValidationForm : System.Windows.Forms.Form
	{
		private IAppShell _appShell;
		private string _filename;
		private ITask _reportTask;
		private bool _allowReportParameters = false;
		private System.Windows.Forms.ProgressBar _progressBar;
		private System.Windows.Forms.Label _messageLbl;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Timer _updateTimer;

		public ReportValidationForm(IAppShell appshell)
		{
			//
			// Required for Windows Form Designer support
			//
			_appShell = appshell;
			InitializeComponent();
		}

		public bool AllowReportParameters
		{
			get{return _allowReportParameters;}
			set{_allowReportParameters = value;}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReportValidationForm));
			this._progressBar = new System.Windows.Forms.ProgressBar();
			this._messageLbl = new System.Windows.Forms.Label();
			this._updateTimer = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// _progressBar
			// 
			resources.ApplyResources(this._progressBar, "_progressBar");
			this._progressBar.Maximum = 20;
			this._progressBar.Name = "_progressBar";
			// 
			// _messageLbl
			// 
			resources.ApplyResources(this._messageLbl, "_messageLbl");
			this._messageLbl.Name = "_messageLbl";
			// 
			// _updateTimer
			// 
			this._updateTimer.Interval = 500;
			this._updateTimer.Tick += new System.EventHandler(this._updateTimer_Tick);
			// 
			// ReportValidationForm
			// 
			resources.ApplyResources(this, "$this");
			this.ControlBox = false;
			this.Controls.Add(this._messageLbl);
			this.Controls.Add(this._progressBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportValidationForm";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.ReportValidationForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public ITask ValidatedReportTask
		{
			get { return _reportTask; }
		}

		public string ReportFile
		{
			set { _filename = value; }
		}


		private void ReportValidationForm_Load(object sender, System.EventArgs e)
		{
			// The worker receives the field values as they stand at Load, so setting ReportFile or
			// AllowReportParameters after this point does not affect the validation.
			ReportValidatorWorker worker = new ReportValidatorWorker(_allowReportParameters, _appShell, _filename);
			worker.ValidationCompleted += new EventHandler(ValidatorWorker_ValidationCompleted);
			worker.Exec();
			_updateTimer.Start();
		}

		private void ValidatorWorker_ValidationCompleted(object sender, EventArgs e)
		{
			// This should already be running on the main thread, since our objects
			// should be tied to the UI STA.  We'll check just to be safe.

			if (InvokeRequired)
			{
				// If the event arrives on another thread, the handler re-runs itself on the UI
				// thread and returns, so the timer, DialogResult and Close calls below run only on
				// the UI thread.
				this.Invoke(new EventHandler(ValidatorWorker_ValidationCompleted), 
					new object[]{sender, e});
				return;
			}

			_updateTimer.Stop();

			ReportValidatorWorker worker = (ReportValidatorWorker)sender;
			_reportTask = worker.ReportTask;
			if (_reportTask != null)
				DialogResult = DialogResult.OK;
			else
			{
				string caption = (string)_appShell.ApplicationInfo.GetPropertyValue("Name");
				MessageBox.Show(this, worker.ErrorMessage, caption, 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
				DialogResult = DialogResult.Abort;
			}


			Close();
		}

		private void _updateTimer_Tick(object sender, System.EventArgs e)
		{
			// Once the bar reaches Maximum it wraps to zero, so it loops as an activity indicator
			// rather than measuring real progress.
			if (_progressBar.Value == _progressBar.Maximum)
			{
				_progressBar.Value = 0;
			}
			else
				_progressBar.PerformStep();
		}

	}
}
