namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;
	using Sage.Windows.Forms.Controls.WizardComponent.Properties;

	/// <summary>
	/// Asks the host where the wizard keeps each user's last page: the folder, the file in it
	/// (by default the wizard's own status file name) and the wizard's ID within the file.
	/// </summary>
	public class InfoForStoringWizardStatusEventArgs : EventArgs
	{
		private string _sFileName = Resources.CONFIGFILENAME;

		public string WizardId { get; set; }
		public string WizardStatusStoragePath { get; set; }

		public string WizardStatusStorageFileName
		{
			get { return _sFileName; }
			set { _sFileName = value; }
		}
	}
}
