namespace Sage.Windows.Forms.Controls.WizardComponent
{
	using System;

	/// <summary>
	/// Carries the wizard's command button states to the host, which may change them before the
	/// wizard applies them.
	/// </summary>
	public class WizardButtonDisplayEventArgs : EventArgs
	{
		public bool ShowBack { get; set; }
		public bool ShowNext { get; set; }
		public bool ShowFinish { get; set; }
		public bool ShowFinishLater { get; set; }
		public bool ShowHelp { get; set; }
		public bool ShowCancel { get; set; }
		public bool ShowClose { get; set; }
		public bool EnableBack { get; set; }
		public bool EnableNext { get; set; }
		public bool EnableFinish { get; set; }
		public bool EnableFinishLater { get; set; }
		public bool EnableHelp { get; set; }
		public bool EnabelCancel { get; set; }
		public bool EnableClose { get; set; }
	}
}
