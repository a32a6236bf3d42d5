namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;

	/// <summary>
	/// Asks the host of a wizard configured by file for the file, the wizard in it, the working
	/// set and which layout areas to show. The Show flags start as the layout currently has them.
	/// </summary>
	public class WizardInitializationEventArgs : EventArgs
	{
		public string WizardConfigurationFile { get; set; }
		public string WizardId { get; set; }
		public object WorkingSetReference { get; set; }
		public bool ShowNavigationArea { get; set; }
		public bool ShowImageArea { get; set; }
		public bool ShowButtonArea { get; set; }
		public bool ShowApplicationHeader { get; set; }
		public bool ShowDescriptionArea { get; set; }
		public bool ShowStatusArea { get; set; }
	}
}
